/*
 * Popup page from Rg.Plugins.Popup whose whole layout comes from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddInvitationPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public AddInvitationPopUp()
        {
            // Builds the XAML-declared controls before anything can use them.
            InitializeComponent();
        }
    }
}
