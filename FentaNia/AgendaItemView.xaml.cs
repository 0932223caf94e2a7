/*
 * Xamarin.Forms page that sets its back-button label, then loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaItemView : ContentPage
    {
        public AgendaItemView()
        {
            // The label appears on the back button of pages pushed on top of this one.
            NavigationPage.SetBackButtonTitle(this, "Back");
            InitializeComponent();
        }
    }
}
