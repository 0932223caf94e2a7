/*
 * Code-behind for a Xamarin.Forms page whose only work is building its XAML-defined content on
 * construction.
 */
using FentaNia.Resx;
using Plugin.FirebasePushNotification;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ParticipantView : ContentPage
    {
        public ParticipantView()
        {
            // Builds the compiled XAML layout, so it must run before named controls are used.
            InitializeComponent();
        }
    }
}
