/*
 * Builds, in code, the item template for the first day's agenda list on the tabbed agenda page,
 * along with a resource lookup helper it relies on. Each created item shows a header row (start
 * and end times, a category colour bar and icon, the event type, name and room, and a favourite
 * marker) above a box with the description and two speaker grids. The favourite marker's tap runs
 * a command taken from the list's own binding context rather than from the item. All visible text,
 * colours, visibility and heights come from bindings on the item's properties.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	public partial class TabbedAgenda : ContentPage
	{
		/// <summary>
		/// Checks the page's own resources first and falls back to the application's, so a
		/// page-level entry overrides an application-wide one. If neither dictionary has the key,
		/// TryGetValue leaves value at its default and null is returned. The (bool) casts below
		/// therefore need their keys to exist, since unboxing null throws.
		/// </summary>
		object LookupResource (string key)
		{
			if (Resources != null && Resources.TryGetValue (key, out var value))
				return value;
			Application.Current.Resources.TryGetValue (key, out value);
			return value;
		}

		DataTemplate CreateDay1AgendaItemTemplate ()
		{
			// The factory lambda runs each time the list creates a cell, so resources are looked
			// up again and a fresh set of views is built for every item.
			return new DataTemplate (() => {
				var stringToColorConverter = (IValueConverter)LookupResource ("StringToColorConverter");
				var fontAwesomeSolid = (string)LookupResource ("FontAwesomeSolid");

				var startLabel = new Label {
					StyleClass = new List<string> { "agendaTime" },
					FontAttributes = FontAttributes.Bold
				};
				startLabel.SetBinding (Label.TextProperty, "StartHour");

				var endLabel = new Label {
					StyleClass = new List<string> { "agendaTime" },
					FontAttributes = FontAttributes.Bold
				};
				endLabel.SetBinding (Label.TextProperty, "EndHour");

				var timeLayout = new StackLayout {
					Orientation = StackOrientation.Vertical,
					Margin = new Thickness (2, 3, 2, 3),
					MinimumWidthRequest = 50
				};
				timeLayout.Children.Add (startLabel);
				timeLayout.Children.Add (endLabel);

				var categoryBar = new BoxView {
					WidthRequest = 3,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				// The CategoryColor value goes through StringToColorConverter to produce a Color.
				// The icon's text colour below uses the same converter, so the bar and the icon
				// always match.
				categoryBar.SetBinding (BoxView.ColorProperty, new Binding ("CategoryColor", converter: stringToColorConverter));

				// IsVisible is read once when the cell is built, not bound, so changing
				// ShowIconsInAgenda later only affects cells created afterwards. The same holds
				// for ShowEventTypeInAgenda.
				var categoryIcon = new Label {
					IsVisible = (bool)LookupResource ("ShowIconsInAgenda"),
					MinimumWidthRequest = 40,
					StyleClass = new List<string> { "agendaIcon" },
					HorizontalOptions = LayoutOptions.Center,
					VerticalOptions = LayoutOptions.Start,
					FontFamily = fontAwesomeSolid
				};
				categoryIcon.SetBinding (Label.TextProperty, "CategoryIcon");
				categoryIcon.SetBinding (Label.TextColorProperty, new Binding ("CategoryColor", converter: stringToColorConverter));

				var eventTypeLabel = new Label {
					IsVisible = (bool)LookupResource ("ShowEventTypeInAgenda"),
					VerticalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Center,
					StyleClass = new List<string> { "agendaEventType" }
				};
				eventTypeLabel.SetBinding (Label.TextProperty, "CategoryName");

				var nameLabel = new Label {
					VerticalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Center,
					StyleClass = new List<string> { "agendaItemName" }
				};
				nameLabel.SetBinding (Label.TextProperty, "Name");

				var roomLabel = new Label {
					StyleClass = new List<string> { "agendaRoom" }
				};
				roomLabel.SetBinding (Label.TextProperty, "RoomName");

				var detailsLayout = new StackLayout {
					Orientation = StackOrientation.Vertical,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				detailsLayout.Children.Add (eventTypeLabel);
				detailsLayout.Children.Add (nameLabel);
				detailsLayout.Children.Add (roomLabel);

				var favoriteLabel = new Label {
					MinimumWidthRequest = 50,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 16,
					Padding = new Thickness (0, 5, 0, 5),
					Text = "\uF005",
					FontFamily = fontAwesomeSolid,
					HorizontalOptions = LayoutOptions.End
				};
				// The star's colour comes from IsFavourite through BoolToFavoriteColorConverter,
				// so toggling the flag on the item recolours it without rebuilding the cell.
				favoriteLabel.SetBinding (Label.TextColorProperty, new Binding ("IsFavourite", converter: (IValueConverter)LookupResource ("BoolToFavoriteColorConverter")));

				var favoriteTap = new TapGestureRecognizer ();
				// The cell's BindingContext is the agenda item, so the command is fetched from the
				// element named AgendaListViewDay1 through its BindingContext instead. The "."
				// parameter binding then passes the tapped item itself to that command.
				favoriteTap.SetBinding (TapGestureRecognizer.CommandProperty, new Binding ("BindingContext.AddToFavoriteCommand", source: this.FindByName<object> ("AgendaListViewDay1")));
				favoriteTap.SetBinding (TapGestureRecognizer.CommandParameterProperty, ".");
				favoriteLabel.GestureRecognizers.Add (favoriteTap);

				var favoriteLayout = new StackLayout {
					Orientation = StackOrientation.Vertical
				};
				favoriteLayout.Children.Add (favoriteLabel);

				var headerLayout = new StackLayout {
					Padding = new Thickness (5, 5, 5, 5),
					Orientation = StackOrientation.Horizontal
				};
				// Children are added in display order, giving, from left to right: times, colour
				// bar, icon, details, then the favourite marker.
				headerLayout.Children.Add (timeLayout);
				headerLayout.Children.Add (categoryBar);
				headerLayout.Children.Add (categoryIcon);
				headerLayout.Children.Add (detailsLayout);
				headerLayout.Children.Add (favoriteLayout);

				var descriptionLabel = new Label {
					StyleClass = new List<string> { "agendaDescription" },
					HorizontalOptions = LayoutOptions.StartAndExpand,
					TextType = TextType.Html
				};
				descriptionLabel.SetBinding (Label.TextProperty, "Description");

				// Speakers are laid out two per row in a vertical grid. Its height is bound to
				// SpeakersHeight from the item instead of being measured from its content.
				var speakersView = new CollectionView {
					ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start,
					ItemsLayout = new GridItemsLayout (ItemsLayoutOrientation.Vertical) {
						VerticalItemSpacing = 5,
						HorizontalItemSpacing = 5,
						Span = 2,
						SnapPointsAlignment = SnapPointsAlignment.Start,
						SnapPointsType = SnapPointsType.Mandatory
					},
					Header = new Label {
						StyleClass = new List<string> { "SpeakersHeader" },
						Text = Resx.AppLang.PRELEGENCI,
						HorizontalOptions = LayoutOptions.Center
					},
					ItemTemplate = CreateSpeakerTemplate ()
				};
				speakersView.SetBinding (ItemsView.ItemsSourceProperty, "SpeakersList");
				speakersView.SetBinding (VisualElement.HeightRequestProperty, "SpeakersHeight");

				// Mirrors the speakers grid but reads ModeratorsList and ModeratorHeight, with its
				// own header text and its own template instance.
				var moderatorsView = new CollectionView {
					ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem,
					VerticalOptions = LayoutOptions.Start,
					HorizontalOptions = LayoutOptions.Start,
					ItemsLayout = new GridItemsLayout (ItemsLayoutOrientation.Vertical) {
						VerticalItemSpacing = 5,
						HorizontalItemSpacing = 5,
						Span = 2,
						SnapPointsAlignment = SnapPointsAlignment.Start,
						SnapPointsType = SnapPointsType.Mandatory
					},
					Header = new Label {
						StyleClass = new List<string> { "SpeakersHeader" },
						Text = Resx.AppLang.MODERATORZY,
						HorizontalOptions = LayoutOptions.Center
					},
					ItemTemplate = CreateSpeakerTemplate ()
				};
				moderatorsView.SetBinding (ItemsView.ItemsSourceProperty, "ModeratorsList");
				moderatorsView.SetBinding (VisualElement.HeightRequestProperty, "ModeratorHeight");

				var speakersBox = new StackLayout {
					StyleClass = new List<string> { "SpeakersBox" },
					Orientation = StackOrientation.Vertical
				};
				// SpeakersVisible hides the description together with both grids as one unit.
				speakersBox.SetBinding (VisualElement.IsVisibleProperty, "SpeakersVisible");
				speakersBox.Children.Add (descriptionLabel);
				speakersBox.Children.Add (speakersView);
				speakersBox.Children.Add (moderatorsView);

				var rootLayout = new StackLayout {
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.Start
				};
				rootLayout.Children.Add (headerLayout);
				rootLayout.Children.Add (speakersBox);

				// The layout is wrapped in a ViewCell, which becomes the root of each generated
				// item.
				return new ViewCell { View = rootLayout };
			});
		}
	}
}
