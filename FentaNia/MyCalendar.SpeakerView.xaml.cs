/*
 * Builds the speaker block of the MyCalendar page in code: a vertical stack holding a round photo,
 * a square photo, a name and a position, each bound to Speaker paths. Which photo shape is visible
 * comes from boolean resources read through FindStaticResource, which checks the page's resources
 * before the application's.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class MyCalendar : ContentPage
    {
        private View CreateSpeakerView()
        {
            var speakerLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // Both images bind the same photo, and the two resource flags decide which one, both
            // or neither is visible. The ellipse centred at (50,50) with radii 50 exactly fills
            // the 100 by 100 request, so the clip gives a full circle.
            var circleImage = new Image
            {
                IsVisible = (bool)FindStaticResource("SpeakerImageCircle"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100,
                HeightRequest = 100,
                Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50,
                    RadiusY = 50
                }
            };
            // The path resolves against the BindingContext this view inherits from its parent.
            circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            speakerLayout.Children.Add(circleImage);

            var squareImage = new Image
            {
                IsVisible = (bool)FindStaticResource("SpeakerImageSquere"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100,
                HeightRequest = 100
            };
            squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            speakerLayout.Children.Add(squareImage);

            var nameLabel = new Label
            {
                StyleClass = new List<string>
                {
                    "SpeakerName"
                },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
            speakerLayout.Children.Add(nameLabel);

            var positionLabel = new Label
            {
                StyleClass = new List<string>
                {
                    "SpeakerPosition"
                },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
            speakerLayout.Children.Add(positionLabel);

            return speakerLayout;
        }

        /// <summary>
        /// A page-level value wins over an application-level one with the same key, and null comes
        /// back when neither dictionary holds the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
