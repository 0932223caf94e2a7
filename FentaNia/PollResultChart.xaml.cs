/*
 * Each time it appears, this tabbed page builds one fixed set of six labelled values and shows it
 * twice, as a bar chart in BarChartView and as a donut chart in DonutChartView, both sharing the
 * same entries array.
 */
using Microcharts;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollResultChart : TabbedPage
    {

        public PollResultChart()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Each ValueLabel is typed by hand to match its entry's value, so changing a number
            // means changing both.
            var entries = new[]
            {
                new ChartEntry(2f){ Label="Dobrze", ValueLabel="2",  Color=SKColor.Parse("#266489") },
                new ChartEntry(4f){ Label="Bardzo dobrze", ValueLabel="4", Color=SKColor.Parse("#68B9C0") },
                new ChartEntry(5f){ Label="Slabo",ValueLabel="5", Color=SKColor.Parse("#90D585") },
                new ChartEntry(8f){ Label="jeszcze gorzej",ValueLabel="8", Color=SKColor.Parse("#90D585") },
                new ChartEntry(10f){ Label="Ciut lepiej",ValueLabel="10", Color=SKColor.Parse("#90D585") },
                new ChartEntry(2f){ Label="Jeszcze słabjeij",ValueLabel="2", Color=SKColor.Parse("#90D585") }
             };

        

            var barChart = new BarChart { Entries = entries, LabelTextSize=20 };

            var donutChart = new DonutChart { Entries = entries, LabelTextSize=20 };

         
            // These assignments run in OnAppearing, so both charts are rebuilt on every
            // appearance.
            BarChartView.Chart = barChart;
            BarChartView.WidthRequest = 1200;
            BarChartView.HeightRequest = 200;

            DonutChartView.Chart = donutChart;

        }
    }
}
