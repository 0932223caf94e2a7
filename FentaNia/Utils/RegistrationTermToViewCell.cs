/*
 * Builds list cells for registration terms: either a material checkbox bound to the term's
 * Selected property, or a read-only label whose text may hold one HTML-style link, turned into a
 * tappable blue span that opens the browser.
 */
using FentaNia.Models;
using Acr.UserDialogs;
using System;
using Xamarin.Forms;

namespace FentaNia.Utils
{
    using Plugin.InputKit.Shared.Controls;
    public class RegistrationTermToViewCell
    {
        public static ViewCell GetCheckboxTerm(RegistrationTerm term)
        {

            StackLayout sl = new StackLayout();

            sl.Padding = new Thickness(0, 5, 0, 5);

            CheckBox chb = new CheckBox();
            chb.Type = CheckBox.CheckType.Material;
            chb.Color = Color.FromHex("#1c1c1c");
            // A leading asterisk marks obligatory terms in the checkbox caption.
            chb.Text = (term.IsObligatory ? "*" : "") + term.Content;
            chb.Key = term.Id;
            chb.TextFontSize = 11;
            // The term is the binding context, so the checked state is tied to the term's Selected
            // property.
            chb.BindingContext = term;
            chb.SetBinding(CheckBox.IsCheckedProperty, "Selected");

            sl.Children.Add(chb);

            return new ViewCell { View = sl };
        }

        public static ViewCell GetInfoTerm(RegistrationTerm term)
        {
            Label label = new Label();
            label.Margin = new Thickness(0, 5, 0, 5);
            label.FontSize = 11;
            label.TextColor = Color.FromHex("#1c1c1c");

            FormattedString fs = new FormattedString();

            // The link markup must appear exactly as <a href='...'>text</a>; the first opening tag
            // and the last quote-bracket and closing tag bound the pieces.
            int linkUrlStartI = term.Content.IndexOf("<a href='");
            int linkUrlEndI = term.Content.LastIndexOf("'>");
            int textEndI = term.Content.LastIndexOf("</a>");

            string linkUrl = "";
            string linkText = "";

            if (linkUrlStartI != -1)
            {
                // splitting the text and the link

                linkUrl = term.Content.Substring(linkUrlStartI + 9, (linkUrlEndI) - (linkUrlStartI + 9));
                // Example: for "Read <a href='x'>terms</a> now." the start is 5, the URL "x"
                // begins at 14 (9 skips the opening tag), the text "terms" runs from 17 to 22, and
                // " now." follows index 26.
                linkText = term.Content.Substring(linkUrlEndI + 2, (textEndI) - (linkUrlEndI + 2));

                Span textBeforeLink = new Span();
                textBeforeLink.Text = term.Content.Substring(0, linkUrlStartI);

                Span linkSpan = new Span();
                linkSpan.Text = linkText;
                linkSpan.TextColor = Color.Blue;
                linkSpan.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    // opening the link url
                    Command = new Command(() => URLLauncher.OpenBrowser(linkUrl))
                });
                Span textAfterLink = new Span();
                textAfterLink.Text = term.Content.Substring(textEndI + 4);

                fs.Spans.Add(textBeforeLink);
                fs.Spans.Add(linkSpan);
                fs.Spans.Add(textAfterLink);
            }
            else
            {
                // Without the opening tag the whole content, including any other markup, is shown
                // as plain text.
                Span noLinkText = new Span();
                noLinkText.Text = term.Content;
                fs.Spans.Add(noLinkText);
            }

            label.FormattedText = fs;

            return new ViewCell { View = label };
        }
    }
}
