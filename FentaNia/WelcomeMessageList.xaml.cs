/*
 * Page that creates its own welcome-message view model, gives it the page's navigation, and binds
 * to it before loading XAML.
 */
using Xamarin.Forms;

namespace FentaNia
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WelcomeMessageList : ContentPage
	{
		public WelcomeMessageList ()
		{
            ViewModels.WelcomeMessageViewModel viewModel = new ViewModels.WelcomeMessageViewModel();
            viewModel.Navigation = this.Navigation;
            // Set before InitializeComponent, so bindings created from the XAML resolve against
            // this view model.
            BindingContext = viewModel;

            InitializeComponent ();
		}
	}
}
