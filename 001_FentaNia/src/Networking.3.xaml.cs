using FentaNia.Utils;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Networking : TabbedPage
    {
        /// <summary>
        /// The invitation cell template is declared in Networking.xaml, the tabs in InitializeTabs.
        /// </summary>
        public Networking()
        {
            BindingContext = new NetworkingViewModel { Navigation = Navigation };
            // Must run first, because it builds the XAML-declared tree and resources.
            InitializeComponent();
            InitializeTabs();
        }
    }
}
