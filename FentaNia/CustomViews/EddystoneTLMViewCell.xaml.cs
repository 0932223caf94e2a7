/*
 * Code-behind for a Xamarin.Forms ViewCell whose contents are declared in compiled XAML.
 */
namespace FentaNia.CustomViews
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EddystoneTLMViewCell : ViewCell
    {
        public EddystoneTLMViewCell()
        {
            // Builds the XAML-declared child views, so this call must stay in the constructor.
            InitializeComponent();
        }
    }
}
