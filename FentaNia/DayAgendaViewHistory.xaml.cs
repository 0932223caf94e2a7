/*
 * A page that hides its back button and navigation bar, and whose close handler pops the topmost
 * page off the popup navigation stack.
 */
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
			NavigationPage.SetHasBackButton (this, false);
			NavigationPage.SetHasNavigationBar (this, false);
		}

        void CloseView(object sender, EventArgs args)
		{
			PopupNavigation.Instance.PopAsync();
		}
	}
}
