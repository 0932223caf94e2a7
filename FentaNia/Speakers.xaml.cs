/*
 * Sets up a Xamarin.Forms page bound to a speaker view model that receives the page's navigation,
 * then titles the page from the current menu item or a localized fallback.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Speakers : ContentPage
	{
        public Speakers()

        {
            InitializeComponent();

            var viewModel = new ViewModels.SpeakerViewModel(true);
            viewModel.Navigation = this.Navigation;

            this.BindingContext = viewModel;

            // With no current menu item, the title falls back to the localized resource string.
            if (App.CurrentMenuItem != null)
            {
                Title = App.CurrentMenuItem.Name;
            }
            else
            {
                Title = Resx.AppLang.PRELEGENCI;
            }
        }
    }
}
