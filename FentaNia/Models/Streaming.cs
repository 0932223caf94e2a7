/*
 * Describes one stream from the server: id, name, stream URL and an IsMain flag, each set through
 * SetProperty.
 */
using FentaNia.CustomViews;
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace FentaNia.Models
{
    #region Streaming

    public class Streaming : ViewModelBase
    {
        int id;
        string name;
        string streamURL;
        bool isMain;

        public int Id {
            get { return id; }
            set { SetProperty<int>(ref id, value); }
        }

        public string Name {
            get { return name; }
            set { SetProperty<string>(ref name, value); }
        }

        public string StreamURL {
            get { return streamURL; }
            set { SetProperty<string>(ref streamURL, value); }
        }

        /// <summary>
        /// IsMain is a per-item flag; nothing here keeps it true on only one stream.
        /// </summary>
        public bool IsMain {
            get { return isMain; }
            set { SetProperty<bool>(ref isMain, value); }
        }
    }

    #endregion
}
