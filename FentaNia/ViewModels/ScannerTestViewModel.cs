/*
 * Shows the latest barcode from the static BarcodeScanner. The constructor subscribes to its scan
 * event and starts it, each scan replaces ScanText, and ClearCmd empties it again.
 */
using Xamarin.Forms;

using ISP.Xamarin.Toolkit;
using FentaNia.Services;

namespace FentaNia.ViewModels
{
	public class ScannerTestViewModel : ViewModelBase
    {
		public Command ClearCmd { get; set; }

		private void Clear()
		{
			ScanText = string.Empty;
		}

		private string scanText = string.Empty;
		public string ScanText
		{
			get
			{
				return scanText;
			}
			set
			{
				SetProperty(ref scanText, value);
			}
		}


		public ScannerTestViewModel()
        {
			ClearCmd = new Command(Clear);

			BarcodeScanner.OnBarcodeScann += BarcodeScanner_OnBarcodeScann;
			BarcodeScanner.Start();
		}

		private void BarcodeScanner_OnBarcodeScann(object sender, Services.BarcodeEventArgs e)
		{
			ScanText = e.Barcode;
		}
	}
}
