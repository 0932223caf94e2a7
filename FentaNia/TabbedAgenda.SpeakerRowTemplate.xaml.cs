/*
 * Builds the item template for a speaker list, where each row sets a round-clipped photo, a square
 * photo, the speaker's name and the company side by side, all bound to the item's Speaker
 * property. Which photo style shows is chosen by two boolean resource flags, looked up on the page
 * first and then on the application.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda : ContentPage
    {
        DataTemplate CreateSpeakerRowTemplate ()
        {
            // The lambda runs once per created row, so the flags are read again for every row
            // rather than once when the template is made.
            return new DataTemplate (() =>
            {
                var speakerRow = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var circlePhoto = new Image
                {
                    IsVisible = GetResourceFlag ("SpeakerImageCircle"),
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 100,
                    HeightRequest = 100,
                    Clip = new EllipseGeometry
                    {
                        Center = new Point (50, 50),
                        RadiusX = 50,
                        RadiusY = 50
                    }
                };
                // Both images bind the same photo URL; only the visibility flags decide which one
                // shows, and both or neither can.
                circlePhoto.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
                speakerRow.Children.Add (circlePhoto);

                var squarePhoto = new Image
                {
                    IsVisible = GetResourceFlag ("SpeakerImageSquere"),
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 100,
                    HeightRequest = 100
                };
                squarePhoto.SetBinding (Image.SourceProperty, "Speaker.PhotoUrl");
                speakerRow.Children.Add (squarePhoto);

                var nameLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerName" },
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                nameLabel.SetBinding (Label.TextProperty, "Speaker.FullName");
                speakerRow.Children.Add (nameLabel);

                var companyLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerCompany" },
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    FontSize = 10,
                    FontAttributes = FontAttributes.None
                };
                companyLabel.SetBinding (Label.TextProperty, "Speaker.Company");
                speakerRow.Children.Add (companyLabel);

                return speakerRow;
            });
        }

        bool GetResourceFlag (string key)
        {
            object value;
            // Page resources take precedence over application resources when both define the key.
            if (Resources != null && Resources.TryGetValue (key, out value))
                return (bool)value;
            // If the page lacks the key, it must hold a bool here, since the cast below is
            // unchecked.
            Application.Current.Resources.TryGetValue (key, out value);
            return (bool)value;
        }
    }
}
