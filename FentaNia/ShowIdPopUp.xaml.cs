/*
 * Popup page that shows a barcode image, fetched from a remote URL with the given code appended as
 * its query value.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowIdPopUp : PopupPage
    {
        public ShowIdPopUp(string Barcode)
        {            
            // This must run first, because it creates BarcodeImage from the XAML before the next
            // line sets its source.
            InitializeComponent();
            BarcodeImage.Source = "https://barcodes.example/participant/recepcja/get_barcode.php?num=" + Barcode ;
        }
    }
}
