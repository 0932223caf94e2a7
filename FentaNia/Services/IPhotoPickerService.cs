using System.Threading.Tasks;
using System.IO;

namespace FentaNia.Services
{
    /// <summary>
    /// The interface for Photo Picker service that return the image stream.
    /// </summary>
    public interface IPhotoPickerService
    {
        /// <summary>
        /// Callers should dispose the returned stream and check for null when the user picks
        /// nothing.
        /// </summary>
        Task<Stream> GetImageStreamAsync();
    }
}
