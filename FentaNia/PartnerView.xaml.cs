/*
 * Xamarin.Forms page that creates a PartnerViewModel for the given company id and binds the page
 * to it.
 */
namespace FentaNia {
    using FentaNia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PartnerView : ContentPage {
        
        public PartnerView(int CompanyId) {
            PartnerViewModel viewModel = new PartnerViewModel(CompanyId);
            // The binding context is set before InitializeComponent, so XAML bindings attach with
            // the view model already present.
            BindingContext = viewModel;
            InitializeComponent();
        }
    }
}
