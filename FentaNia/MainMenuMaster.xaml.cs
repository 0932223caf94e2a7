/*
 * Builds the menu page from its XAML, pads its content with a taller top inset, and exposes the
 * XAML list view through a public field for other code.
 */
using FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuMaster : ContentPage
    {
        public ListView ListView;

        public MainMenuMaster()
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                Padding = new Thickness(10, 20, 10, 10);
            }
            else
            {
                Padding = new Thickness(10, 20, 10, 10);
            }

            InitializeComponent();

            // This must follow InitializeComponent, which assigns the XAML-named
            // MenuItemsListView; copied earlier, ListView would be null.
            ListView = MenuItemsListView;
        }
    }
}
