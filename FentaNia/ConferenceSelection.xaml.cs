/*
 * Lists conferences and, when one is selected, records its installation and id on App, asks the
 * view model to log in, then swaps the whole app to the main menu on success.
 */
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
        // Clearing the selection after a failed login raises this handler again with a null item,
        // which is ignored here.
        if (e.SelectedItem != null) {
                App.Installation = ((Conference)(e.SelectedItem)).Installation;
                App.ConferenceId = ((Conference)(e.SelectedItem)).Id;

            // A failed login stays on this list, with the choice cleared so it can be made again.
            if (!await (BindingContext as ConferenceSelectionViewModel).LoginToConference())
            {
                await DisplayAlert(Resx.AppLang.BLAD_LOGOWANIA, "Błąd połączenia. Spróbuj ponownie.", "OK");
                ((ListView)sender).SelectedItem = null;
                return;
            }

            // Replacing MainPage leaves no back navigation to this list.
            Application.Current.MainPage = new MainMenu();
        }
    }
}
}
