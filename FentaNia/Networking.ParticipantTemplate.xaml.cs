/*
 * Builds, in code, the list row for one participant: a ViewCell holding an avatar, name,
 * institution and position labels, a row of social-link icons and a favourite toggle.
 * LoadDataTemplate creates a new control tree on each call and binds its parts to properties of
 * the item the cell shows, such as Avatar, FullName and IsFavourite. Fonts, converters and
 * image-visibility flags come from FindResource, and the favourite command comes from a view
 * located through FindByName. Both helpers iterate parentValues, so it must be set before
 * LoadDataTemplate runs, or the foreach throws.
 */
namespace FentaNia {
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Shapes;

    public partial class Networking : TabbedPage {
        private sealed partial class ParticipantTemplateLoader {
            /// <summary>
            /// Elements searched, in array order, for resources and named views; the first match
            /// wins.
            /// </summary>
            internal object[] parentValues;

            /// <summary>
            /// Resources are read once, while the tree is built, so changing a resource later does
            /// not restyle cells that already exist.
            /// </summary>
            internal object LoadDataTemplate() {
                var row = new StackLayout {
                    Padding = new Thickness(5, 5, 5, 5),
                    Orientation = StackOrientation.Horizontal
                };

                var circleImage = new Image();
                circleImage.SetBinding(Image.SourceProperty, "Avatar");
                // Both images bind to Avatar; two boolean resources decide which one shows. The
                // cast throws if the resource is not a bool.
                circleImage.IsVisible = (bool)FindResource("SpeakerImageCircle");
                circleImage.HorizontalOptions = LayoutOptions.Center;
                circleImage.VerticalOptions = LayoutOptions.Center;
                circleImage.WidthRequest = 80;
                circleImage.HeightRequest = 80;
                // An ellipse centred at (40,40) with radii of 40 exactly fills the 80 by 80
                // request, so the picture is clipped to an inscribed circle.
                circleImage.Clip = new EllipseGeometry {
                    Center = new Point(40, 40),
                    RadiusX = 40,
                    RadiusY = 40
                };
                row.Children.Add(circleImage);

                var squareImage = new Image();
                squareImage.SetBinding(Image.SourceProperty, "Avatar");
                squareImage.IsVisible = (bool)FindResource("SpeakerImageSquere");
                squareImage.HorizontalOptions = LayoutOptions.Center;
                squareImage.VerticalOptions = LayoutOptions.Center;
                squareImage.WidthRequest = 80;
                squareImage.HeightRequest = 80;
                row.Children.Add(squareImage);

                var details = new StackLayout {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Spacing = 2
                };
                // Each label binds its text to the item property given as the first argument and
                // takes its look from the style class in the second.
                details.Children.Add(CreateDetailLabel("FullName", "participantName"));
                details.Children.Add(CreateDetailLabel("Institution", "participantCompany"));
                details.Children.Add(CreateDetailLabel("Position", "participantPosition"));

                var socialIcons = new StackLayout {
                    Orientation = StackOrientation.Horizontal
                };
                socialIcons.Children.Add(CreateSocialIcon("FacebookLink", "\uF09A"));
                socialIcons.Children.Add(CreateSocialIcon("InstagramLink", "\uF16D"));
                socialIcons.Children.Add(CreateSocialIcon("LinkedInLink", "\uF08C"));
                socialIcons.Children.Add(CreateSocialIcon("TwitterLink", "\uF099"));
                details.Children.Add(socialIcons);
                row.Children.Add(details);

                var favoriteLabel = new Label {
                    MinimumWidthRequest = 40,
                    VerticalOptions = LayoutOptions.Start,
                    FontSize = 16,
                    Padding = new Thickness(0, 5, 0, 5),
                    Text = "\uF005",
                    FontFamily = (string)FindResource("FontAwesomeSolid"),
                    HorizontalOptions = LayoutOptions.End
                };
                // The tint comes from IsFavourite through the converter resource, so the label's
                // colour follows the item's favourite state.
                favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindResource("BoolToFavoriteColorConverter")));

                var favoriteTap = new TapGestureRecognizer();
                // The cell's BindingContext is the participant, so the command is read from the
                // BindingContext of the view named ParticipantListView instead.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: FindByName("ParticipantListView")));
                // The path "." passes the whole participant item as the command parameter.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                favoriteLabel.GestureRecognizers.Add(favoriteTap);
                row.Children.Add(favoriteLabel);

                var cell = new ViewCell();
                // Giving each cell its own name scope keeps names inside one row apart from those
                // in other rows.
                NameScope.SetNameScope(cell, new NameScope());
                cell.View = row;
                return cell;
            }

            private Label CreateDetailLabel(string path, string styleClass) {
                var label = new Label {
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    StyleClass = new List<string> { styleClass }
                };
                label.SetBinding(Label.TextProperty, path);
                return label;
            }

            private Label CreateSocialIcon(string linkPath, string glyph) {
                var icon = new Label {
                    StyleClass = new List<string> { "SocialIcon" }
                };
                // Visibility is the link value passed through the converter stored under
                // StringEmpty.
                icon.SetBinding(VisualElement.IsVisibleProperty, new Binding(linkPath, converter: (IValueConverter)FindResource("StringEmpty")));
                icon.Text = glyph;
                icon.FontFamily = (string)FindResource("FontAwesomeBrands");
                icon.HorizontalOptions = LayoutOptions.Start;
                return icon;
            }

            /// <summary>
            /// Looks in element resources first, then application resources, and throws
            /// KeyNotFoundException when neither has the key.
            /// </summary>
            private object FindResource(string key) {
                // Entries that are not VisualElements, or that have no Resources, are skipped.
                foreach (var parent in parentValues) {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out var appValue))
                    return appValue;
                throw new KeyNotFoundException($"StaticResource not found for key {key}");
            }

            private object FindByName(string name) {
                foreach (var parent in parentValues) {
                    if (parent is Element element) {
                        var found = element.FindByName<object>(name);
                        if (found != null)
                            return found;
                    }
                }
                // Returns null when no entry in parentValues finds the name; the caller still uses
                // that null as the binding source.
                return null;
            }
        }
    }
}
