/*
 * Describes one menu entry: an id, a display name, an icon, a class name and a parameters string.
 * The icon is stored as a field name on FontAwesomeIcons and turned into that constant's value
 * when read.
 */
using FontAwesome;
using ISP.Xamarin.Toolkit;

namespace Coffee.Models
{
    public class MenuItem : ViewModelBase
    {
        private int id;
        private string name;
        private string icon;
        private string className;
        private string parameters;

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        public string Icon
        {
            get
            {
                // Looks the stored name up with reflection. If icon is null, GetField throws. An
                // unknown name gives null and then a NullReferenceException. A field that is not a
                // constant makes GetRawConstantValue throw.
                return typeof(FontAwesomeIcons).GetField(icon).GetRawConstantValue().ToString();
            }
            set => SetProperty(ref icon, value);
        }

        public string ClassName
        {
            get => className;
            set => SetProperty(ref className, value);
        }

        public string Parameters
        {
            get => parameters;
            set => SetProperty(ref parameters, value);
        }
    }
}
