/*
 * Xamarin.Forms page whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SitePlanQUARALOR : ContentPage
	{
		public SitePlanQUARALOR ()
		{
			// Named XAML elements exist only after this call.
			InitializeComponent ();
		}
	}
}
