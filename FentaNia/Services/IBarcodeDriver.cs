using System;

namespace FentaNia.Services
{
    public interface IBarcodeDriver
    {
        //this method return true if initialize successfull, otherwise return false
        bool Init();

        //this method start reading data from 1d barcode
        void Start();

        //stop reading data from barcode
        void Stop();

        //return true if barcode started, otherwise false
        bool IsActive();

        //Release all barcode data
        void ReleaseScannerDriver();

        /// <summary>
        /// Raised with each decoded barcode; subscribers should detach before ReleaseScannerDriver
        /// so the released driver holds no handlers.
        /// </summary>
        event EventHandler<BarcodeEventArgs> OnBarcodeScann;
    }
}
