/*
 * Page that binds a new InformationCollapsableViewModel, then loads its compiled XAML.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationCollapsed : ContentPage
    {
        public InformationCollapsed()
        {
            // Set first so bindings find this context as the XAML elements load.
            BindingContext = new InformationCollapsableViewModel();
            InitializeComponent();
        }
    }
}
