using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using HtmlLabel.Forms.Plugin.Abstractions;
using FentaNia.StaticData;
using Microcharts;
using SkiaSharp;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CMWROrganizers : ContentPage
    {
        public CMWROrganizers()
        {
            // Loads the XAML layout; without this call the page stays empty.
            InitializeComponent();
        }
    }
}
