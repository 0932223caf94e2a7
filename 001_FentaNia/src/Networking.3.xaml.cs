using FentaNia.Utils;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Networking : TabbedPage
    {
        /// <summary>
        /// The page, its tabs and the invitation cell template are all declared in Networking.xaml.
        /// </summary>
        public Networking()
        {
            // Must run first, because it builds the XAML-declared tree and resources.
            InitializeComponent();
        }
    }
}
