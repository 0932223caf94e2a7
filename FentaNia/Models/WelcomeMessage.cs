/*
 * Holds one welcome message entry: the author's name, institution, position and photo, the message
 * text and an order number. All stored values go through SetProperty, and FullName is derived on
 * each read.
 */
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System.Net.Http;

namespace FentaNia.Models
{
    #region WelcomeMessage

    public class WelcomeMessage : ViewModelBase
    {
        int id;
        string firstName;
        string lastName;
        string institution;
        string position;
        string photo;
        string message;
        int orderNumber;

        public int Id {
            get { return id; }
            set { SetProperty<int>(ref id, value); }
        }

        public string FirstName {
            get { return firstName; }
            set { SetProperty<string>(ref firstName, value); }
        }

        public string LastName {
            get { return lastName; }
            set { SetProperty<string>(ref lastName, value); }
        }

        public string Institution {
            get { return institution; }
            set { SetProperty<string>(ref institution, value); }
        }

        public string Position {
            get { return position; }
            set { SetProperty<string>(ref position, value); }
        }

        public string Photo {
            get { return photo; }
            set { SetProperty<string>(ref photo, value); }
        }

        public string Message {
            get { return message; }
            set { SetProperty<string>(ref message, value); }
        }

        /// <summary>
        /// Only stored; nothing in this class sorts by it.
        /// </summary>
        public int OrderNumber {
            get { return orderNumber; }
            set { SetProperty<int>(ref orderNumber, value); }
        }

        /// <summary>
        /// Built from the properties with one space between them; if both names are null the result
        /// is a single space.
        /// </summary>
        public string FullName {
            get { return FirstName + " " + LastName; }
        }
    }

    #endregion
}
