/*
 * Holds one conference record as the server returns it: an id, a name, installation text, start
 * and end dates and a logo image URL, with every setter going through the inherited SetProperty.
 */
using ISP.Xamarin.Toolkit;

namespace Coffee.Models
{
    public class Conference : ViewModelBase
    {
        private int id;
        private string name;
        private string installation;
        private string dateStart;
        private string dateEnd;
        private string logoImgURL;

        public int Id {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string Name {
            get => name; 
            set => SetProperty(ref name, value); 
        }

        public string Installation {
            get => installation;
            set => SetProperty(ref installation, value);
        }

        /// <summary>
        /// Both dates stay plain strings and nothing here parses or checks them, so sorting or
        /// comparing conferences needs the caller to parse them first.
        /// </summary>
        public string DateStart {
            get => dateStart;
            set => SetProperty(ref dateStart, value);
        }

        public string DateEnd {
            get => dateEnd;
            set => SetProperty(ref dateEnd, value);
        }

        public string LogoImgURL {
            get => logoImgURL;
            set => SetProperty(ref logoImgURL, value);
        }

    }
}
