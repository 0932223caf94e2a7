/*
 * Holds one about page's id, title, HTML content and HTML address as bindable properties. Each
 * setter hands its backing field and the new value to the base class's SetProperty.
 */
namespace FentaNia.Models
{
    public class AboutPage : SOLVEVAN.Xamarin.Toolkit.ViewModelBase
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { SetProperty(ref id, value); }
        }
        private string title;
        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }
        private string htmlContent;
        public string HtmlContent
        {
            get { return htmlContent; }
            set { SetProperty(ref htmlContent, value); }
        }
        private string htmlUrl;
        /// <summary>
        /// AboutPageREST fills this after deserializing, so it holds a built address rather than a
        /// value read from the JSON.
        /// </summary>
        public string HtmlURL
        {
            get { return htmlUrl; } set { SetProperty(ref htmlUrl, value); }
        }
    }
}
