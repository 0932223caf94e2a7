/*
 * Xamarin.Forms page that binds to a new AccompanyingEventsViewModel, loads its compiled XAML, and
 * clears the list selection whenever shown.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccompanyingEvents : ContentPage
    {
        public AccompanyingEvents()
        {
            BindingContext = new AccompanyingEventsViewModel();
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            // Cleared on each appearance so picking the same event again registers as a new
            // selection.
            AccompanyingEventsList.SelectedItem = null;
        }
    }
}
