/*
 * Shows one company by building a CompanyViewModel from the given id and loading the XAML layout
 * with that model as its binding context.
 */
using FentaNia.ViewModels;
using FentaNia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using ImageCircle.Forms.Plugin.Abstractions;
namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SponsorView : ContentPage
    {
        public SponsorView(int CompanyId)
        {
			CompanyViewModel viewModel = new CompanyViewModel(CompanyId);
			// The context is set before InitializeComponent, so the XAML bindings take this view
			// model as they are created.
			BindingContext = viewModel;
			InitializeComponent();
		}
    }
}
