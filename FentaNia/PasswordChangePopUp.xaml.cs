/*
 * Popup page shown over other pages, with its layout built from compiled XAML.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordChangePopUp : PopupPage
    {
        public PasswordChangePopUp()
        {
            // Builds the layout declared in XAML; named elements can't be used before this runs.
            InitializeComponent();
        }
    }
}
