/*
 * Builds the agenda page in code as a grid: three tappable day headers sit in row 0, and three day
 * lists are stacked in row 1. Each header and list binds to MyCalendarViewModel by its day prefix.
 * Tapping a header sends its index string to ChangeTab. The DayNVisible values then pick the list
 * that shows. The constructor must set the binding context, then load the XAML, then build the
 * tabs, then adjust the grids.
 */
using FentaNia.Resx;
using FentaNia.Utils;
using FentaNia.ViewModels;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedAgenda : ContentPage
    {
        /// <summary>
        /// Null until InitializeDayTabs assigns them; the constructor reads the day 1 list right
        /// after that call.
        /// </summary>
        private ListView AgendaListViewDay1;
        private ListView AgendaListViewDay2;
        private ListView AgendaListViewDay3;

        public TabbedAgenda()
        {
            // true: the whole agenda, not only the favourites; RefreshCommand reloads it.
            BindingContext = new MyCalendarViewModel(true) { Navigation = Navigation };
            // Must come before InitializeDayTabs, which reads AgendaDay2Template from the
            // resources this loads.
            InitializeComponent();
            // Replaces Content, so the loop below walks the new grid: the day 1 list's parent is
            // the grid, and the grid's parent is the page.
            InitializeDayTabs();

			// Walks up from the first list to the page and resets margins on every Grid found
			// there and one level below, with column spacing 1.
			foreach (Xamarin.Forms.View view in AgendaListViewDay1.Parent.Parent.LogicalChildren)
			{
				if (view is Grid)
				{
					Grid grid = view as Grid;
					grid.Margin = new Xamarin.Forms.Thickness(0, 0, 0, 0);
					foreach (Xamarin.Forms.View viewInGrid in grid.LogicalChildren)
					{
						if (viewInGrid is Grid)
						{
							(viewInGrid as Grid).Margin = new Xamarin.Forms.Thickness(0, 0, 0, 0);
							(viewInGrid as Grid).ColumnSpacing = 1;
						}
					}
				}
			}
		}

        /// <summary>
        /// Row 0, 50 units high, holds the three day headers. All three lists share row 1, and
        /// their DayNVisible bindings decide which one shows.
        /// The day 2 rows come from TabbedAgenda.xaml.
        /// </summary>
        private void InitializeDayTabs()
        {
            StyleClass = new List<string> { "Agenda" };
            Title = AppLang.AGENDA;
            // ResourceDictionary.Add throws on an existing key, so TabbedAgenda.xaml must not
            // define these keys as well.
            Resources.Add("StringToColorConverter", new StringToColorConverter());
            Resources.Add("BoolToFavoriteColorConverter", new BoolToFavoriteColorConverter());
            // The rows read the font name as text; the application keeps it per platform.
            Resources.Add("FontAwesomeSolid", (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]);

            // Three star columns split the width equally under the headers.
            Grid grid = new Grid
            {
                Margin = new Thickness(0),
                ColumnSpacing = 1
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // The index strings "0" to "2" match the columns. Only day 1 starts with the larger
            // font size, 14.
            grid.Children.Add(CreateDayLabel("Day1", 14, "0", 0));
            grid.Children.Add(CreateDayLabel("Day2", 12, "1", 1));
            grid.Children.Add(CreateDayLabel("Day3", 12, "2", 2));

            // The day 1 rows are built by a method, day 2 uses the XAML template and day 3 uses
            // the loader.
            AgendaListViewDay1 = CreateAgendaList("Day1", CreateDay1AgendaItemTemplate());
            grid.Children.Add(AgendaListViewDay1);
            AgendaListViewDay2 = CreateAgendaList("Day2", (DataTemplate)Resources["AgendaDay2Template"]);
            grid.Children.Add(AgendaListViewDay2);
            // LoadDataTemplate is handed over as the template factory, with the page as root and
            // as the only parent value.
            AgendaListViewDay3 = CreateAgendaList("Day3", new DataTemplate(new Day3ItemTemplateLoader { root = this, parentValues = new object[] { this } }.LoadDataTemplate));
            grid.Children.Add(AgendaListViewDay3);

            Content = grid;
        }

        /// <summary>
        /// The day prefix builds every path; for "Day2" these are "Day2.DateUTC", "Day2BgColor" and
        /// "Day2TextColor".
        /// </summary>
        private Label CreateDayLabel(string day, double fontSize, string tabIndex, int column)
        {
            Label label = new Label
            {
                Margin = new Thickness(2, 0, 2, 0),
                FontSize = fontSize,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(label, 0);
            Grid.SetColumn(label, column);
            label.SetBinding(Label.TextProperty, day + ".DateUTC");
            label.SetBinding(VisualElement.BackgroundColorProperty, day + "BgColor");
            label.SetBinding(Label.TextColorProperty, day + "TextColor");

            // The command path resolves against the label's inherited binding context, which is
            // the page's view model.
            TapGestureRecognizer tap = new TapGestureRecognizer { CommandParameter = tabIndex };
            tap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeTab");
            label.GestureRecognizers.Add(tap);
            return label;
        }

        /// <summary>
        /// For "Day3" the list binds Day3Visible and Day3.AgendaItems. All lists share
        /// SelectedAgendaItem, RefreshCommand and IsRefreshing, so a refresh on any day updates the
        /// same flag.
        /// </summary>
        private ListView CreateAgendaList(string day, DataTemplate itemTemplate)
        {
            ListView listView = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = (Color)Application.Current.Resources["PrimaryColor"],
                StyleClass = new List<string> { "agendaList" },
                ItemTemplate = itemTemplate,
                IsPullToRefreshEnabled = true
            };
            // The rows find their list by name for the page's commands.
            NameScope.GetNameScope(this).RegisterName("AgendaListView" + day, listView);
            // All three columns are spanned, so whichever list is visible fills the width below
            // the headers.
            Grid.SetColumnSpan(listView, 3);
            Grid.SetRow(listView, 1);
            listView.SetBinding(VisualElement.IsVisibleProperty, day + "Visible");
            listView.SetBinding(ListView.HasUnevenRowsProperty, "HasUnevenRowsFix");
            listView.SetBinding(ListView.ItemsSourceProperty, day + ".AgendaItems");
            listView.SetBinding(ListView.SelectedItemProperty, "SelectedAgendaItem");
            listView.SetBinding(ListView.RefreshCommandProperty, "RefreshCommand");
            listView.SetBinding(ListView.IsRefreshingProperty, "IsRefreshing");
            return listView;
        }
    }
}
