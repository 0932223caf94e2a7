using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.ViewModels;
using FentaNia.Interfaces;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath("TabbedAgenda2.xaml")]
	public partial class TabbedAgenda2 : ContentPage
	{
		public TabbedAgenda2()
		{
			// Passing true configures this view model for the two-day agenda; Navigation is handed
			// over so it can push pages.
			TabbedAgendaViewModel vm = new TabbedAgendaViewModel(true)
			{
                Navigation = this.Navigation
            };
			// Binding before InitializeComponent lets XAML bindings resolve against the view model
			// as the layout is built.
			BindingContext = vm;
			InitializeComponent();
		}
	}
}
