/*
 * Popup page whose content comes entirely from compiled XAML, with no logic of its own.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddNewMeetingPopUp : PopupPage
    {
        public AddNewMeetingPopUp()
        {
            // Loads the XAML layout, so named elements are null until this runs.
            InitializeComponent();
        }
    }
}
