/*
 * Lists exhibitors: selecting a Company row opens an ExhibitorView for its Id, and returning to
 * the page clears the selection so that the same row can be chosen again.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.Models;
namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Exhibitors : ContentPage
	{
		public Exhibitors()
		{
			InitializeComponent ();
		}

        private void ExhibitorsListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
			// Clearing SelectedItem in OnAppearing raises this event with a null item, which this
			// check ignores.
			if (e.SelectedItem != null)
			{
				int exhibitorId = (e.SelectedItem as Company).Id;
				Navigation.PushAsync(new ExhibitorView(exhibitorId));
			}

        }

		protected override void OnAppearing()
		{
			//odznaczamy selected item na liście wystawców
			ExhibitorsListView.SelectedItem = null;
		}

	}
}
