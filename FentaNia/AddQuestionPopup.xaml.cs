/*
 * Code-behind for a popup page from Rg.Plugins.Popup, with its layout compiled from XAML.
 */
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddQuestionPopup : Rg.Plugins.Popup.Pages.PopupPage
    {

        public AddQuestionPopup()
        {
            // Builds the XAML-defined elements; named elements are null until this runs.
            InitializeComponent();
        }
    }
}
