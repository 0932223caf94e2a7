// Stand-in for the HtmlLabel.Forms.Plugin package: a Label whose Text is HTML, using Xamarin.Forms' own HTML text type.
using Xamarin.Forms;

namespace LabelHtml.Forms.Plugin.Abstractions
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}
