/*
 * Two bindable key-name pairs. PickerDictionary is keyed by an int Id, and PickerValueDictionary
 * by a string Val, the type used for the meeting date and hour lists.
 */
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.Models
{
    public class PickerDictionary : ViewModelBase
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
    }

    public class PickerValueDictionary : ViewModelBase
    {
        string val;
        public string Val
        {
            get => val;
            set => SetProperty(ref val, value);
        }

        string name;
        public string Name
        {
            get => name;
            set => SetProperty(ref name, value);
        }
    }
}
