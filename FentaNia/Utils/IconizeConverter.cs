using System;
using System.Globalization;
using FontAwesome;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia.Utils
{
    /// <summary>
    /// Turns a FontAwesomeIcons name into its glyph; other text is shown as it is. Usable as {utils:IconizeConverter}.
    /// </summary>
    public class IconizeConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return typeof(FontAwesomeIcons).GetField(value as string ?? "")?.GetRawConstantValue() ?? value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
