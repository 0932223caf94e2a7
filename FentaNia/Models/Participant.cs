/*
 * A bindable participant record with an id, a name and a category, each written through
 * SetProperty from ViewModelBase.
 */
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.Models
{
    public class Participant : ViewModelBase
    {
        int id;
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        string name;
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }

        string category;
        public string Category
        {
            get => category;
            set => SetProperty(ref category, value);
        }
    }
}
