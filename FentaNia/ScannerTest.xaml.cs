/*
 * A Xamarin.Forms page that loads its compiled XAML layout and calls BarcodeScanner.Stop whenever
 * the page leaves the screen.
 */
using FentaNia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScannerTest : ContentPage
    {
        public ScannerTest()
        {
            InitializeComponent();
        }

        protected override void OnDisappearing()
        {
            // OnDisappearing runs each time the page is hidden, not only when it is discarded.
            BarcodeScanner.Stop();
            base.OnDisappearing();
        }
    }
}
