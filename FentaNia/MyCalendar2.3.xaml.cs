using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class MyCalendar2 : ContentPage
    {
    }
}
