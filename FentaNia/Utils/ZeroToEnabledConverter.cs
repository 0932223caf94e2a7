/*
 * One-way converter that enables a control only while a bound number is zero; it has no reverse
 * conversion.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    /// <summary>
    /// True when the bound count is zero.
    /// </summary>
    public class ZeroToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value converts to 0 and so gives true; a fractional value is rounded first,
            // so 0.4 counts as zero, and a non-numeric string throws.
            return System.Convert.ToInt32(value) == 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
