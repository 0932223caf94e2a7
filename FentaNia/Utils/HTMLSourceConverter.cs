/*
 * Binding converter that wraps the text of a bound value in an HtmlWebViewSource for a WebView. A
 * null value still yields a source, with Html left unset. ConvertBack throws, so only one-way
 * bindings work.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    class HTMLSourceConverter : IValueConverter

    {
        #region IValueConverter implementation
        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            HtmlWebViewSource htmlSource = new HtmlWebViewSource();
            if (value != null)
            {
                htmlSource.Html = value.ToString();
            }            
            return htmlSource;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
