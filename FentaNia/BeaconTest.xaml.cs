/*
 * Builds a page bound to a new BeaconViewModel and has that view model request permissions as soon
 * as the page is constructed.
 */
using FentaNia.ViewModels;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeaconTest : ContentPage
    {
        private readonly BeaconViewModel _viewModel;
        public BeaconTest()
        {
            InitializeComponent();
            _viewModel = new BeaconViewModel();
            BindingContext = _viewModel;
            // Init is not awaited, so the constructor returns while the permission request may
            // still be pending.
            Init();
        }

        public async Task Init()
        {
            await _viewModel.RequestPermissions();


        }
    }
}
