/*
 * Binding converter that turns an int count into a bool: any non-zero value, such as 3, gives
 * true, and 0 gives false. The bound value must be a boxed int.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    class CountZeroConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (int)value != 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value == false ? 0 : 0;
        }
    }
}
