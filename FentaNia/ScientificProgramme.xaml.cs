/*
 * Code-behind for a Xamarin.Forms page that binds a conference-programme view model, created with
 * false, then loads its compiled XAML.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScientificProgramme : ContentPage
    {
        public ScientificProgramme()
        {
            // The view model gets this page's Navigation and is set before InitializeComponent, so
            // XAML bindings resolve against it as they load.
            BindingContext = new ConferenceProgrammeViewModel(false)
            {
                Navigation = Navigation
            };

            InitializeComponent();
        }
    }
}
