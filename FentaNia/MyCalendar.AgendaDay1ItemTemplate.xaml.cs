/*
 * Builds the row template for the day-one agenda list in code rather than XAML. Each row is a
 * ViewCell holding a vertical stack with two parts. The top is a horizontal header: times, a
 * colour bar, a type icon, the type, name and room, and a favourite star. Below it is a box with
 * the description and two grids of speakers and moderators. Nearly every value comes from bindings
 * on the agenda item, and a few come from FindStaticResource. The star's tap command is bound
 * through AgendaListViewDay1's BindingContext, so that list view and its context must supply
 * AddToFavoriteCommand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Xamarin.Forms;

using FentaNia.Models;
using FentaNia.ViewModels;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;
using Xamarin.Essentials;
using FentaNia.Resx;

using Xamarin.Forms.Internals;
using FentaNia.Utils;

namespace FentaNia
{
    public partial class MyCalendar : ContentPage
    {
        /// <summary>
        /// The DataTemplate factory runs whenever a row is created, so every row gets its own views
        /// and bindings. Only resource values and the AgendaListViewDay1 reference are shared
        /// between rows.
        /// </summary>
        private DataTemplate CreateAgendaDay1ItemTemplate()
        {
            return new DataTemplate(() =>
            {
                // Start and end time
                var startHourLabel = new Label
                {
                    StyleClass = new List<string> { "agendaTime" },
                    FontAttributes = FontAttributes.Bold
                };
                // Binding paths are plain strings resolved against each row's item, so renaming a
                // model property breaks the binding without a compile error and leaves the label
                // empty.
                startHourLabel.SetBinding(Label.TextProperty, "StartHour");

                var endHourLabel = new Label
                {
                    StyleClass = new List<string> { "agendaTime" },
                    FontAttributes = FontAttributes.Bold
                };
                endHourLabel.SetBinding(Label.TextProperty, "EndHour");

                // The 50-unit minimum width keeps the time column readable when the header row has
                // to shrink its children to fit.
                var timeLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(2, 3, 2, 3),
                    MinimumWidthRequest = 50
                };
                timeLayout.Children.Add(startHourLabel);
                timeLayout.Children.Add(endHourLabel);

                // Event colour bar
                var colorBar = new BoxView
                {
                    WidthRequest = 3,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // EventColor is stored as a string and turned into a Color by the converter
                // resource, so the bar's colour follows whatever string the item holds.
                colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindStaticResource("StringToColorConverter")));

                // Event type icon
                var iconLabel = new Label
                {
                    IsVisible = (bool)FindStaticResource("ShowIconsInAgenda"),
                    MinimumWidthRequest = 40,
                    StyleClass = new List<string> { "agendaIcon" },
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Start,
                    FontFamily = (string)FindStaticResource("FontAwesomeSolid")
                };
                iconLabel.SetBinding(Label.TextProperty, "EventTypeIcon");
                // The glyph and its colour come from two separate item properties, EventTypeIcon
                // and TypeColor, and the glyph is drawn with the solid icon font set above.
                iconLabel.SetBinding(Label.TextColorProperty, new Binding("TypeColor", converter: (IValueConverter)FindStaticResource("StringToColorConverter")));

                // Event type, name and room
                var eventTypeLabel = new Label
                {
                    IsVisible = (bool)FindStaticResource("ShowEventTypeInAgenda"),
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleClass = new List<string> { "agendaEventType" }
                };
                // Like the icon, this label's visibility is fixed per row from a resource, while
                // its text is bound.
                eventTypeLabel.SetBinding(Label.TextProperty, "EventType");

                var nameLabel = new Label
                {
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    VerticalTextAlignment = TextAlignment.Center,
                    StyleClass = new List<string> { "agendaItemName" }
                };
                nameLabel.SetBinding(Label.TextProperty, "Name");

                var roomLabel = new Label
                {
                    StyleClass = new List<string> { "agendaRoom" }
                };
                roomLabel.SetBinding(Label.TextProperty, "RoomName");

                var detailsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                // Children are added top to bottom, so the type shows above the name and the room
                // below both.
                detailsLayout.Children.Add(eventTypeLabel);
                detailsLayout.Children.Add(nameLabel);
                detailsLayout.Children.Add(roomLabel);

                // Favourite star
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
                // The star glyph itself never changes; favourite state shows only through the
                // colour that BoolToFavoriteColorConverter produces from IsFavourite.
                favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindStaticResource("BoolToFavoriteColorConverter")));

                var favoriteTap = new TapGestureRecognizer();
                // The row's item does not hold the command, so the binding source is the list view
                // and the path goes through its BindingContext.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: AgendaListViewDay1));
                // The "." path passes the whole agenda item as the parameter, which tells the
                // command which event was tapped.
                favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                favoriteLabel.GestureRecognizers.Add(favoriteTap);

                var favoriteLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical
                };
                favoriteLayout.Children.Add(favoriteLabel);

                var headerLayout = new StackLayout
                {
                    Padding = new Thickness(5, 5, 5, 5),
                    Orientation = StackOrientation.Horizontal
                };
                // The order of adds sets left-to-right order. detailsLayout uses FillAndExpand to
                // take the spare width, which pushes the star column to the right edge.
                headerLayout.Children.Add(timeLayout);
                headerLayout.Children.Add(colorBar);
                headerLayout.Children.Add(iconLabel);
                headerLayout.Children.Add(detailsLayout);
                headerLayout.Children.Add(favoriteLayout);

                // Description, speakers and moderators
                var speakersBox = new StackLayout
                {
                    StyleClass = new List<string> { "SpeakersBox" },
                    Orientation = StackOrientation.Vertical
                };
                // SpeakersVisible hides the whole box, including the description added next, so a
                // row whose flag is false shows only its header.
                speakersBox.SetBinding(VisualElement.IsVisibleProperty, "SpeakersVisible");

                var descriptionLabel = new Label
                {
                    StyleClass = new List<string> { "agendaDescription" },
                    HorizontalOptions = LayoutOptions.StartAndExpand,
                    TextType = TextType.Html
                };
                // Because TextType is Html, Description is rendered as HTML markup rather than
                // shown as raw text.
                descriptionLabel.SetBinding(Label.TextProperty, "Description");
                speakersBox.Children.Add(descriptionLabel);

                // Speakers appear in a two-column grid, and MeasureFirstItem sizes every cell from
                // the first one, so speaker cells are expected to be uniform.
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
                    ItemTemplate = CreateSpeakerTemplate()
                };
                // The height comes from the item's SpeakersHeight and not from the contents, so
                // that value decides how much of the grid is visible.
                speakersView.SetBinding(ItemsView.ItemsSourceProperty, "SpeakersList");
                speakersView.SetBinding(VisualElement.HeightRequestProperty, "SpeakersHeight");
                speakersBox.Children.Add(speakersView);

                // This mirrors the speaker grid but reads ModeratorsList and ModeratorHeight. It
                // calls CreateSpeakerTemplate again, so both grids get separate template
                // instances.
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
                    ItemTemplate = CreateSpeakerTemplate()
                };
                moderatorsView.SetBinding(ItemsView.ItemsSourceProperty, "ModeratorsList");
                moderatorsView.SetBinding(VisualElement.HeightRequestProperty, "ModeratorHeight");
                // Moderators are added after speakers, so they always appear below them inside the
                // same hidden-or-shown box.
                speakersBox.Children.Add(moderatorsView);

                var itemLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.Start
                };
                // The header goes above the speaker box, so the two parts stack vertically within
                // each row.
                itemLayout.Children.Add(headerLayout);
                itemLayout.Children.Add(speakersBox);

                // The factory returns a ViewCell wrapping the stack, so the template yields a cell
                // rather than a bare view.
                return new ViewCell { View = itemLayout };
            });
        }
    }
}
