/*
 * A selectable tag with an id and text, whose BackgroundColor is taken from application resources
 * depending on Selected.
 */
using ISP.Xamarin.Toolkit;
using Xamarin.Forms;


namespace Coffee.Models
{
    public class UserTags : ViewModelBase
    {
        private int id;
        private string tag;
        private bool selected;
        /// <summary>
        /// The initializer reads Application.Current.Resources whenever a UserTags is built,
        /// including during JSON deserialization. So the application and the
        /// "ButtonBackgroundColor" key must exist first.
        /// </summary>
        private Xamarin.Forms.Color backgroundColor = (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ButtonBackgroundColor"];

        public int Id {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string Tag {
            get => tag;
            set => SetProperty(ref tag, value);
        }

        public bool Selected
        {
            get => selected;
            set {
                SetProperty(ref selected, value);
            }
        }

        public Xamarin.Forms.Color BackgroundColor {
            get
            {
                // Picks the resource on every read: "SecondaryBackgroundColor" when Selected is
                // true and "ButtonBackgroundColor" otherwise. The value follows Selected with no
                // stored state.
                if (Selected)
                    return (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["SecondaryBackgroundColor"];
                else
                    return (Xamarin.Forms.Color)Xamarin.Forms.Application.Current.Resources["ButtonBackgroundColor"];                
            }
            set => SetProperty(ref backgroundColor, value); }
    }
}
