/*
 * Content page that binds to a conference programme view model in calendar mode, then loads its
 * compiled XAML layout.
 */
using FentaNia.Resx;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendarScientific : ContentPage
    {
        public MyCalendarScientific()
        {
            // The binding context is assigned before InitializeComponent, and the view model
            // receives this page's Navigation.
            this.BindingContext = new ConferenceProgrammeViewModel(myCalendarView: true) { Navigation = Navigation };

            InitializeComponent();
        }
    }
}
