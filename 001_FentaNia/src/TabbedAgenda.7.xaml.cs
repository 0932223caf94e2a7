using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAgenda : ContentPage
    {
		
        public TabbedAgenda()
        {
            InitializeComponent();
        }

        private DataTemplate CreateSpeakerTemplate()
        {
            // This factory runs once for each item the list creates, so every card gets its own
            // views and clip.
            return new DataTemplate(() =>
            {
                var speakerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    VerticalOptions = LayoutOptions.CenterAndExpand
                };

                var circleImage = new Image();
                circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                // Visibility is read once per created card, not bound, so changing the resource
                // later leaves existing cards as they are. The cast throws if the resource is not
                // a bool.
                circleImage.IsVisible = (bool)GetStaticResource("SpeakerImageCircle");
                circleImage.HorizontalOptions = LayoutOptions.Center;
                circleImage.WidthRequest = 100d;
                circleImage.HeightRequest = 100d;
                // The clip is in the image's own coordinates, so center (50, 50) with radius 50
                // fills the 100x100 request exactly. Change the size and the clip must change with
                // it.
                circleImage.Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50d,
                    RadiusY = 50d
                };
                speakerLayout.Children.Add(circleImage);

                // Both images bind the same photo. The two style resources decide which one shows.
                var squareImage = new Image();
                squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                squareImage.IsVisible = (bool)GetStaticResource("SpeakerImageSquere");
                squareImage.HorizontalOptions = LayoutOptions.Start;
                squareImage.WidthRequest = 100d;
                squareImage.HeightRequest = 100d;
                speakerLayout.Children.Add(squareImage);

                var nameLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerName" },
                    HorizontalOptions = LayoutOptions.Center
                };
                nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
                speakerLayout.Children.Add(nameLabel);

                var positionLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerPosition" },
                    HorizontalOptions = LayoutOptions.CenterAndExpand
                };
                positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
                speakerLayout.Children.Add(positionLabel);

                return speakerLayout;
            });
        }

        /// <summary>
        /// Page resources win over application resources for the same key. A key found in neither
        /// throws instead of returning null.
        /// </summary>
        private object GetStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
