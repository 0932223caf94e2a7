/*
 * Builds a horizontal speaker row in code: a 100-unit photo, followed by name and position labels,
 * all bound to a Speaker on the row's binding context. Two boolean static resources pick which
 * photo variant shows: a circle-clipped one or a plain square one.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;

namespace FentaNia
{
    public partial class MyCalendar : ContentPage
    {
        /// <summary>
        /// Returns the root StackLayout as object; its bindings resolve only once a BindingContext
        /// with a Speaker property is assigned.
        /// </summary>
        private object LoadDataTemplate()
        {
            var layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };

            // An ellipse centred at (50, 50) with radius 50 fills the 100x100 request exactly, so
            // the photo is cropped to an inscribed circle. The bool cast fails unless the resource
            // holds a boolean.
            var circleImage = new Image
            {
                IsVisible = (bool)FindStaticResource("SpeakerImageCircle"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100.0,
                HeightRequest = 100.0,
                Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50.0,
                    RadiusY = 50.0
                }
            };
            circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(circleImage);

            // Binds the same PhotoUrl as the circular image; if both resources are true, both
            // photos appear side by side.
            var squareImage = new Image
            {
                IsVisible = (bool)FindStaticResource("SpeakerImageSquere"),
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 100.0,
                HeightRequest = 100.0
            };
            squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
            layout.Children.Add(squareImage);

            var nameLabel = new Label
            {
                StyleClass = new List<string>
                {
                    "SpeakerName"
                },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
            layout.Children.Add(nameLabel);

            var positionLabel = new Label
            {
                StyleClass = new List<string>
                {
                    "SpeakerPosition"
                },
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
            layout.Children.Add(positionLabel);

            // The children stack left to right in the order they were added.
            return layout;
        }
    }
}
