using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    /// <summary>
    /// Turns a colour sent by the server as text ("#RRGGBB" or a colour name) into a Color; empty text gives Default.
    /// </summary>
    public class StringToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) ? Color.Default : new ColorTypeConverter().ConvertFromInvariantString((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ((Color)value).ToHex();
        }
    }
}
