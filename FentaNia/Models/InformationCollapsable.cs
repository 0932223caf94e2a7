/*
 * A bindable expandable information entry whose Icon stores the name of a FontAwesomeIcons
 * constant and reads back that constant's value through reflection.
 */
using FontAwesome;
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.Models
{
    public class InformationCollapsable : ViewModelBase
    {
        private int id;
        private string title;
        private string content;
        private bool expanded;
        private string icon = "ArrowRight";
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public string Content
        {
            get => content;
            set => SetProperty(ref content, value);
        }

        public bool Expanded
        {
            get => expanded;
            set => SetProperty(ref expanded, value);
        }

        public string Icon
        {
            get
            {
                // Reading differs from writing: the setter stores a field name, the getter returns
                // that field's constant value, and any name not matching a constant field makes
                // this line throw.
                return typeof(FontAwesomeIcons).GetField(icon).GetRawConstantValue().ToString();
            }
            set => SetProperty(ref icon, value);
        }
    }
}
