/*
 * Lays out a 50-unit-high row with the bound item's Date on the left and its Amount on the right,
 * so the binding context needs both properties.
 */
using FentaNia.Services;
using FentaNia.Utils;
using ImageCircle.Forms.Plugin.Abstractions;
using System.Linq;
using Xamarin.Forms;

namespace FentaNia.CustomViews
{
    public class DefaultTemplate : AbsoluteLayout
    {
        public DefaultTemplate()
        {
            Padding = 5;
            HeightRequest = 50;

            var labelLeft = new Label { HorizontalTextAlignment = TextAlignment.Start, HorizontalOptions = LayoutOptions.StartAndExpand };
            var labelRight = new Label { HorizontalTextAlignment = TextAlignment.End, HorizontalOptions = LayoutOptions.End };

            // With AbsoluteLayoutFlags.All every rectangle value is proportional: x 0 or 1 pins a
            // label to the left or right edge, y 0.5 centres it, and each label takes half the
            // width.
            Children.Add(labelLeft, new Rectangle(0, 0.5, 0.5, 1), AbsoluteLayoutFlags.All);
            Children.Add(labelRight, new Rectangle(1, 0.5, 0.5, 1), AbsoluteLayoutFlags.All);

            labelLeft.SetBinding(Label.TextProperty, "Date", stringFormat: "{0:dd MMM yyyy}");
            labelRight.SetBinding(Label.TextProperty, "Amount", stringFormat: "{0:C2}");
        }
    }
}
