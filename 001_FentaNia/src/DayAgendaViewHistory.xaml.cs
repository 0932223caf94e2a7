using FentaNia.Data;
using FentaNia.Models;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DayAgendaViewHistory : ContentPage
	{
		public DayAgendaViewHistory ()
		{
			InitializeComponent ();

			NavigationPage.SetHasBackButton (this, false);
			NavigationPage.SetHasNavigationBar (this, false);
			BackgroundColor = Color.FromHex(Settings.MainThemeColor);

			// Starts off until the stored state for the current view day has loaded; the
			// constructor cannot await it.
			IsShowAgendaToogle.IsToggled = false;


			agendaDayData();
		}

		/// <summary>
		/// Any stored row for this event and day counts as shown; an empty result leaves the toggle
		/// off.
		/// </summary>
		private async void agendaDayData()
		{
			var currentViewData = await Database.GetIsShowAgendaAsync(Settings.EventId, Settings.CurrentViewDay);

			if (currentViewData.Count > 0)
				IsShowAgendaToogle.IsToggled = true;
			else
				IsShowAgendaToogle.IsToggled = false;
		}


        void CloseView(object sender, EventArgs args)
		{
			PopupNavigation.PopAsync();
		}
	}
}
