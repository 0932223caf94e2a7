using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FentaNia.Models;
using FentaNia.ViewModels;
using Rg.Plugins.Popup.Services;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class MyCalendar
	{
		public MyCalendar ()
		{
			// Must run first so BindingContext from XAML exists before toggling the schedule
			// filter.
			InitializeComponent ();
	
            NavigationPage.SetBackButtonTitle(this, "Back");
		    // The title view replaces the default bar, so the back title must be set separately;
		    // search is hidden here.
		    NavigationPage.SetTitleView(this, new CustomNavBar() { SearchButton = { IsVisible = false } });
		    (BindingContext as MyScheduleViewModel)?.ToggleOnlyMySchedule();
        }
    }
}
