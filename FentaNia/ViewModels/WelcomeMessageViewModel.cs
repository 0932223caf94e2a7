/*
 * Loads the welcome messages once, on construction, into MessageList and swallows any failure, so
 * the empty collection stays bound. On selection, Title and a new HtmlWebViewSource are set before
 * the detail page is pushed, so the page shows both as soon as it opens.
 */
using ISP.Xamarin.Toolkit;
using FentaNia.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class WelcomeMessageViewModel : ViewModelBase
    {
        public INavigation Navigation { get; set; }

        public WelcomeMessage selectedMessage;
        public ObservableCollection<WelcomeMessage> messageList = new ObservableCollection<WelcomeMessage>();
        private string title;
        /// <summary>
        /// It starts with empty HTML, so a WebView bound before any selection has a non-null
        /// source.
        /// </summary>
        private HtmlWebViewSource htmlsource = new HtmlWebViewSource { Html = "" };

        public WelcomeMessageViewModel()
        {
            LoadMessageList();
        }

        private async void LoadMessageList()
        {
            try
            {
                MessageList = await new WelcomeMessageREST().LoadWelcomeMessageListAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Choosing a message opens WelcomeMessageView on this view model, showing the sender's name and the message HTML.
        /// </summary>
        public WelcomeMessage SelectedMessage
        {
            get { return this.selectedMessage; }
            set
            {
                SetProperty(ref this.selectedMessage, value);
                // A null selection leaves Title and HTMLsource as they were and opens nothing.
                if (selectedMessage != null)
                {
                    Title = selectedMessage.FullName;
                    HTMLsource = new HtmlWebViewSource { Html = selectedMessage.Message };
                    var welcomeMessageView = new WelcomeMessageView();
                    welcomeMessageView.BindingContext = this;
                    // Navigation must be set before a message is selected, or this line throws.
                    Navigation.PushAsync(welcomeMessageView);
                }
            }
        }

        public ObservableCollection<WelcomeMessage> MessageList
        {
            get { return this.messageList; }
            set { SetProperty(ref this.messageList, value); }
        }

        public string Title
        {
            get { return this.title; }
            set { SetProperty(ref this.title, value); }
        }

        public HtmlWebViewSource HTMLsource
        {
            get { return this.htmlsource; }
            set { SetProperty(ref this.htmlsource, value); }
        }
    }
}
