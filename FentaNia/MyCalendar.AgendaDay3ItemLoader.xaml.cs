/*
 * Builds in code the cell for one agenda item in the day-3 list: a ViewCell holding a row with the
 * start and end hours, a color bar, an optional icon, the type, name and room, a favorite star and
 * a collapse toggle, and below it a speakers panel with a description and a two-column speakers
 * grid. LoadDataTemplate serves as a DataTemplate factory, so a fresh control tree is built for
 * each cell, and most controls bind to properties of that cell's item. The two tap commands bind
 * through the element named AgendaListViewDay3 on root, with the item as their parameter. Every
 * resource read goes through FindResource, which looks in root's resources first and then in the
 * application's, so root must be set before the first call.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace FentaNia {
    public partial class MyCalendar : ContentPage {
        private sealed partial class AgendaDay3ItemLoader {
            /// <summary>
            /// Page that owns the list: it is searched by FindByName, it is the first resource
            /// dictionary FindResource checks, and it is passed on to the speaker loader.
            /// </summary>
            internal MyCalendar root;

            internal object LoadDataTemplate() {
                // Looked up on each call and used only as a binding source, so the command paths
                // below resolve against the list's BindingContext rather than the agenda item that
                // is each cell's context.
                var agendaListView = root.FindByName("AgendaListViewDay3");

                var mainStackLayout = new StackLayout();
                mainStackLayout.Orientation = StackOrientation.Vertical;
                mainStackLayout.VerticalOptions = LayoutOptions.Start;

                var itemStackLayout = new StackLayout();
                itemStackLayout.Padding = new Thickness(5d, 5d, 5d, 5d);
                itemStackLayout.Orientation = StackOrientation.Horizontal;

                var timeStackLayout = new StackLayout();
                timeStackLayout.Orientation = StackOrientation.Vertical;
                timeStackLayout.Margin = new Thickness(2d, 3d, 2d, 3d);
                timeStackLayout.MinimumWidthRequest = 50d;

                var startHourLabel = new Label();
                startHourLabel.StyleClass = new List<string> { "agendaTime" };
                startHourLabel.SetBinding(Label.TextProperty, new Binding("StartHour"));
                startHourLabel.FontAttributes = FontAttributes.Bold;
                timeStackLayout.Children.Add(startHourLabel);

                var endHourLabel = new Label();
                endHourLabel.StyleClass = new List<string> { "agendaTime" };
                endHourLabel.SetBinding(Label.TextProperty, new Binding("EndHour"));
                endHourLabel.FontAttributes = FontAttributes.Bold;
                timeStackLayout.Children.Add(endHourLabel);
                itemStackLayout.Children.Add(timeStackLayout);

                var colorBoxView = new BoxView();
                colorBoxView.WidthRequest = 3d;
                colorBoxView.VerticalOptions = LayoutOptions.FillAndExpand;
                // The color arrives as a string in EventColor, so it goes through the converter
                // from resources; a missing key or a resource that is not an IValueConverter fails
                // here, while the cell is being built.
                colorBoxView.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
                itemStackLayout.Children.Add(colorBoxView);

                var eventTypeIconLabel = new Label();
                // Read once, when the cell is built, rather than bound, so a later change to this
                // resource does not affect cells that already exist; the unboxing cast requires a
                // bool resource.
                eventTypeIconLabel.IsVisible = (bool)FindResource("ShowIconsInAgenda");
                eventTypeIconLabel.MinimumWidthRequest = 40d;
                eventTypeIconLabel.SetBinding(Label.TextProperty, new Binding("EventTypeIcon"));
                eventTypeIconLabel.StyleClass = new List<string> { "agendaIcon" };
                eventTypeIconLabel.HorizontalOptions = LayoutOptions.Center;
                eventTypeIconLabel.VerticalOptions = LayoutOptions.Start;
                // Same converter as the color bar, applied to TypeColor, so the icon's color can
                // differ from the event color.
                eventTypeIconLabel.SetBinding(Label.TextColorProperty, new Binding("TypeColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
                eventTypeIconLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                itemStackLayout.Children.Add(eventTypeIconLabel);

                var detailsStackLayout = new StackLayout();
                detailsStackLayout.Orientation = StackOrientation.Vertical;
                detailsStackLayout.HorizontalOptions = LayoutOptions.FillAndExpand;

                var eventTypeNameLabel = new Label();
                // Like the icon, shown or hidden by a fixed resource value, not by the item.
                eventTypeNameLabel.IsVisible = (bool)FindResource("ShowEventTypeInAgenda");
                eventTypeNameLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                eventTypeNameLabel.VerticalTextAlignment = TextAlignment.Center;
                eventTypeNameLabel.SetBinding(Label.TextProperty, new Binding("EventType"));
                eventTypeNameLabel.StyleClass = new List<string> { "agendaEventType" };
                detailsStackLayout.Children.Add(eventTypeNameLabel);

                var eventNameLabel = new Label();
                eventNameLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                eventNameLabel.VerticalTextAlignment = TextAlignment.Center;
                eventNameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                eventNameLabel.StyleClass = new List<string> { "agendaItemName" };
                detailsStackLayout.Children.Add(eventNameLabel);

                var agendaRoom = new Label();
                agendaRoom.SetBinding(Label.TextProperty, new Binding("RoomName"));
                agendaRoom.StyleClass = new List<string> { "agendaRoom" };
                detailsStackLayout.Children.Add(agendaRoom);
                itemStackLayout.Children.Add(detailsStackLayout);

                var actionsStackLayout = new StackLayout();
                actionsStackLayout.Orientation = StackOrientation.Vertical;

                var favoriteLabel = new Label();
                favoriteLabel.MinimumWidthRequest = 50d;
                favoriteLabel.VerticalOptions = LayoutOptions.Center;
                favoriteLabel.FontSize = 16d;
                favoriteLabel.Padding = new Thickness(0d, 5d, 0d, 5d);
                // Fixed glyph from the FontAwesomeSolid family; only its color follows the item,
                // with IsFavourite mapped to a color by the converter below.
                favoriteLabel.Text = "\uF005";
                favoriteLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                favoriteLabel.HorizontalOptions = LayoutOptions.End;
                favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindResource("BoolToFavoriteColorConverter")));
                var favoriteTap = new TapGestureRecognizer();
                // The command comes from the list's BindingContext, while the parameter binding
                // "." passes the whole agenda item, so a single command serves every row.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: agendaListView));
                favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                favoriteLabel.GestureRecognizers.Add(favoriteTap);
                actionsStackLayout.Children.Add(favoriteLabel);

                var collapseLabel = new Label();
                collapseLabel.MinimumWidthRequest = 50d;
                collapseLabel.VerticalOptions = LayoutOptions.Center;
                collapseLabel.FontSize = 16d;
                collapseLabel.Margin = new Thickness(0d, 5d, 2d, 5d);
                collapseLabel.SetBinding(Label.TextProperty, new Binding("CollapseIcon"));
                collapseLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                collapseLabel.HorizontalOptions = LayoutOptions.End;
                var collapseTap = new TapGestureRecognizer();
                // Same pattern as the favorite tap: the list's ShowSpeakersCommand receives the
                // tapped item.
                collapseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowSpeakersCommand", source: agendaListView));
                collapseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                collapseLabel.GestureRecognizers.Add(collapseTap);
                actionsStackLayout.Children.Add(collapseLabel);
                itemStackLayout.Children.Add(actionsStackLayout);
                mainStackLayout.Children.Add(itemStackLayout);

                var speakersStackLayout = new StackLayout();
                speakersStackLayout.StyleClass = new List<string> { "SpeakersBox" };
                speakersStackLayout.Orientation = StackOrientation.Vertical;
                // The whole panel, including the description, is shown or hidden by the item's
                // SpeakersVisible value.
                speakersStackLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("SpeakersVisible"));

                var descriptionLabel = new Label();
                descriptionLabel.StyleClass = new List<string> { "agendaDescription" };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                descriptionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                // Description is rendered as HTML markup, not as plain text.
                descriptionLabel.TextType = TextType.Html;
                speakersStackLayout.Children.Add(descriptionLabel);

                var speakersCollectionView = new CollectionView();
                // HeightRequest is bound to SpeakersHeight, so the grid's height comes from the
                // item instead of from its measured content; MeasureFirstItem sizes every speaker
                // cell like the first one.
                speakersCollectionView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("SpeakersList"));
                speakersCollectionView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
                speakersCollectionView.VerticalOptions = LayoutOptions.Start;
                speakersCollectionView.HorizontalOptions = LayoutOptions.Start;
                speakersCollectionView.SetBinding(VisualElement.HeightRequestProperty, new Binding("SpeakersHeight"));

                var speakersGridLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical);
                speakersGridLayout.VerticalItemSpacing = 5d;
                speakersGridLayout.HorizontalItemSpacing = 5d;
                // Two speakers per row; with five speakers that gives three rows, the last holding
                // one.
                speakersGridLayout.Span = 2;
                speakersGridLayout.SnapPointsAlignment = SnapPointsAlignment.Start;
                speakersGridLayout.SnapPointsType = SnapPointsType.Mandatory;
                speakersCollectionView.ItemsLayout = speakersGridLayout;

                var speakersHeaderLabel = new Label();
                speakersHeaderLabel.StyleClass = new List<string> { "SpeakersHeader" };
                // Header text is read from the localized resources once, when the cell is built.
                speakersHeaderLabel.Text = FentaNia.Resx.AppLang.PRELEGENCI;
                speakersHeaderLabel.HorizontalOptions = LayoutOptions.Center;
                speakersCollectionView.Header = speakersHeaderLabel;

                // Each agenda cell gets its own SpeakerLoader sharing the same root, and its
                // LoadDataTemplate becomes the factory for the speaker cells.
                var speakerLoader = new AgendaItemLoader.SpeakerLoader();
                speakerLoader.root = root;
                speakersCollectionView.ItemTemplate = new DataTemplate(speakerLoader.LoadDataTemplate);
                speakersStackLayout.Children.Add(speakersCollectionView);
                mainStackLayout.Children.Add(speakersStackLayout);

                // The list's item template must yield a cell, so the layout tree is wrapped in a
                // ViewCell.
                var viewCell = new ViewCell();
                viewCell.View = mainStackLayout;
                return viewCell;
            }

            /// <summary>
            /// Resolves a resource key with page-level values taking precedence: if root is null,
            /// has no resources or lacks the key, it falls back to the application dictionary. For
            /// example, a ShowIconsInAgenda defined on both the page and the application resolves
            /// to the page value.
            /// </summary>
            private object FindResource(string key) {
                object value;
                if (root != null && root.Resources != null && root.Resources.TryGetValue(key, out value))
                    return value;
                // The indexer is used here rather than TryGetValue, so a key absent from both
                // dictionaries raises an exception instead of returning null.
                return Application.Current.Resources[key];
            }
        }
    }
}
