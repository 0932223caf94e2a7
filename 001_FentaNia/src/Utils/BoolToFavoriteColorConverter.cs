using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    /// <summary>
    /// Colours the favourite star: gold when the item is a favourite, light grey otherwise.
    /// </summary>
    public class BoolToFavoriteColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool favorite && favorite ? Color.Gold : Color.LightGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
