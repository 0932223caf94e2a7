/*
 * Code-behind for an agenda page: it binds the page to a view model built with false and clears
 * the list's selection whenever the page reappears.
 */
namespace FentaNia
{
    using FentaNia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Agenda : ContentPage
    {
        public Agenda()
        {
            this.BindingContext = new AgendaViewModel(false) { Navigation = this.Navigation };
            this.InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Clearing the selection lets the same row be tapped again after returning.
            this.AgendaListView.SelectedItem = null;
        }
    }
}
