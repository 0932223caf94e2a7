/*
 * Builds the agenda page in code as a two-column grid. The top row holds one tappable label per
 * day, and the second row holds two full-width lists stacked in the same cell. Visibility,
 * colours, items and selection all bind by path to the page's binding context, so the view model
 * decides which day is shown and highlighted. InitializeDayTabs reads the Header2 template from
 * the page resources, so those resources must already be loaded when it runs.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using FentaNia.Models;
using FentaNia.Utils;
using FentaNia.ViewModels;

namespace FentaNia
{
	public partial class TabbedAgenda2 : ContentPage
	{
        /// <summary>
        /// Set only in InitializeDayTabs, and kept as fields so both lists stay reachable after the
        /// build.
        /// </summary>
        private ListView AgendaListViewDay1;
        private ListView AgendaListViewDay2;

        /// <summary>
        /// The two day tabs and lists under the XAML's resources; day 2's rows are the XAML's Header2 template.
        /// </summary>
        private void InitializeDayTabs()
        {
            StyleClass = new List<string> { "Agenda" };
            Title = "Program";
            Resources.Add("StringToColorConverter", new StringToColorConverter());
            Resources.Add("BoolToFavoriteColorConverter", new BoolToFavoriteColorConverter());
            // The rows read the font name as text; the application keeps it per platform.
            Resources.Add("FontAwesomeSolid", (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]);

            // A column spacing of 1 leaves a thin gap between the two day labels.
            var grid = new Grid
            {
                Margin = new Thickness(0),
                ColumnSpacing = 1
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // Row 0 has a fixed height of 50 for the labels, and row 1 sizes to the list.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The last argument is the tab index that a tap sends to ChangeTab, so this label
            // sends "0" and the next sends "1".
            grid.Children.Add(CreateDayLabel("OCTOBER 3RD 2023", 0, "Day1BgColor", "Day1TextColor", "0"));
            grid.Children.Add(CreateDayLabel("OCTOBER 4TH 2023", 1, "Day2BgColor", "Day2TextColor", "1"));

            // Day 1 cells come from this loader, which holds this page as both root and parent
            // value.
            AgendaListViewDay1 = CreateAgendaListView("AgendaListViewDay1", "Day1Visible", "Day1.AgendaItems", new Day1ItemTemplateLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate);
            grid.Children.Add(AgendaListViewDay1);

            // Passing CreateContent as the factory gives each day 2 cell its own new copy of the
            // Header2 content.
            AgendaListViewDay2 = CreateAgendaListView("AgendaListViewDay2", "Day2Visible", "Day2.AgendaItems", ((DataTemplate)Resources["Header2"]).CreateContent);
            grid.Children.Add(AgendaListViewDay2);
            // The rows find their list by name for the page's commands.
            NameScope.GetNameScope(this).RegisterName("AgendaListViewDay1", AgendaListViewDay1);
            NameScope.GetNameScope(this).RegisterName("AgendaListViewDay2", AgendaListViewDay2);

            Content = grid;
        }

        /// <summary>
        /// Places a label in row 0 at the given column, with background and text colours bound to
        /// view model paths.
        /// </summary>
        private static Label CreateDayLabel(string text, int column, string backgroundPath, string textColorPath, string tabIndex)
        {
            var label = new Label
            {
                Margin = new Thickness(0),
                Text = text,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            label.SetBinding(VisualElement.BackgroundColorProperty, backgroundPath);
            label.SetBinding(Label.TextColorProperty, textColorPath);

            // Only the command is bound, while the parameter stays fixed per label.
            var tap = new TapGestureRecognizer { CommandParameter = tabIndex };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeTab");
            label.GestureRecognizers.Add(tap);
            return label;
        }

        private static ListView CreateAgendaListView(string styleId, string visiblePath, string itemsPath, Func<object> loadTemplate)
        {
            // RecycleElement reuses cells while scrolling, so the day 1 and day 2 templates
            // must update from their binding context alone.
            var listView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                StyleId = styleId,
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = (Color)Application.Current.Resources["PrimaryColor"],
                StyleClass = new List<string> { "agendaList" },
                ItemTemplate = new DataTemplate(loadTemplate)
            };
            // The list spans both columns in row 1, so both lists occupy the same cell and only
            // their visibility bindings keep one of them on screen.
            Grid.SetColumnSpan(listView, 2);
            Grid.SetRow(listView, 1);
            listView.SetBinding(VisualElement.IsVisibleProperty, visiblePath);
            // Uneven rows come from a binding rather than a fixed value, so the binding context
            // can switch it.
            listView.SetBinding(ListView.HasUnevenRowsProperty, "HasUnevenRowsFix");
            listView.SetBinding(ItemsView<Cell>.ItemsSourceProperty, itemsPath);
            // Both lists bind their selection to the same SelectedAgendaItem path.
            listView.SetBinding(ListView.SelectedItemProperty, "SelectedAgendaItem");
            return listView;
        }
	}
}
