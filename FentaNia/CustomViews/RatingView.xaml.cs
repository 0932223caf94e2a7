/*
 * Code-behind for a compiled XAML view whose constructor only loads its markup.
 */
using FentaNia.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingView : ContentView
    {
        public RatingView()
        {
            // Builds the XAML-declared children, which do not exist before this call.
            InitializeComponent();
        }
    }
}
