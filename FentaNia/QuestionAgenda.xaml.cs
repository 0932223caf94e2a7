using FentaNia.Models;
using Xamarin.Forms;

namespace FentaNia
{
	public partial class QuestionAgenda : ContentPage
	{
		public QuestionAgenda()
		{
			NavigationPage.SetBackButtonTitle(this, "Back");
			InitializeComponent();
		}

		private void AgendaListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			// Clearing the selection in OnAppearing raises this event with a null item, so the
			// check keeps that from navigating.
			if (e.SelectedItem != null)
			{

				int agendaItemId = ((AgendaItem)e.SelectedItem).Id;

				Navigation.PushAsync(new QuestionList(agendaItemId));

			};

		}

		protected override void OnAppearing()
		{
			// Resetting the selection when the page shows again lets the same agenda item be
			// tapped again, because ItemSelected fires only on a change.
			AgendaListView.SelectedItem = null;
		}
	}
}
