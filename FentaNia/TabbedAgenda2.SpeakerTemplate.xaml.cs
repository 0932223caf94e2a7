/*
 * Builds the views of a speaker template: a photo, the full name and the position, all bound to
 * properties under the item's Speaker. Two photo images share the same source binding, and boolean
 * resources decide which of them is visible. Those resources are looked up on the page first and
 * then on the application.
 */
using FentaNia.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda2 : ContentPage
    {
        /// <summary>
        /// Each read of this property creates a new DataTemplate, and the factory method runs once
        /// for every item view it produces.
        /// </summary>
        private DataTemplate SpeakerTemplate => new DataTemplate(CreateSpeakerView);

        private View CreateSpeakerView()
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var circleImage = new Image
            {
                IsVisible = GetResourceFlag("SpeakerImageCircle"),
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 100d,
                HeightRequest = 100d,
                Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50d,
                    RadiusY = 50d
                }
            };
            circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(circleImage);

            var squareImage = new Image
            {
                IsVisible = GetResourceFlag("SpeakerImageSquere"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100d,
                HeightRequest = 100d
            };
            squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(squareImage);

            var nameLabel = new Label
            {
                StyleClass = new List<string> { "SpeakerName" },
                HorizontalOptions = LayoutOptions.Center
            };
            nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
            layout.Children.Add(nameLabel);

            var positionLabel = new Label
            {
                StyleClass = new List<string> { "SpeakerPosition" },
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
            layout.Children.Add(positionLabel);

            return layout;
        }

        private bool GetResourceFlag(string key)
        {
            // Page resources take precedence over application ones. A key missing from both
            // throws, and so does a non-bool value.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (bool)value;
            return (bool)Application.Current.Resources[key];
        }
    }
}
