/*
 * Fetches about-page HTML through AboutPageREST on construction and exposes it as a web view
 * source. The source starts with empty HTML and is filled once the fetch finishes.
 */
using FentaNia.Models;
using ISP.Xamarin.Toolkit;
using System;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class AboutPageViewModel2 : ViewModelBase
    {
        private Models.AboutPage pageHTMLcontent;
        private HtmlWebViewSource htmlsource = new HtmlWebViewSource { Html = "" };

        public AboutPageViewModel2()
        {
            // Not awaited, so the constructor returns before the content arrives.
            LoadAboutPage();
        }

        private async void LoadAboutPage()
        {
            try
            {
                PageHTMLcontent = await new AboutPageREST().LoadAboutPageAsync();
                // This changes Html on the existing source instead of assigning HTMLsource, so no
                // HTMLsource change is raised by this view model. On any exception the page keeps
                // its empty HTML.
                HTMLsource.Html = PageHTMLcontent.HtmlContent;
            }
            catch (Exception) { }

        }

        public HtmlWebViewSource HTMLsource
        {
            get { return this.htmlsource; }
            set { SetProperty(ref this.htmlsource, value, "HTMLsource"); }
        }

        public Models.AboutPage PageHTMLcontent
        {
            get
            {
                return pageHTMLcontent;
            }
            set
            {
                SetProperty(ref pageHTMLcontent, value, "PageHTMLcontent");
            }
        }
    }
}
