using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda : ContentPage
    {
    }
}
