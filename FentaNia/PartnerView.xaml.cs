namespace FentaNia {
    using FentaNia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class PartnerView : global::Xamarin.Forms.ContentPage {
        
        public PartnerView(int CompanyId) {
            PartnerViewModel viewModel = new PartnerViewModel(CompanyId);
            // The view model is set as binding context before InitializeComponent, so XAML
            // bindings resolve against it as the page's elements are created.
            BindingContext = viewModel;
            InitializeComponent();
        }
    }
}
