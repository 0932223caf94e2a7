/*
 * Code-behind for a popup that loads its XAML-defined layout when it is constructed.
 */
using System.Windows.Input;
using FentaNia.ViewModels;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ArrangeMeetingPopUp
	{
		#region Konstruktor
		public ArrangeMeetingPopUp(ICommand saveCommand, ICommand cancelCommand)
		{
			// Creates the XAML-declared controls; named elements are null until this runs.
			InitializeComponent();
		}
		#endregion
	}
}
