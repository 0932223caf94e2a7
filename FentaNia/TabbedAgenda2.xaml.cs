using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.ViewModels;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TabbedAgenda2 : ContentPage
	{
		public TabbedAgenda2()
		{
			// Passing true loads the whole agenda, not only the favourites; Navigation is handed
			// over so it can push pages.
			// Binding before InitializeComponent lets XAML bindings resolve against the view model
			// as the layout is built.
			BindingContext = new MyCalendarViewModel(true)
			{
                Navigation = this.Navigation
            };
			InitializeComponent();
			InitializeDayTabs();
		}
	}
}
