/*
 * Xamarin.Forms page with compiled XAML and no logic of its own.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SitePlanView : ContentPage
    {
        public SitePlanView()
        {
            // Builds the page's XAML-defined controls.
            InitializeComponent();
        }
    }
}
