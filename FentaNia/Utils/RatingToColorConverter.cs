/*
 * Maps an integer rating and an integer threshold parameter to a color: the rating's own color
 * when the threshold does not exceed the rating, gray otherwise.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    internal class RatingToColorConverter : IValueConverter
    {
        public object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
        {
            int rating = (int)value;
            int param = (int)parameter;
            // For example, rating 3 with parameter 2 gives Gold, but with parameter 4 gives Gray;
            // ratings outside 1 to 5 fall through to Gray as well.
            if (param <= rating)
            {
                switch (rating)
                {
                    case 1:
                        return Color.Red;
                    case 2:
                        return Color.Orange;
                    case 3:
                        return Color.Gold;
                    case 4:
                        return Color.LightGreen;
                    case 5:
                        return Color.Green;
                }
            }
            return Color.Gray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
