using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    /// <summary>
    /// Colours a sign-up tick: green when the bound flag is true, gray otherwise.
    /// </summary>
    public class BoolToSelectedColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool selected && selected ? Color.Green : Color.LightGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Color)value == Color.Green;
        }
    }
}
