using FentaNia.Resx;
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Networking : TabbedPage
    {
    }
}
