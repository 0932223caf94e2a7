using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCalendar2 : ContentPage
    {
    }
}
