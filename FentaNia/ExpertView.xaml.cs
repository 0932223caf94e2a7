/*
 * Shows a Xamarin.Forms page whose whole layout comes from compiled XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExpertView : ContentPage
    {
        public ExpertView()
        {
            // Builds the XAML-declared elements; code using them must run after this.
            InitializeComponent();
        }
    }
}
