/*
 * A Xamarin.Forms page whose constructor builds its content from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AbstractView : ContentPage
	{
		public AbstractView()
		{
			InitializeComponent();
		}
	}
}
