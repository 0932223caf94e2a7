/*
 * An empty view model with no state or behaviour beyond its base class.
 */
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.ViewModels
{
    class InteractionViewModel : ViewModelBase
    {
        public InteractionViewModel()
        {

        }
    }
}
