/*
 * Builds the item template for a speaker entry: each item becomes a vertical stack with a photo, a
 * name label and a company label, all bound to properties under the item's Speaker. Two photo
 * views share the same source, one clipped to a circle and one left square, and resource flags
 * decide which one shows. FindStaticResource supplies those flags, checking the page's resources
 * before the application's.
 */
using System.Collections.Generic;
using FentaNia.Models;
using FentaNia.Utils;
using FentaNia.ViewModels;
using FontAwesome;
using Plugin.FirebasePushNotification;


using ImageCircle.Forms.Plugin.Abstractions;
using Xamarin.Forms;
using Xamarin.Essentials;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Shapes;
using Rg.Plugins.Popup.Pages;

namespace FentaNia
{
    public partial class TabbedAgenda : ContentPage
    {
        private DataTemplate CreateSpeakerTemplate()
        {
            // The factory runs once per rendered item, so each item gets its own set of controls
            // and bindings.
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
                // The resource must exist and hold a bool, because the lookup result is cast
                // directly.
                circleImage.IsVisible = (bool)FindStaticResource("SpeakerImageCircle");
                circleImage.HorizontalOptions = LayoutOptions.Start;
                circleImage.WidthRequest = 100d;
                circleImage.HeightRequest = 100d;
                // With a 100 by 100 image, a centre of (50, 50) and radius 50 give the largest
                // circle that fits the box, so a size change needs these numbers changed too.
                circleImage.Clip = new EllipseGeometry
                {
                    Center = new Point(50, 50),
                    RadiusX = 50d,
                    RadiusY = 50d
                };
                speakerLayout.Children.Add(circleImage);

                var squareImage = new Image();
                squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                // The two flags are read independently, so both photos or neither can show.
                squareImage.IsVisible = (bool)FindStaticResource("SpeakerImageSquere");
                squareImage.HorizontalOptions = LayoutOptions.Start;
                squareImage.WidthRequest = 100d;
                squareImage.HeightRequest = 100d;
                speakerLayout.Children.Add(squareImage);

                var nameLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerName" },
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
                speakerLayout.Children.Add(nameLabel);

                var companyLabel = new Label
                {
                    StyleClass = new List<string> { "SpeakerCompany" },
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    FontSize = 10d,
                    FontAttributes = FontAttributes.None
                };
                companyLabel.SetBinding(Label.TextProperty, "Speaker.Company");
                speakerLayout.Children.Add(companyLabel);

                return speakerLayout;
            });
        }

        /// <summary>
        /// A page-level entry wins over an application-level one with the same key, and null means
        /// neither dictionary has the key.
        /// </summary>
        private object FindStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
