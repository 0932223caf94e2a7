/*
 * A page whose bindings read from a view model built for the given company id.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExhibitorView : ContentPage
    {
        public ExhibitorView(int CompanyId)
		{
            // Assigned before InitializeComponent so the XAML bindings resolve against it at load.
            BindingContext = new ExhibitorViewModel(CompanyId);
            InitializeComponent();
        }
    }
}
