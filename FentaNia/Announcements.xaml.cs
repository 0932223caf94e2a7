/*
 * Xamarin.Forms page whose constructor only builds its XAML-declared content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Announcements : ContentPage
    {
        public Announcements()
        {
            // Loads the compiled XAML layout into this page.
            InitializeComponent();
		}
    }
}
