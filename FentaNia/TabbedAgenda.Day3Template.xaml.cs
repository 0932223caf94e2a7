/*
 * Builds in code the list cell for one agenda entry: a header row with start and end times, a
 * colour bar, an optional icon, type, name and room labels and a tappable marker, then a speakers
 * section with an HTML description and a two-column speakers grid. Every shown value is bound
 * against the row's binding context. Converters, fonts and visibility flags are looked up as
 * resources, first on the page and then on the application. The speakers grid gets its own item
 * template, whose loader receives this cell's enclosing objects placed in front of the inherited
 * parent values.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FentaNia
{
	public partial class TabbedAgenda
	{
		private sealed partial class Day3ItemTemplateLoader
		{
			/// <summary>
			/// Enclosing objects, innermost first, handed on to nested template loaders with the
			/// new levels put in front.
			/// </summary>
			internal object[] parentValues;
			/// <summary>
			/// Page that owns the list; used for resource lookup and for finding the named list
			/// view.
			/// </summary>
			internal TabbedAgenda root;

			/// <summary>
			/// Builds a new control tree on each call, so no controls are shared between rows.
			/// </summary>
			internal object LoadDataTemplate()
			{
				// A key found on the page wins; otherwise the application dictionary's indexer is
				// used. The casts at each call site need the resource to exist and have the
				// expected type.
				object FindResource(string key)
				{
					if (root is VisualElement page && page.Resources != null && page.Resources.TryGetValue(key, out var value))
						return value;
					return Application.Current.Resources[key];
				}

				var cell = new ViewCell();
				// Gives each cell a name scope of its own, separate from the page's.
				NameScope.SetNameScope(cell, new NameScope());

				var row = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					VerticalOptions = LayoutOptions.Start
				};
				var header = new StackLayout
				{
					Padding = new Thickness(5d, 5d, 5d, 5d),
					Orientation = StackOrientation.Horizontal
				};

				// The minimum width keeps the time column from shrinking below 50 units.
				var timeBox = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					Margin = new Thickness(2d, 3d, 2d, 3d),
					MinimumWidthRequest = 50d
				};
				var startLabel = new Label
				{
					StyleClass = new List<string> { "agendaTime" }
				};
				startLabel.SetBinding(Label.TextProperty, "StartHour");
				startLabel.FontAttributes = FontAttributes.Bold;
				timeBox.Children.Add(startLabel);
				var endLabel = new Label
				{
					StyleClass = new List<string> { "agendaTime" }
				};
				endLabel.SetBinding(Label.TextProperty, "EndHour");
				endLabel.FontAttributes = FontAttributes.Bold;
				timeBox.Children.Add(endLabel);
				header.Children.Add(timeBox);

				var colorBar = new BoxView
				{
					WidthRequest = 3d,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				// The event's colour string goes through the same converter as the icon's text
				// colour at the icon binding, so the bar and the icon match.
				colorBar.SetBinding(BoxView.ColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
				header.Children.Add(colorBar);

				// Visibility is read once when the cell is built, not bound, so a later change to
				// the resource does not affect cells that already exist.
				var iconLabel = new Label
				{
					IsVisible = (bool)FindResource("ShowIconsInAgenda"),
					MinimumWidthRequest = 40d
				};
				iconLabel.SetBinding(Label.TextProperty, "EventTypeIcon");
				iconLabel.StyleClass = new List<string> { "agendaIcon" };
				iconLabel.HorizontalOptions = LayoutOptions.Center;
				iconLabel.VerticalOptions = LayoutOptions.Start;
				iconLabel.SetBinding(Label.TextColorProperty, new Binding("EventColor", converter: (IValueConverter)FindResource("StringToColorConverter")));
				iconLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
				header.Children.Add(iconLabel);

				var detailsBox = new StackLayout
				{
					Orientation = StackOrientation.Vertical,
					HorizontalOptions = LayoutOptions.FillAndExpand
				};
				// Shown or hidden by a resource flag, read once at build time like the icon's.
				var eventTypeLabel = new Label
				{
					IsVisible = (bool)FindResource("ShowEventTypeInAgenda"),
					VerticalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				eventTypeLabel.SetBinding(Label.TextProperty, "EventType");
				eventTypeLabel.StyleClass = new List<string> { "agendaEventType" };
				detailsBox.Children.Add(eventTypeLabel);
				var nameLabel = new Label
				{
					VerticalOptions = LayoutOptions.StartAndExpand,
					VerticalTextAlignment = TextAlignment.Center
				};
				nameLabel.SetBinding(Label.TextProperty, "Name");
				nameLabel.StyleClass = new List<string> { "agendaItemName" };
				detailsBox.Children.Add(nameLabel);
				var roomLabel = new Label();
				roomLabel.SetBinding(Label.TextProperty, "RoomName");
				roomLabel.StyleClass = new List<string> { "agendaRoom" };
				detailsBox.Children.Add(roomLabel);
				header.Children.Add(detailsBox);

				var favouriteBox = new StackLayout
				{
					Orientation = StackOrientation.Vertical
				};
				// The glyph text is fixed; only its colour follows IsFavourite through the
				// converter.
				var favouriteLabel = new Label
				{
					MinimumWidthRequest = 50d,
					VerticalOptions = LayoutOptions.Center,
					FontSize = 16d,
					Padding = new Thickness(0d, 5d, 0d, 5d),
					Text = "\uf005"
				};
				favouriteLabel.FontFamily = (string)FindResource("FontAwesomeSolid");
				favouriteLabel.HorizontalOptions = LayoutOptions.End;
				favouriteLabel.SetBinding(Label.TextColorProperty, new Binding("IsFavourite", converter: (IValueConverter)FindResource("BoolToFavoriteColorConverter")));
				var favouriteTap = new TapGestureRecognizer();
				// The source is the named list view, so the path resolves against the list's
				// binding context rather than the row item. The "." parameter passes the row's own
				// item to the command.
				favouriteTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.AddToFavoriteCommand", source: root.FindByName<Element>("AgendaListViewDay3")));
				favouriteTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
				favouriteLabel.GestureRecognizers.Add(favouriteTap);
				favouriteBox.Children.Add(favouriteLabel);
				header.Children.Add(favouriteBox);
				row.Children.Add(header);

				var speakersBox = new StackLayout
				{
					StyleClass = new List<string> { "SpeakersBox" },
					Orientation = StackOrientation.Vertical
				};
				// Hides the description and the speakers grid together when SpeakersVisible is
				// false.
				speakersBox.SetBinding(VisualElement.IsVisibleProperty, "SpeakersVisible");
				var descriptionLabel = new Label
				{
					StyleClass = new List<string> { "agendaDescription" }
				};
				descriptionLabel.SetBinding(Label.TextProperty, "Description");
				descriptionLabel.HorizontalOptions = LayoutOptions.StartAndExpand;
				descriptionLabel.TextType = TextType.Html;
				speakersBox.Children.Add(descriptionLabel);

				var speakersView = new CollectionView();
				speakersView.SetBinding(ItemsView.ItemsSourceProperty, "SpeakersList");
				// Items are sized from the first one, and the grid's height comes from the bound
				// SpeakersHeight.
				speakersView.ItemSizingStrategy = ItemSizingStrategy.MeasureFirstItem;
				speakersView.VerticalOptions = LayoutOptions.Start;
				speakersView.HorizontalOptions = LayoutOptions.Start;
				speakersView.SetBinding(VisualElement.HeightRequestProperty, "SpeakersHeight");
				// Span 2 lays items out in two columns. For example, five speakers fill three
				// rows, and the last row has one item.
				speakersView.ItemsLayout = new GridItemsLayout(ItemsLayoutOrientation.Vertical)
				{
					VerticalItemSpacing = 5d,
					HorizontalItemSpacing = 5d,
					Span = 2,
					SnapPointsAlignment = SnapPointsAlignment.Start,
					SnapPointsType = SnapPointsType.Mandatory
				};
				var speakersHeader = new Label
				{
					StyleClass = new List<string> { "SpeakersHeader" },
					Text = FentaNia.Resx.AppLang.PRELEGENCI,
					HorizontalOptions = LayoutOptions.Center
				};
				speakersView.Header = speakersHeader;

				var speakerTemplate = new DataTemplate();
				// With three parent values the array has length 8: slots 0–4 hold the new levels,
				// from the template out to the cell, and slots 5–7 hold the copied originals.
				var templateParents = new object[parentValues.Length + 5];
				Array.Copy(parentValues, 0, templateParents, 5, parentValues.Length);
				templateParents[0] = speakerTemplate;
				templateParents[1] = speakersView;
				templateParents[2] = speakersBox;
				templateParents[3] = row;
				templateParents[4] = cell;
				// The loader carries the extended chain and the page. Setting LoadTemplate makes
				// the speakers template build each item through it.
				var speakerTemplateLoader = new SpeakerTemplateLoader
				{
					parentValues = templateParents,
					root = root
				};
				((IDataTemplate)speakerTemplate).LoadTemplate = speakerTemplateLoader.LoadDataTemplate;
				speakersView.ItemTemplate = speakerTemplate;
				speakersBox.Children.Add(speakersView);
				row.Children.Add(speakersBox);

				// Assigned once the whole tree is complete.
				cell.View = row;
				return cell;
			}
		}
	}
}
