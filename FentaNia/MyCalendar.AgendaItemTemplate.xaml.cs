/*
 * Builds, in code, the item template for the calendar's agenda list. Each cell is a vertical stack
 * with two parts. The first is a horizontal row holding the start and end times, a colored bar, an
 * event-type icon, the event details and a favorite star. The second is a box that can be hidden,
 * holding an HTML description and two-column grids of speakers and moderators drawn with the
 * templates the caller passes in. Values come from bindings to the agenda item and from resources
 * fetched with FindStaticResource.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FentaNia.Resx;

namespace FentaNia
{
    public partial class MyCalendar : ContentPage
    {
        /// <summary>
        /// The template's factory lambda runs each time a cell is created, so every row gets its
        /// own new set of views and none are shared between rows.
        /// </summary>
        DataTemplate CreateAgendaItemTemplate(DataTemplate speakerTemplate, DataTemplate moderatorTemplate)
        {
            return new DataTemplate(() =>
            {
                // The time column stacks StartHour above EndHour and asks for a minimum width of
                // 50 so the columns to its right keep a steady position.
                var timeLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(2, 3, 2, 3),
                    MinimumWidthRequest = 50
                };

                var startHourLabel = new Label
                {
                    StyleClass = new List<string> { "agendaTime" },
                    FontAttributes = FontAttributes.Bold
                };
                startHourLabel.SetBinding(Label.TextProperty, new Binding("StartHour"));
                timeLayout.Children.Add(startHourLabel);

                var endHourLabel = new Label
                {
                    StyleClass = new List<string> { "agendaTime" },
                    FontAttributes = FontAttributes.Bold
                };
                endHourLabel.SetBinding(Label.TextProperty, new Binding("EndHour"));
                timeLayout.Children.Add(endHourLabel);

                var colorBar = new BoxView
                {
                    WidthRequest = 3,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // EventColor is passed through the StringToColorConverter resource before it is
                // used as the bar's color; the bar is 3 wide and fills the row's height.
                colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindStaticResource("StringToColorConverter")));

                // Visibility is read once from the ShowIconsInAgenda resource when the cell is
                // built rather than bound, so a later change to that resource does not reach cells
                // that already exist.
                var iconLabel = new Label
                {
                    IsVisible = (bool)FindStaticResource("ShowIconsInAgenda"),
                    MinimumWidthRequest = 40,
                    StyleClass = new List<string> { "agendaIcon" },
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    FontFamily = (string)FindStaticResource("FontAwesomeSolid")
                };
                iconLabel.SetBinding(Label.TextProperty, new Binding("EventTypeIcon"));
                // TypeColor uses the same string-to-color converter as the color bar.
                iconLabel.SetBinding(Label.TextColorProperty, new Binding("TypeColor", converter: (IValueConverter)FindStaticResource("StringToColorConverter")));

                // FillAndExpand lets the details column take whatever width the row has left,
                // which pushes the favorite column to the right edge.
                var infoLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };

                // Like the icon, this label's visibility is fixed from a resource when the cell is
                // created.
                var eventTypeLabel = new Label
                {
                    IsVisible = (bool)FindStaticResource("ShowEventTypeInAgenda"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleClass = new List<string> { "agendaEventType" }
                };
                eventTypeLabel.SetBinding(Label.TextProperty, new Binding("EventType"));
                infoLayout.Children.Add(eventTypeLabel);

                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleClass = new List<string> { "agendaItemName" }
                };
                nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
                infoLayout.Children.Add(nameLabel);

                var roomLabel = new Label
                {
                    StyleClass = new List<string> { "agendaRoom" }
                };
                roomLabel.SetBinding(Label.TextProperty, new Binding("RoomName"));
                infoLayout.Children.Add(roomLabel);

                var favoriteLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };

                // The glyph text is fixed and drawn in the FontAwesomeSolid font, so only its
                // color changes, through IsFavourite and the BoolToFavoriteColorConverter
                // resource.
                var favoriteLabel = new Label
                {
                    MinimumWidthRequest = 50,
                    VerticalOptions = LayoutOptions.Center,
                    FontSize = 16,
                    Padding = new Thickness(0, 5, 0, 5),
                    Text = "\uF005",
                    FontFamily = (string)FindStaticResource("FontAwesomeSolid"),
                    HorizontalOptions = LayoutOptions.End
                };
                favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindStaticResource("BoolToFavoriteColorConverter")));

                var favoriteTap = new TapGestureRecognizer();
                // The cell's binding context is the agenda item itself, so the command is looked
                // up on AgendaListViewDay2's binding context instead.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: AgendaListViewDay2));
                // The "." path passes the whole agenda item as the command parameter.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
                favoriteLabel.GestureRecognizers.Add(favoriteTap);
                favoriteLayout.Children.Add(favoriteLabel);

                // Children are added left to right: times, color bar, icon, details, then
                // favorite.
                var itemLayout = new StackLayout
                {
                    Padding = new Thickness(5, 5, 5, 5),
                    Orientation = StackOrientation.Horizontal
                };
                itemLayout.Children.Add(timeLayout);
                itemLayout.Children.Add(colorBar);
                itemLayout.Children.Add(iconLabel);
                itemLayout.Children.Add(infoLayout);
                itemLayout.Children.Add(favoriteLayout);

                var speakersBox = new StackLayout
                {
                    StyleClass = new List<string> { "SpeakersBox" },
                    Orientation = StackOrientation.Vertical
                };
                // A single binding to SpeakersVisible shows or hides the description, the speakers
                // list and the moderators list together.
                speakersBox.SetBinding(VisualElement.IsVisibleProperty, new Binding("SpeakersVisible"));

                // TextType.Html makes the label render Description as HTML markup instead of plain
                // text.
                var descriptionLabel = new Label
                {
                    StyleClass = new List<string> { "agendaDescription" },
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextType = TextType.Html
                };
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                speakersBox.Children.Add(descriptionLabel);

                // With Span 2 the items fill two columns, so three speakers make two rows: two on
                // the first and one on the second. MeasureFirstItem sizes every item from the
                // first one.
                var speakersView = new CollectionView
                {
                    ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                    {
                        VerticalItemSpacing = 5,
                        HorizontalItemSpacing = 5,
                        Span = 2,
                        SnapPointsAlignment = SnapPointsAlignment.Start,
                        SnapPointsType = SnapPointsType.Mandatory
                    },
                    Header = new Label
                    {
                        StyleClass = new List<string> { "SpeakersHeader" },
                        Text = AppLang.PRELEGENCI,
                        HorizontalOptions = LayoutOptions.Center
                    },
                    ItemTemplate = speakerTemplate
                };
                speakersView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("SpeakersList"));
                // The grid's height comes from the item's SpeakersHeight binding rather than from
                // measuring its content.
                speakersView.SetBinding(VisualElement.HeightRequestProperty, new Binding("SpeakersHeight"));
                speakersBox.Children.Add(speakersView);

                // Set up the same way as the speakers grid, but bound to ModeratorsList and
                // ModeratorHeight and drawn with moderatorTemplate.
                var moderatorsView = new CollectionView
                {
                    ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
                    {
                        VerticalItemSpacing = 5,
                        HorizontalItemSpacing = 5,
                        Span = 2,
                        SnapPointsAlignment = SnapPointsAlignment.Start,
                        SnapPointsType = SnapPointsType.Mandatory
                    },
                    Header = new Label
                    {
                        StyleClass = new List<string> { "SpeakersHeader" },
                        Text = AppLang.MODERATORZY,
                        HorizontalOptions = LayoutOptions.Center
                    },
                    ItemTemplate = moderatorTemplate
                };
                moderatorsView.SetBinding(ItemsView.ItemsSourceProperty, new Binding("ModeratorsList"));
                moderatorsView.SetBinding(VisualElement.HeightRequestProperty, new Binding("ModeratorHeight"));
                speakersBox.Children.Add(moderatorsView);

                // The detail row sits above the speakers box, so hiding the box leaves only the
                // single row.
                var cellLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Start
                };
                cellLayout.Children.Add(itemLayout);
                cellLayout.Children.Add(speakersBox);

                // The layout is wrapped in a ViewCell because this template returns cells rather
                // than bare views.
                return new ViewCell { View = cellLayout };
            });
        }
    }
}
