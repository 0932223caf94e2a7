/*
 * Builds fixed sample poll results for display. One set of three chart entries is rendered both as
 * a bar chart and as a donut chart, and each chart is paired with a localized title in PollList.
 * Nothing is fetched; the data is created once in the constructor.
 */
using ISP.Xamarin.Toolkit;
using SkiaSharp;
using System.Collections.ObjectModel;
using Microcharts;
using FentaNia.Resx;

namespace FentaNia.ViewModels
{
    /// <summary>
    /// One row of the results list: a caption and the Microcharts chart drawn under it.
    /// </summary>
    class PollResult
    {
        public string Title { get; set; }
        public Chart Chart { get; set; }
    }

    class PollResultViewModel : ViewModelBase
    {
        private ObservableCollection<PollResult> pollList = new ObservableCollection<PollResult>();
        public PollResultViewModel()
        {
            // The same array instance feeds both charts, so editing an entry changes both. The
            // numeric constructor argument is what the chart plots, while ValueLabel is only the
            // text shown next to it.
            var entries = new[]{
                new ChartEntry(200)
                {
                    Label = "Dobrze",
                    ValueLabel =  "2",
                    Color = SKColor.Parse("#266489")
                },
                new ChartEntry(400)
                {
                    Label = "Bardzo dobrze",
                    ValueLabel =  "4",
                    Color = SKColor.Parse("#68B9C0")
                },
                new ChartEntry(-100)
                {
                    Label = "Slabo",
                    ValueLabel =  "5",
                    Color = SKColor.Parse("#90D585")
                }
            };


            ObservableCollection<PollResult> polls = new ObservableCollection<PollResult>();
            polls.Add(new PollResult
            {
                Title = AppLang.WYNIK_LICZBOWY,
                Chart = new BarChart { Entries = entries }
            });
            polls.Add(new PollResult
            {
                Title = AppLang.WYNIK_PROCENTOWY,
                Chart = new DonutChart { Entries = entries }

            });
            // Assigned through the property so that bound views receive a change notification for
            // the new collection.
            PollList = polls;

        }

        public ObservableCollection<PollResult> PollList
        {
            get
            {
                return pollList;
            }

            set
            {
                SetProperty(ref pollList, value);
            }
        }
    }
}
