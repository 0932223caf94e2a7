// Stand-in for the Microcharts package: chart data only (entries and label size); a ChartView shows it.
using System.Collections.Generic;
using SkiaSharp;

namespace Microcharts
{
    public class ChartEntry
    {
        public ChartEntry(float value)
        {
            Value = value;
        }

        public float Value { get; }
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }

    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = new ChartEntry[0];
        public float LabelTextSize { get; set; } = 16;
    }

    public class BarChart : Chart { }

    public class DonutChart : Chart { }
}
