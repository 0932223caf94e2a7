using Xamarin.Forms;

namespace FentaNia
{
    public partial class MyCalendar : ContentPage
    {
    }
}
