using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    /// <summary>
    /// Colours a favourite star: gold when the bound flag is true, gray otherwise.
    /// </summary>
    public class BoolToFavoriteColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool favourite && favourite ? Color.Gold : Color.LightGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (Color)value == Color.Gold;
        }
    }
}
