/*
 * Code-behind for a Xamarin.Forms page whose XAML layout is compiled.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SpeakerView : ContentPage
	{
		public SpeakerView()
        {
            // Loads the compiled XAML; named controls exist only after this call.
            InitializeComponent();
        }
	}
}
