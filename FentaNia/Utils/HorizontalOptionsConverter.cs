/*
 * Binding converter that turns layout names such as "Center" or "EndAndExpand" into Xamarin.Forms
 * LayoutOptions for horizontal placement.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    class HorizontalOptionsConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            if (value !=  null)
            {
                // Matching uses the value's ToString and is case-sensitive; null, unknown names
                // and the Fill options all fall back to StartAndExpand.
                switch(value.ToString()) {
                    case "Start":
                        return LayoutOptions.Start;
                    case "StartAndExpand":
                        return LayoutOptions.StartAndExpand;
                    case "End":
                        return LayoutOptions.End;
                    case "EndAndExpand":
                        return LayoutOptions.EndAndExpand;
                    case "Center":
                        return LayoutOptions.Center;
                    case "CenterAndExpand":
                        return LayoutOptions.CenterAndExpand;
                    default:
                        return LayoutOptions.StartAndExpand;
                }            
            }
            return LayoutOptions.StartAndExpand;
        }

        public object ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return null;
        }

        #endregion
    }
}
