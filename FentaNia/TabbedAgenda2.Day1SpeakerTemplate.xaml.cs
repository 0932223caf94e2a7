/*
 * Builds, in code, the speaker part of a Day 1 agenda item template. LoadDataTemplate returns a
 * vertical StackLayout with two 100×100 images, both bound to Speaker.PhotoUrl (one clipped to a
 * circle, one square), and labels bound to Speaker.FullName and Speaker.Position. Resources decide
 * which image is visible, so both or neither may show. FindResource looks each key up first in
 * parentValues, then in root, then in the application. parentValues and root should be set before
 * LoadDataTemplate is called.
 */
using System.Collections.Generic;
using FentaNia.ViewModels;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda2 : ContentPage
    {
        private sealed partial class Day1ItemTemplateLoader
        {
            internal sealed class SpeakerTemplateLoader
            {
                /// <summary>
                /// Searched in array order, and only elements that are VisualElement are checked;
                /// the first one whose Resources hold the key wins.
                /// </summary>
                internal object[] parentValues;

                internal TabbedAgenda2 root;

                public SpeakerTemplateLoader()
                {
                }

                internal object LoadDataTemplate()
                {
                    var template = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        HorizontalOptions = LayoutOptions.StartAndExpand,
                        VerticalOptions = LayoutOptions.CenterAndExpand
                    };

                    var circleImage = new Image();
                    circleImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                    // The resource must be a bool, or this cast throws InvalidCastException; a key
                    // found nowhere makes FindResource throw KeyNotFoundException.
                    circleImage.IsVisible = (bool)FindResource("SpeakerImageCircle");
                    circleImage.HorizontalOptions = LayoutOptions.Start;
                    circleImage.WidthRequest = 100;
                    circleImage.HeightRequest = 100;
                    // Center (50,50) with radii 50 on a 100×100 image gives a circle that touches
                    // all four edges; changing the size means changing these values too.
                    circleImage.Clip = new EllipseGeometry
                    {
                        Center = new Point(50, 50),
                        RadiusX = 50,
                        RadiusY = 50
                    };
                    template.Children.Add(circleImage);

                    var squareImage = new Image();
                    squareImage.SetBinding(Image.SourceProperty, "Speaker.PhotoUrl");
                    squareImage.IsVisible = (bool)FindResource("SpeakerImageSquere");
                    squareImage.HorizontalOptions = LayoutOptions.Start;
                    squareImage.WidthRequest = 100;
                    squareImage.HeightRequest = 100;
                    template.Children.Add(squareImage);

                    var nameLabel = new Label
                    {
                        StyleClass = new List<string> { "SpeakerName" },
                        HorizontalOptions = LayoutOptions.StartAndExpand
                    };
                    nameLabel.SetBinding(Label.TextProperty, "Speaker.FullName");
                    template.Children.Add(nameLabel);

                    var positionLabel = new Label
                    {
                        StyleClass = new List<string> { "SpeakerPosition" },
                        HorizontalOptions = LayoutOptions.StartAndExpand
                    };
                    positionLabel.SetBinding(Label.TextProperty, "Speaker.Position");
                    template.Children.Add(positionLabel);

                    return template;
                }

                /// <summary>
                /// Returns the first match from the parent elements, then the root page, then
                /// Application.Current; null sources are skipped, not treated as errors.
                /// </summary>
                private object FindResource(string key)
                {
                    if (parentValues != null)
                    {
                        foreach (var parent in parentValues)
                        {
                            if (parent is VisualElement element && element.Resources.TryGetValue(key, out var value))
                                return value;
                        }
                    }

                    if (root != null && root.Resources.TryGetValue(key, out var rootValue))
                        return rootValue;

                    if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                        return appValue;

                    // Reached only when no source holds the key, so a missing resource fails
                    // template creation instead of yielding null.
                    throw new KeyNotFoundException($"StaticResource not found for key {key}");
                }
            }
        }

        private sealed partial class Day2ItemTemplateLoader
        {
            /// <summary>
            /// Holds the same lookup context as the speaker loader: parent elements first, then the
            /// root page.
            /// </summary>
            internal object[] parentValues;

            internal TabbedAgenda2 root;

            public Day2ItemTemplateLoader()
            {
            }
        }
    }
}
