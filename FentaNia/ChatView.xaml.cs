/*
 * Shows a chat page for one invitation, binding it to a view model built from that invitation and
 * clearing the model's active flag whenever the page disappears.
 */
using FentaNia.ViewModels;
using FentaNia.Models;

using Xamarin.Forms;

namespace FentaNia
{
    public partial class ChatView : ContentPage
    {
        ChatViewModel model;

        public ChatView(ChatInvitation invitation)
        {
            model = new ChatViewModel(invitation);

            // The context is set before InitializeComponent, so the XAML elements already have the
            // model when they are created.
            BindingContext = model;
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            model.chatActive = false;
        }
    }
}
