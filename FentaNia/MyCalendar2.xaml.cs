/*
 * Creates a page that binds to a new calendar view model holding the page's navigation.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.ViewModels;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendar2 : ContentPage
    {
        public MyCalendar2()
        {
            var vm = new MyCalendarViewModel();
            vm.Navigation = Navigation;
            BindingContext = vm;
            // The binding context is set first, so elements created from the XAML inherit the view
            // model.
            InitializeComponent();
        }
    }
}
