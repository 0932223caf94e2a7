/*
 * Holds one site plan entry from the server: id, display name, URL and an order number, each set
 * through SetProperty.
 */
using FentaNia.Utils;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using Xamarin.Forms;


namespace FentaNia.Models
{
    #region SitePlan

    public class SitePlan : ViewModelBase
    {
        int id;
        string name;
        string url;
        int orderNumber;

        public int Id {
            get { return id; }
            set { SetProperty<int>(ref id, value); }
        }

        public string Name {
            get { return name; }
            set { SetProperty<string>(ref name, value); }
        }

        public string URL {
            get { return url; }
            set { SetProperty<string>(ref url, value); }
        }

        /// <summary>
        /// OrderNumber is only stored here; nothing in this class sorts by it.
        /// </summary>
        public int OrderNumber {
            get { return orderNumber; }
            set { SetProperty<int>(ref orderNumber, value); }
        }
    }

    #endregion
}
