/*
 * Displays a compiled XAML page bound to a CompanyViewModel built for the given company id.
 */
using FentaNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class OrganizerView : ContentPage
	{
		public OrganizerView(int CompanyId)
		{
			var viewModel = new CompanyViewModel(CompanyId);
			// Assigned before InitializeComponent, so bindings created from the XAML find this
			// context immediately.
			BindingContext = viewModel;
			InitializeComponent();
		}		
	}
}  
