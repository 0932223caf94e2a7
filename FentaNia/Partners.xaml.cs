/*
 * Opens a detail page for the partner picked from the list, and clears the selection when the page
 * shows again.
 */
using FentaNia.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Partners : ContentPage
    {
        public Partners()
        {
            InitializeComponent();
        }

        void PartnerListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection in OnAppearing raises this event with a null item, which must
            // not navigate.
            if (e.SelectedItem == null)
                return;

            var selectedPartner = (Company)e.SelectedItem;
            int selectedPartnerId = selectedPartner.Id;

            Navigation.PushAsync(new PartnerView(selectedPartnerId));
        }

        protected override void OnAppearing()
        {
            // Without this reset, picking the same partner again after returning would not raise
            // ItemSelected.
            PartnerListView.SelectedItem = null;
        }
    }
}
