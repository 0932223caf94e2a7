using System;
namespace FentaNia.Services
{
    /// <summary>
    /// Static facade over one platform driver that forwards its scans to app subscribers.
    /// </summary>
    public class BarcodeScanner
    {
        private static IBarcodeDriver driver;

        public static event EventHandler<BarcodeEventArgs> OnBarcodeScann;

        /// <summary>
        /// Each call subscribes again, so calling it twice with the same driver forwards every scan
        /// twice.
        /// </summary>
        public static void InitDriver(IBarcodeDriver drv)
        {
            driver = drv;
            driver.OnBarcodeScann += Driver_OnBarcodeScann;
        }

        public static bool IsLoaded
        {
            get {
                if (driver == null)
                {
                    return false;
                }
                return true;
            }
        }

        static void Driver_OnBarcodeScann(object sender, BarcodeEventArgs e)
        {
            // The handlers are read once, so a subscriber leaving meanwhile cannot make the call
            // fail; with no subscribers the scan is dropped.
            OnBarcodeScann?.Invoke(sender, e);
        }

        public static void Start()
        {
            // Without a driver (InitDriver never ran, as on a phone with no hardware scanner) Start
            // and Stop do nothing and IsActive is false.
            if(!IsLoaded || IsActive()) {
                return;
            }

            driver.Start();
        }

        public static void Stop()
        {
            if(!IsActive()) {
                return;
            }

            driver.Stop();
        }

        public static bool IsActive()
        {
            return IsLoaded && driver.IsActive();
        }
    }

    public class BarcodeEventArgs : EventArgs
    {
        public string Barcode { get; set; }

        public BarcodeEventArgs(string barcode)
        {
            Barcode = barcode;
        }
    }
}
