/*
 * Defines a Xamarin.Forms page whose only behaviour is loading its compiled XAML layout.
 */
namespace FentaNia {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Streaming : ContentPage {

        public Streaming() {
            // Builds the XAML-declared content, so it must run before the content is used.
            this.InitializeComponent();
        }
    }
}
