/*
 * Builds in code the cell template for the second day's agenda list. Each cell has one horizontal
 * row and a box below it. The row holds the start and end hours, a colour bar, an optional type
 * icon, the event type, name and room, and favourite and collapse glyphs. The box holds the
 * description and a two-column speakers grid, and it appears only when the item's SpeakersVisible
 * is true. Resources come through GetResource, which checks the page before the application. The
 * tap gestures bind to commands on AgendaListViewDay2's BindingContext and pass the tapped item.
 */
using FentaNia.Resx;
using FentaNia.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Services;

namespace FentaNia
{
	public partial class MyCalendar2 : ContentPage
	{
		/// <summary>
		/// Page resources win over application resources with the same key. Returns null when
		/// neither dictionary has the key, so each caller's cast decides what a missing key does.
		/// </summary>
		private object GetResource(string key)
		{
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}

		/// <summary>
		/// The lambda runs once for every cell the list creates, so each cell gets its own view
		/// tree. GetResource, AgendaListViewDay2, SpeakerTemplate and AppLang are read when a cell
		/// is built, not when the template is created.
		/// </summary>
		private DataTemplate CreateAgendaDay2ItemTemplate()
		{
			return new DataTemplate(() =>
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

				var hoursLayout = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Margin = new Thickness(2, 3, 2, 3),
					MinimumWidthRequest = 50
				};
				hoursLayout.Children.Add(startHourLabel);
				hoursLayout.Children.Add(endHourLabel);

				var colorBar = new BoxView
				{
					WidthRequest = 3,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				// EventColor is a string on the item, so the bar's Color needs the
				// StringToColorConverter resource to turn it into a Color.
				colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)GetResource("StringToColorConverter")));

				var typeIconLabel = new Label
				{
					IsVisible = (bool)GetResource("ShowIconsInAgenda"),
					MinimumWidthRequest = 40,
					StyleClass = new List<string> { "agendaIcon" },
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
					FontFamily = (string)GetResource("FontAwesomeSolid")
				};
				typeIconLabel.SetBinding(Label.TextProperty, "EventTypeIcon");
				typeIconLabel.SetBinding(Label.TextColorProperty, new Binding("TypeColor", converter: (IValueConverter)GetResource("StringToColorConverter")));

				var eventTypeLabel = new Label
				{
					IsVisible = (bool)GetResource("ShowEventTypeInAgenda"),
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
					FontFamily = (string)GetResource("FontAwesomeSolid"),
					HorizontalOptions = LayoutOptions.End
				};
				favoriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)GetResource("BoolToFavoriteColorConverter")));
				var favoriteTap = new TapGestureRecognizer();
				// The cell's BindingContext is the agenda item, so the path starts at the list
				// view to reach the page-level command. The "." parameter passes the item itself
				// to AddToFavoriteCommand.
				favoriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: AgendaListViewDay2));
				favoriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				favoriteLabel.GestureRecognizers.Add(favoriteTap);

				var collapseLabel = new Label
				{
					MinimumWidthRequest = 50,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 16,
					Margin = new Thickness(0, 5, 2, 5),
					FontFamily = (string)GetResource("FontAwesomeSolid"),
					HorizontalOptions = LayoutOptions.End
				};
				// The glyph shown comes from the item's CollapseIcon. A tap runs
				// ShowSpeakersCommand on the list's BindingContext with the item, the same way the
				// favourite tap does.
				collapseLabel.SetBinding(Label.TextProperty, "CollapseIcon");
				var speakersTap = new TapGestureRecognizer();
				speakersTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.ShowSpeakersCommand", source: AgendaListViewDay2));
				speakersTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				collapseLabel.GestureRecognizers.Add(speakersTap);

				var actionsLayout = new StackLayout
				{
					Orientation = StackOrientation.Vertical
				};
				actionsLayout.Children.Add(favoriteLabel);
				actionsLayout.Children.Add(collapseLabel);

				var rowLayout = new StackLayout
				{
					Padding = new Thickness(5, 5, 5, 5),
					Orientation = StackOrientation.Horizontal
				};
				rowLayout.Children.Add(hoursLayout);
				rowLayout.Children.Add(colorBar);
				rowLayout.Children.Add(typeIconLabel);
				rowLayout.Children.Add(detailsLayout);
				rowLayout.Children.Add(actionsLayout);

				var descriptionLabel = new Label
				{
					StyleClass = new List<string> { "agendaDescription" },
					HorizontalOptions = LayoutOptions.StartAndExpand,
					TextType = TextType.Html
				};
				descriptionLabel.SetBinding(Label.TextProperty, "Description");

				// MeasureFirstItem sizes every speaker cell from the first one, and Span = 2 lays
				// the speakers out in two columns. HeightRequest comes from the item's
				// SpeakersHeight, so that value sets the grid's height.
				var speakersList = new CollectionView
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
				speakersList.SetBinding(ItemsView.ItemsSourceProperty, "SpeakersList");
				speakersList.SetBinding(VisualElement.HeightRequestProperty, "SpeakersHeight");

				var speakersBox = new StackLayout
				{
					StyleClass = new List<string> { "SpeakersBox" },
					Orientation = StackOrientation.Vertical
				};
				// Hiding this box hides both the description and the speakers grid. The row above
				// stays visible either way.
				speakersBox.SetBinding(VisualElement.IsVisibleProperty, "SpeakersVisible");
				speakersBox.Children.Add(descriptionLabel);
				speakersBox.Children.Add(speakersList);

				var cellLayout = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.Start
				};
				cellLayout.Children.Add(rowLayout);
				cellLayout.Children.Add(speakersBox);

				// The template must yield a cell, so the vertical layout of the row and the
				// speakers box is wrapped in a ViewCell.
				return new ViewCell { View = cellLayout };
			});
		}
	}
}
