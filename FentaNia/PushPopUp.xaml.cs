/*
 * Displays a popup page showing the given title and body text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PushPopUp : Rg.Plugins.Popup.Pages.PopupPage
    {
        public PushPopUp(string Title, string Body)
        {
            InitializeComponent();
            // The labels exist only after InitializeComponent runs, so these assignments must come
            // after it.
            PushTitle.Text = Title;
            PushBody.Text = Body;
        }
    }
}
