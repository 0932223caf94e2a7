using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda2 : ContentPage
    {
    }
}
