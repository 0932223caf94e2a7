/*
 * A list cell whose layout comes from its paired XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia.CustomViews
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GenericViewCell : ViewCell
    {
        public GenericViewCell()
        {
            // Builds the views declared in the XAML before the cell uses them.
            InitializeComponent();
        }
    }
}
