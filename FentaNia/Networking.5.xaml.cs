using FentaNia.Resx;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class Networking : TabbedPage
    {
    }
}
