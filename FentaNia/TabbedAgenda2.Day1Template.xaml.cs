/*
 * Builds, in code, the list cell that shows one agenda entry for the first day, and wires up a
 * nested template for that entry's speakers. The cell has a header row with start and end times, a
 * colour bar, an optional icon, the event details and two tap targets, followed by a collapsible
 * box with a description and a two-column speaker grid. Text, colours, visibility and sizes are
 * bound to properties of the row's item. Settings and converters come from FindResource, which
 * searches the chain of enclosing elements held in parentValues before the application-wide
 * resources.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace FentaNia
{
    
    
    public partial class TabbedAgenda2 : global::Xamarin.Forms.ContentPage
    {
        private sealed partial class Day1ItemTemplateLoader
        {
            /// <summary>
            /// Chain of enclosing objects from this template outward. FindResource scans it in
            /// array order, so it must be set before LoadDataTemplate runs.
            /// </summary>
            internal object[] parentValues;
            /// <summary>
            /// Page that owns the list. It is used to look up the named list view, and it is handed
            /// on to the nested speaker loader.
            /// </summary>
            internal TabbedAgenda2 root;

            /// <summary>
            /// Runs each time the list needs a new cell. Every call builds a fresh element tree, so
            /// cells never share controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();

                var content = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Start
                };

                var row = new StackLayout
                {
                    Padding = new Thickness(5d, 5d, 5d, 5d),
                    Orientation = StackOrientation.Horizontal
                };

                var timeStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(2d, 3d, 2d, 3d),
                    MinimumWidthRequest = 50d
                };

                var startHourLabel = new Label();
                startHourLabel.StyleClass = new List<string> { "agendaTime" };
                startHourLabel.SetBinding(Label.TextProperty, "StartHour");
                startHourLabel.FontAttributes = FontAttributes.Bold;
                timeStack.Children.Add(startHourLabel);

                var endHourLabel = new Label();
                endHourLabel.StyleClass = new List<string> { "agendaTime" };
                endHourLabel.SetBinding(Label.TextProperty, "EndHour");
                endHourLabel.FontAttributes = FontAttributes.Bold;
                timeStack.Children.Add(endHourLabel);

                row.Children.Add(timeStack);

                var colorBar = new BoxView
                {
                    WidthRequest = 3d,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The item's EventColor is passed through the StringToColorConverter resource, so
                // the bar's colour follows the item's value and changes with it.
                colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
                row.Children.Add(colorBar);

                var iconLabel = new Label();
                // This resource is read once, when the cell is built, and is not bound. Cells that
                // already exist keep the visibility they got at creation.
                iconLabel.IsVisible = (bool)FindResource("ShowIconsInAgenda");
                iconLabel.MinimumWidthRequest = 40d;
                iconLabel.SetBinding(Label.TextProperty, "EventTypeIcon");
                iconLabel.StyleClass = new List<string> { "agendaIcon" };
                iconLabel.HorizontalOptions = LayoutOptions.Center;
                iconLabel.VerticalOptions = LayoutOptions.Start;
                iconLabel.SetBinding(Label.TextColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
                iconLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                row.Children.Add(iconLabel);

                var detailsStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                var eventTypeLabel = new Label();
                eventTypeLabel.IsVisible = (bool)FindResource("ShowEventTypeInAgenda");
                eventTypeLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                eventTypeLabel.VerticalTextAlignment = TextAlignment.Center;
                eventTypeLabel.SetBinding(Label.TextProperty, "EventType");
                eventTypeLabel.StyleClass = new List<string> { "agendaEventType" };
                detailsStack.Children.Add(eventTypeLabel);

                var nameLabel = new Label();
                nameLabel.VerticalOptions = LayoutOptions.StartAndExpand;
                nameLabel.VerticalTextAlignment = TextAlignment.Center;
                nameLabel.SetBinding(Label.TextProperty, "Name");
                nameLabel.StyleClass = new List<string> { "agendaItemName" };
                detailsStack.Children.Add(nameLabel);

                var roomLabel = new Label();
                roomLabel.SetBinding(Label.TextProperty, "RoomName");
                roomLabel.StyleClass = new List<string> { "agendaRoom" };
                detailsStack.Children.Add(roomLabel);

                row.Children.Add(detailsStack);

                var actionsStack = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };

                // The tap commands below bind with this list view as their source.
                // "BindingContext.X" then resolves against the list's own binding context, not
                // against the row's item.
                var agendaList = root.FindByName<Element>("AgendaListViewDay1");

                var favouriteLabel = new Label();
                favouriteLabel.MinimumWidthRequest = 50d;
                favouriteLabel.VerticalOptions = LayoutOptions.Center;
                favouriteLabel.FontSize = 16d;
                favouriteLabel.Padding = new Thickness(0d, 5d, 0d, 5d);
                favouriteLabel.Text = "\uF005";
                favouriteLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                favouriteLabel.HorizontalOptions = LayoutOptions.End;
                // The star's colour comes from the item's IsFavourite flag, passed through the
                // BoolToFavoriteColorConverter resource.
                favouriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindResource("BoolToFavoriteColorConverter")));
                var favouriteTap = new TapGestureRecognizer();
                // The command is taken from the list's context and not from the item, so a single
                // command serves every row.
                favouriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: agendaList));
                // The path "." passes the row's own item as the command parameter, so the shared
                // command can tell which entry was tapped.
                favouriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                favouriteLabel.GestureRecognizers.Add(favouriteTap);
                actionsStack.Children.Add(favouriteLabel);

                var speakersToggleLabel = new Label();
                speakersToggleLabel.MinimumWidthRequest = 50d;
                speakersToggleLabel.VerticalOptions = LayoutOptions.Center;
                speakersToggleLabel.FontSize = 16d;
                speakersToggleLabel.Margin = new Thickness(0d, 5d, 2d, 5d);
                // The glyph comes from the item's CollapseIcon and is not fixed text, so the icon
                // can change with the item's state.
                speakersToggleLabel.SetBinding(Label.TextProperty, "CollapseIcon");
                speakersToggleLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
                speakersToggleLabel.HorizontalOptions = LayoutOptions.End;
                var speakersTap = new TapGestureRecognizer();
                speakersTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowSpeakersCommand", source: agendaList));
                speakersTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                speakersToggleLabel.GestureRecognizers.Add(speakersTap);
                actionsStack.Children.Add(speakersToggleLabel);

                row.Children.Add(actionsStack);
                content.Children.Add(row);

                // This box holds the description and the speaker grid. It is shown or hidden as a
                // whole by the item's SpeakersVisible value.
                var speakersBox = new StackLayout();
                speakersBox.StyleClass = new List<string> { "SpeakersBox" };
                speakersBox.Orientation = StackOrientation.Vertical;
                speakersBox.SetBinding(VisualElement.IsVisibleProperty, "SpeakersVisible");

                var descriptionLabel = new Label();
                descriptionLabel.StyleClass = new List<string> { "agendaDescription" };
                descriptionLabel.SetBinding(Label.TextProperty, "Description");
                descriptionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
                // Description is rendered as HTML markup and not as plain text.
                descriptionLabel.TextType = TextType.Html;
                speakersBox.Children.Add(descriptionLabel);

                var speakersView = new CollectionView();
                speakersView.SetBinding(ItemsView.ItemsSourceProperty, "SpeakersList");
                // Every speaker cell takes the size of the first measured item. This means the
                // cells should be the same height.
                speakersView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
                speakersView.VerticalOptions = LayoutOptions.Start;
                speakersView.HorizontalOptions = LayoutOptions.Start;
                // The grid's height is bound to the item's SpeakersHeight, so it is set from the
                // item and is not worked out from the grid's contents.
                speakersView.SetBinding(VisualElement.HeightRequestProperty, "SpeakersHeight");

                // Span 2 with a vertical orientation lays the speakers out two per row. With 5
                // speakers, for example, that gives three rows and leaves the last row half full.
                speakersView.ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                {
                    VerticalItemSpacing = 5d,
                    HorizontalItemSpacing = 5d,
                    Span = 2,
                    SnapPointsAlignment = SnapPointsAlignment.Start,
                    SnapPointsType = SnapPointsType.Mandatory
                };

                var speakersHeader = new Label();
                speakersHeader.StyleClass = new List<string> { "SpeakersHeader" };
                speakersHeader.Text = Resx.AppLang.PRELEGENCI;
                speakersHeader.HorizontalOptions = LayoutOptions.Center;
                speakersView.Header = speakersHeader;

                var speakerTemplate = new DataTemplate();
                // The chain for the nested loader puts the five new objects, nearest first, ahead
                // of this loader's own chain. If parentValues has 3 entries, the new array has 8.
                // Slots 0 to 4 hold the objects set below, and slots 5 to 7 hold the copied
                // entries.
                var speakerParents = new object[parentValues.Length + 5];
                Array.Copy(parentValues, 0, speakerParents, 5, parentValues.Length);
                // The order of the slots runs from the innermost object to the outermost:
                // template, grid, speaker box, content stack, cell.
                speakerParents[0] = speakerTemplate;
                speakerParents[1] = speakersView;
                speakerParents[2] = speakersBox;
                speakerParents[3] = content;
                speakerParents[4] = cell;
                var speakerLoader = new SpeakerTemplateLoader();
                speakerLoader.parentValues = speakerParents;
                // The nested loader is given the same page, so it can resolve names against the
                // same root.
                speakerLoader.root = root;
                ((IDataTemplate)speakerTemplate).LoadTemplate = speakerLoader.LoadDataTemplate;
                // The grid creates its speaker cells through the loader hooked up on the line
                // above.
                speakersView.ItemTemplate = speakerTemplate;

                speakersBox.Children.Add(speakersView);
                content.Children.Add(speakersBox);

                // The content stack, which holds the header row and then the speaker box, becomes
                // the cell's only view.
                cell.View = content;
                return cell;
            }

            /// <summary>
            /// Returns the first match for key, walking parentValues from the innermost entry to
            /// the outermost. Entries that are not visual elements, such as templates, have no
            /// resource dictionary and are skipped.
            /// </summary>
            private object FindResource(string key)
            {
                foreach (object parent in parentValues)
                {
                    // A key defined on a nearer element hides the same key on an outer one,
                    // because the search stops at the first hit.
                    if (parent is VisualElement element && element.Resources.TryGetValue(key, out object value))
                        return value;
                }
                // If no enclosing element defines the key, the application-level dictionary is
                // used as the final fallback.
                return Application.Current.Resources[key];
            }
        }
    }
}
