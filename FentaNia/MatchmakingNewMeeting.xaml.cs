/*
 * Page code-behind that creates its view model with the page's navigation, then loads its compiled
 * XAML.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MatchmakingNewMeeting : ContentPage
    {
        public MatchmakingNewMeeting()
        {
            BindingContext = new MatchmakingNewMeetingViewModel
            {
                Navigation = this.Navigation
            };

            // The binding context already exists here, so the XAML bindings attach to this view
            // model as the page is built.
            InitializeComponent();
        }

    }
}
