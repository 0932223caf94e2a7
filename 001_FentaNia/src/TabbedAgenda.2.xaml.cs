using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAgenda : ContentPage
    {
        /// <summary>
        /// Page presenting the agenda as three day-by-day lists; all layout comes from the compiled
        /// XAML.
        /// </summary>
        public TabbedAgenda()
        {
            this.InitializeComponent();
        }
    }
}
