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
			// The participant's favourite sessions, by day tab; set before the XAML bindings are built.
			BindingContext = new MyCalendarViewModel { Navigation = Navigation };
			InitializeComponent ();
	
            NavigationPage.SetBackButtonTitle(this, "Back");
        }
    }
}
