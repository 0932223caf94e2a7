/*
 * Builds the list-item view for a speaker: photo, name and position, with resource flags choosing
 * a circular or square photo. GetBoolResource reads each flag from page resources first, then
 * application resources, so a page value overrides the app-wide one.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;
namespace FentaNia
{
    public partial class MyCalendar2 : ContentPage
    {
        /// <summary>
        /// The expression body makes a new DataTemplate on each read, and its factory runs once per
        /// item, so the flags are read again for every item.
        /// </summary>
        private DataTemplate SpeakerTemplate => new DataTemplate(() =>
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            var circleImage = new Image
            {
                IsVisible = GetBoolResource("SpeakerImageCircle"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100d,
                HeightRequest = 100d,
                Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50d,
                    RadiusY = 50d
                }
            };
            // Paths resolve against each item's BindingContext, which needs a Speaker property.
            circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(circleImage);

            var squareImage = new Image
            {
                IsVisible = GetBoolResource("SpeakerImageSquere"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100d,
                HeightRequest = 100d
            };
            squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(squareImage);

            var nameLabel = new Label
            {
                StyleClass = new List<string> { "SpeakerName" },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
            layout.Children.Add(nameLabel);

            var positionLabel = new Label
            {
                StyleClass = new List<string> { "SpeakerPosition" },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
            layout.Children.Add(positionLabel);

            return layout;
        });

        private bool GetBoolResource(string key)
        {
            // A key that exists but holds a non-bool value makes the cast throw instead of falling
            // back.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (bool)value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return (bool)value;
            // A flag missing from both dictionaries counts as off.
            return false;
        }
    }
}
