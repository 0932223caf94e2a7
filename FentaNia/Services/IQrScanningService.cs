/*
 * Declares one asynchronous scan operation whose task yields the scanned content as a string.
 */
using System.Threading.Tasks;

namespace FentaNia.Services
{
    public interface IQrScanningService
    {
       Task<string> ScanAsync();
    }
}
