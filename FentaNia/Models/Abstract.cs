/*
 * Holds one conference abstract's id, number, title, authors, institutions, keywords, text, file
 * link and favourite flag as bindable properties. Each setter follows the same pattern as
 * AboutPage and passes its backing field and the new value to SetProperty.
 */
using FentaNia.Resx;
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.Models
{
    /// <summary>
    /// Derives from ViewModelBase, which supplies the SetProperty method that every setter below
    /// calls.
    /// </summary>
    public class Abstract : ViewModelBase
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { SetProperty(ref id, value); }
        }

        /// <summary>
        /// Number is held as a string, so the value is kept exactly as given, including letters or
        /// leading zeros.
        /// </summary>
        private string number;
        public string Number
        {
            get { return number; }
            set { SetProperty(ref number, value); }
        }

        private string title;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        private string authors;
        public string Authors
        {
            get { return authors; }
            set { SetProperty(ref authors, value); }
        }

        private string institutions;
        public string Institutions
        {
            get { return institutions; }
            set { SetProperty(ref institutions, value); }
        }

        private string keywords;
        public string Keywords
        {
            get { return keywords; }
            set { SetProperty(ref keywords, value); }
        }

        private string abstractText;
        public string AbstractText
        {
            get { return abstractText; }
            set { SetProperty(ref abstractText, value); }
        }

        private string fileLink;
        public string FileLink
        {
            get { return fileLink; }
            set { SetProperty(ref fileLink, value); }
        }
        /// <summary>
        /// A plain bool that defaults to false, so an abstract counts as not a favourite until this
        /// is set.
        /// </summary>
        private bool isFavourite;
        public bool IsFavourite
        {
            get { return isFavourite; }
            set { SetProperty(ref isFavourite, value); }
        }
    }
}
