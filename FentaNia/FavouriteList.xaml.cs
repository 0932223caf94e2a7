/*
 * Xamarin.Forms page with no logic of its own; XAML supplies its content.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FavouriteList : ContentPage
    {
        public FavouriteList()
        {
            // Builds the page from its compiled XAML.
            InitializeComponent();
        }
    }
}
