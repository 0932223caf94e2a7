/*
 * Shows the dashboard page with a view model built from the page's navigation. A button picks a
 * photo through the platform picker service, copies it into memory and shows it in two image
 * views.
 */
using FentaNia.Models;
using FentaNia.Resx;
using FentaNia.Services;
using FentaNia.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Dashboard : ContentPage
    {


        public Dashboard()
        {
            InitializeComponent();
            this.BindingContext = new DashboardViewModel(this.Navigation);
        }

        async void Button_Clicked(object sender, EventArgs e)
        {
            (sender as Button).IsEnabled = false;
            var imgStream = await DependencyService.Get<IPhotoPickerService>().GetImageStreamAsync();
            // With a null stream, both images keep their current source and the button is still
            // re-enabled.
            if (imgStream != null)
            {
                // Each image reads the picture from its own stream; one stream is used up by the
                // first reader.
                var picture = new System.IO.MemoryStream();
                await imgStream.CopyToAsync(picture);
                // Both lambdas capture this array, so each new stream they create starts at the
                // beginning of the full picture.
                var bytes = picture.ToArray();
                obraz.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
                obrazSquare.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(bytes));
            }
            (sender as Button).IsEnabled = true;

        }
    }
}
