/*
 * Shows the bound item's HTML property as rendered markup in an HtmlLabel that fills the padded
 * layout.
 */
using FentaNia.Services;
using FentaNia.Utils;
using LabelHtml.Forms.Plugin.Abstractions;
using System.Linq;
using Xamarin.Forms;

namespace FentaNia.CustomViews
{
    public class HTMLTemplate : AbsoluteLayout
    {
        public HTMLTemplate()
        {
            Padding = 5;
            VerticalOptions = LayoutOptions.FillAndExpand; 

            var labelHTML = new HtmlLabel { HorizontalTextAlignment = TextAlignment.Start, HorizontalOptions = LayoutOptions.StartAndExpand, VerticalOptions = LayoutOptions.StartAndExpand };
           
            // A proportional width and height of 1 make the label cover the whole layout.
            Children.Add(labelHTML, new Rectangle(0, 1, 1, 1), AbsoluteLayoutFlags.All);
        
            labelHTML.SetBinding(Label.TextProperty, "HTML");
        }
    }     
}
