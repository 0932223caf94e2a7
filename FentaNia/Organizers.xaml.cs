/*
 * Page whose list selection opens a detail page for the chosen Company, passing only its Id to
 * OrganizerView.
 */
using FentaNia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Organizers : ContentPage
    {
        public Organizers()
        {
            InitializeComponent();
        }


        private void OrganizersListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            int organizerId = ((Company)e.SelectedItem).Id;
            // The push is not awaited, so the handler returns before navigation finishes.
            Navigation.PushAsync(new OrganizerView(organizerId));
        }
    }
}
