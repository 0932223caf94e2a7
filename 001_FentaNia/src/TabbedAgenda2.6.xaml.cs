using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAgenda2 : ContentPage
    {
        /// <summary>
        /// Builds the page from XAML; the BindingContext is not set here.
        /// </summary>
        public TabbedAgenda2()
        {
            InitializeComponent();
        }
    }
}
