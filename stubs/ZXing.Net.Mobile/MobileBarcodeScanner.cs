// Stand-in for ZXing.Net.Mobile's MobileBarcodeScanner: Scan() opens the phone camera, which the host answers with a code.
using System.Threading.Tasks;
using ZXing;

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        // The scan the camera is showing now; null when the camera is closed.
        public static MobileBarcodeScanner Pending { get; private set; }

        TaskCompletionSource<Result> result;

        public string TopText { get; set; }
        public string BottomText { get; set; }

        public Task<Result> Scan()
        {
            result = new TaskCompletionSource<Result>();
            Pending = this;
            return result.Task;
        }

        // The camera read a code (the host's scan command).
        public void Answer(string code)
        {
            Pending = null;
            result.TrySetResult(new Result(code, null, null, BarcodeFormat.QR_CODE));
        }

        // The user closed the camera: Scan() gives null.
        public void Cancel()
        {
            Pending = null;
            result?.TrySetResult(null);
        }
    }
}
