/*
 * Code-behind for a Xamarin.Forms page whose XAML is compiled at build time.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AboutPageHTML : ContentPage
    {
        public AboutPageHTML()
        {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
