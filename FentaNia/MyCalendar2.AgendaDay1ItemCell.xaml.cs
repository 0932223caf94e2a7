/*
 * Builds in code the list cell for one agenda item on day one. The cell has a header row and a
 * speakers box. The header row holds start and end times, a colour bar, a type icon, the event
 * type, name and room, and favourite and collapse icons. The speakers box holds an HTML
 * description and a two-column grid of speakers. FindResource supplies converters, fonts and
 * display flags, checking the page's dictionary before the application's. Most values bind to the
 * item the cell shows. The two tap commands instead bind through AgendaListViewDay1's
 * BindingContext, so that list view needs its context set for taps to reach a command.
 */
using FentaNia.Resx;
using FentaNia.Services;
using FentaNia.Utils;
using FentaNia.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.ComponentModel;
using FontAwesome;

namespace FentaNia
{
    public partial class MyCalendar2 : ContentPage
    {
        /// <summary>
        /// Page-level entries shadow application-level ones with the same key. If neither
        /// dictionary has the key, the application's indexer throws KeyNotFoundException.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Each call builds a new tree of views, so every row gets its own controls. Nothing here
        /// depends on earlier calls, and the result is always a ViewCell.
        /// </summary>
        private object LoadAgendaItemCell()
        {
            var startHourLabel = new Label
            {
                StyleClass = new List<string> { "agendaTime" },
                FontAttributes = FontAttributes.Bold
            };
            startHourLabel.SetBinding(Label.TextProperty, "StartHour");

            var endHourLabel = new Label
            {
                StyleClass = new List<string> { "agendaTime" },
                FontAttributes = FontAttributes.Bold
            };
            endHourLabel.SetBinding(Label.TextProperty, "EndHour");

            var timeLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(2, 3, 2, 3),
                MinimumWidthRequest = 50
            };
            timeLayout.Children.Add(startHourLabel);
            timeLayout.Children.Add(endHourLabel);

            var colorBar = new BoxView
            {
                WidthRequest = 3,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // EventColor is bound as a string and turned into a Color by the converter resource.
            // The cast throws if that resource is not an IValueConverter.
            colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));

            var typeIconLabel = new Label
            {
                IsVisible = (bool)FindResource("ShowIconsInAgenda"),
                MinimumWidthRequest = 40,
                StyleClass = new List<string> { "agendaIcon" },
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            typeIconLabel.SetBinding(Label.TextProperty, "EventTypeIcon");
            typeIconLabel.SetBinding(Label.TextColorProperty, new Binding("TypeColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
            // The icon text is shown in the FontAwesomeSolid family, so EventTypeIcon must hold a
            // glyph from that font to render as an icon.
            typeIconLabel.FontFamily = (string)FindResource("FontAwesomeSolid");

            var eventTypeLabel = new Label
            {
                IsVisible = (bool)FindResource("ShowEventTypeInAgenda"),
                VerticalOptions = LayoutOptions.StartAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                StyleClass = new List<string> { "agendaEventType" }
            };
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
            detailsLayout.Children.Add(eventTypeLabel);
            detailsLayout.Children.Add(nameLabel);
            detailsLayout.Children.Add(roomLabel);

            var favoriteLabel = new Label
            {
                MinimumWidthRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16,
                Padding = new Thickness(0, 5, 0, 5),
                Text = "\uF005",
                FontFamily = (string)FindResource("FontAwesomeSolid"),
                HorizontalOptions = LayoutOptions.End
            };
            favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindResource("BoolToFavoriteColorConverter")));
            var favoriteTap = new TapGestureRecognizer();
            // The cell's own BindingContext is the agenda item, so the command is found on the
            // list view's BindingContext instead. If that context lacks AddToFavoriteCommand, the
            // binding yields nothing and the tap does nothing.
            favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: AgendaListViewDay1));
            // The "." path passes the bound item itself as the command parameter, so the command
            // knows which event was tapped.
            favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            favoriteLabel.GestureRecognizers.Add(favoriteTap);

            var collapseLabel = new Label
            {
                MinimumWidthRequest = 50,
                VerticalOptions = LayoutOptions.Center,
                FontSize = 16,
                Margin = new Thickness(0, 5, 2, 5),
                FontFamily = (string)FindResource("FontAwesomeSolid"),
                HorizontalOptions = LayoutOptions.End
            };
            collapseLabel.SetBinding(Label.TextProperty, "CollapseIcon");
            var collapseTap = new TapGestureRecognizer();
            // This command is reached the same way as the favourite command. The label's text
            // (CollapseIcon) and the speakers box's visibility (SpeakersVisible) are both item
            // properties, so expanding or collapsing shows up only through changes on the item.
            collapseTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowSpeakersCommand", source: AgendaListViewDay1));
            collapseTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
            collapseLabel.GestureRecognizers.Add(collapseTap);

            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            actionsLayout.Children.Add(favoriteLabel);
            actionsLayout.Children.Add(collapseLabel);

            var headerLayout = new StackLayout
            {
                Padding = new Thickness(5, 5, 5, 5),
                Orientation = StackOrientation.Horizontal
            };
            headerLayout.Children.Add(timeLayout);
            headerLayout.Children.Add(colorBar);
            headerLayout.Children.Add(typeIconLabel);
            headerLayout.Children.Add(detailsLayout);
            headerLayout.Children.Add(actionsLayout);

            var speakersBox = new StackLayout
            {
                StyleClass = new List<string> { "SpeakersBox" },
                Orientation = StackOrientation.Vertical
            };
            // Hiding this box also hides the description, not just the speaker grid.
            speakersBox.SetBinding(VisualElement.IsVisibleProperty, "SpeakersVisible");

            var descriptionLabel = new Label
            {
                StyleClass = new List<string> { "agendaDescription" },
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextType = TextType.Html
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            speakersBox.Children.Add(descriptionLabel);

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
                ItemTemplate = SpeakerTemplate
            };
            speakersView.SetBinding(ItemsView.ItemsSourceProperty, "SpeakersList");
            // The grid's height is taken from the item's SpeakersHeight rather than from its
            // content, so that value must be kept in step with SpeakersList.
            speakersView.SetBinding(VisualElement.HeightRequestProperty, "SpeakersHeight");
            speakersBox.Children.Add(speakersView);

            var rootLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Start
            };
            rootLayout.Children.Add(headerLayout);
            rootLayout.Children.Add(speakersBox);

            // The root layout stacks the header above the speakers box, and the whole layout
            // becomes the cell's single view.
            return new ViewCell { View = rootLayout };
        }
    }
}
