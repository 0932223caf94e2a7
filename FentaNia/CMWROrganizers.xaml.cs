/*
 * A Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CMWROrganizers : ContentPage
    {
        public CMWROrganizers()
        {
            // Builds the XAML-declared controls; they are unavailable before this runs.
            InitializeComponent();
        }
    }
}
