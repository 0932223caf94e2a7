/*
 * Holds the rating and comment entered in a rating popup. The owner supplies the save and cancel
 * commands, and RateCommand sets Rating from a string command parameter.
 */
using FentaNia.Models;
using ISP.Xamarin.Toolkit;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    public class RatingViewModel : ViewModelBase
    {
        private int rating;
        private string comment;

        public int Rating
        {
            get { return rating; }
            set { SetProperty(ref rating, value); }
        }

        public string Comment
        {
            get { return comment; }
            set { SetProperty(ref comment, value); }
        }

        public ICommand rateCommand;
        public ICommand cancelCommand;
        public ICommand saveRatingCommand;

        public ICommand RateCommand
        {
            get { return rateCommand; }
            set { SetProperty(ref rateCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { SetProperty(ref cancelCommand, value); }
        }

        public ICommand SaveRatingCommand
        {
            get { return saveRatingCommand; }
            set { SetProperty(ref saveRatingCommand, value); }
        }

        /// <summary>
        /// Both commands are exposed unchanged, so their handlers run in the owner, which reads
        /// Rating and Comment back from this object.
        /// </summary>
        public RatingViewModel(ICommand saveCommand, ICommand cancelCommand)
        {
            SaveRatingCommand = saveCommand;
            CancelCommand = cancelCommand;

            RateCommand = new Command<string>((rating) => SetRating(rating));
        }

        public void SetRating()
        {
            Rating = rating;
        }

        public void SetRating(string rating)
        {
            // The command parameter must be digits such as "4"; anything else makes int.Parse
            // throw FormatException.
            Rating = int.Parse(rating);
        }
    }
}
