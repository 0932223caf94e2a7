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
			// Skips the null selection raised when OnAppearing clears it.
			if (e.SelectedItem != null)
			{

				int _itemId = ((AgendaItem)e.SelectedItem).Id;

				Navigation.PushAsync(new QuestionList(_itemId));

			};

		}

		protected override void OnAppearing()
		{
			// Clearing the selection lets the same item be picked again after returning; this also
			// re-raises ItemSelected with null, which the handler ignores.
			AgendaListView.SelectedItem = null;
		}
	}
}
