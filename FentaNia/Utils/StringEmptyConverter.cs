/*
 * Turns a string into a bool that is true only when it is neither null nor empty; converting back
 * yields an empty string in both branches.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    internal class StringEmptyConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return false;
            }
            // A non-string, non-null value makes this cast throw.
            if ((string)value == string.Empty)
            {
                return false;
            }
            return true;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(bool)value)
            {
                return string.Empty;
            }

            return string.Empty;
        }
    }
}
