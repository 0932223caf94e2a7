using FentaNia.Utils;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Networking : TabbedPage
    {
        /// <summary>
        /// The invitation cell template is declared in Networking.xaml, the tabs in InitializeTabs.
        /// </summary>
        public Networking()
        {
            BindingContext = new NetworkingViewModel { Navigation = Navigation };
            // Must run first, because it builds the XAML-declared tree and resources.
            InitializeComponent();
            InitializeTabs();
            // The invitation popup leaves this page on screen, so no Appearing follows it: a person's
            // row is cleared once it has opened the popup (the view model keeps whom it invites).
            ParticipantFavouriteListView.ItemSelected += (sender, e) => ((ListView)sender).SelectedItem = null;
            ParticipantListView.ItemSelected += (sender, e) => ((ListView)sender).SelectedItem = null;
        }

        protected override void OnAppearing()
        {
            // Clearing the selection lets the same chat be opened again after returning from it.
            ParticipantChatListView.SelectedItem = null;
        }
    }
}
