/*
 * Binding converter that maps a file type string to an icon glyph. Only exactly "pdf", matched
 * case-sensitively, yields the glyph; anything else, null included, yields an empty string.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    class FileTypeToIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((string)value == "pdf")
            {
                return "\uf1c1";
            }
            else
            {
                return "";
            }
            
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (bool)value == false ? string.Empty : string.Empty;
        }
    }
}
