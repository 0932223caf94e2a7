/*
 * Builds a page from its compiled XAML layout and vibrates the device for three seconds whenever
 * the page is created.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NoInternetConnection : ContentPage
	{
		public NoInternetConnection()
		{
			InitializeComponent();
			// Runs on every construction, after the layout has been built.
			Vibration.Vibrate(TimeSpan.FromSeconds(3));
		}
	}
}
