/*
 * Lists sponsors; picking one opens a SponsorView for that company's Id, and the selection is
 * cleared whenever the page appears.
 */
using FentaNia.Resx;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.Models;
using FontAwesome;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Sponsors : ContentPage
    {
        public Sponsors()
        {
            InitializeComponent();
        }
        void SponsorListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection reports a null item, which must not navigate.
            if (e.SelectedItem != null)
            {

                // Any selected item that is not a Company throws here.
                var selectedSponsorId = ((Company)e.SelectedItem).Id;

                Navigation.PushAsync(new SponsorView(selectedSponsorId));
            }
        }
        protected override void OnAppearing()
        {
            // Without this, reselecting the sponsor just viewed would raise no selection change.
            SponsorListView.SelectedItem = null;
        }
    }
}
