/*
 * Page whose bindings use a new view model that is handed this page's navigation stack.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SitePlans : ContentPage
    {
        public SitePlans()
        {
            // Set before InitializeComponent, so XAML bindings attach to the view model as they
            // are created.
            this.BindingContext = new SitePlanViewModel() { Navigation = this.Navigation };
            InitializeComponent();
        }
    }
}
