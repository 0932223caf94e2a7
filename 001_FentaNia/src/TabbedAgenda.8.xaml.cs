using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAgenda : ContentPage
    {
        private DataTemplate CreateSpeakerTemplate()
        {
            // The factory runs once for each realized item, so each card gets its own views and
            // bindings. GetResourceFlag is also read then, not once per template.
            return new DataTemplate(() =>
            {
                var layout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                // Clip center and radii are half of the 100x100 request, so the clip is a circle
                // inscribed in the image. Change them together with the size.
                var circleImage = new Image
                {
                    IsVisible = GetResourceFlag("SpeakerImageCircle"),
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
                circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                layout.Children.Add(circleImage);

                // Both images bind the same photo and visibility comes from two separate flags. If
                // both flags are true the photo shows twice, and if neither is found both stay
                // hidden.
                var squareImage = new Image
                {
                    IsVisible = GetResourceFlag("SpeakerImageSquere"),
                    HorizontalOptions = LayoutOptions.Start,
                    WidthRequest = 100,
                    HeightRequest = 100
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
        }

        /// <summary>
        /// Page resources win over application resources. A missing key gives false, and a non-bool
        /// value under the key throws InvalidCastException.
        /// </summary>
        private bool GetResourceFlag(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return (bool)value;
            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return (bool)value;
            return false;
        }
    }
}
