using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Coffee.Models;

namespace FentaNia
{
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ConferenceSelection : ContentPage
{
    public ConferenceSelection ()
    {
        InitializeComponent();
    }

    async void OnConferenceSelectCommandAsync(object sender, SelectedItemChangedEventArgs e)
    {
        // ItemSelected also fires with a null item when the selection clears, so skip that case.
        if (e.SelectedItem != null) {
                App.Installation = ((Conference)(e.SelectedItem)).Installation;
                App.ConferenceId = ((Conference)(e.SelectedItem)).Id;

            await (BindingContext as ConferenceSelectionViewModel).LoginToConference();

            // Replacing the root page leaves no back navigation to this list.
            Application.Current.MainPage = new MainMenu();
        }
    }
}
}
