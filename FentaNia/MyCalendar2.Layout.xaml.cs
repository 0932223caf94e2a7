/*
 * Builds the agenda page in code: tapping a day header passes its index to ChangeTab, and bound
 * visibility picks which overlapping day list shows.
 */
using System.Collections.Generic;
using FentaNia.Resx;
using FentaNia.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class MyCalendar2 : ContentPage
    {
        private ListView AgendaListViewDay1;
        private ListView AgendaListViewDay2;

        private void InitializeComponent()
        {
            StyleClass = new List<string> { "Agenda" };
            Title = AppLang.MOJ_KALENDARZ;
            Resources.Add("StringToColorConverter", new StringToColorConverter());
            Resources.Add("BoolToFavoriteColorConverter", new BoolToFavoriteColorConverter());
            // The rows read the font name as text; the application keeps it per platform.
            Resources.Add("FontAwesomeSolid", (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeSolid"]);

            var grid = new Grid
            {
                Margin = new Thickness(0),
                ColumnSpacing = 1
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var day1Label = new Label
            {
                Margin = new Thickness(0),
                Text = "OCTOBER 3RD 2023",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(day1Label, 0);
            Grid.SetColumn(day1Label, 0);
            day1Label.SetBinding(VisualElement.BackgroundColorProperty, "Day1BgColor");
            day1Label.SetBinding(Label.TextColorProperty, "Day1TextColor");
            var day1Tap = new TapGestureRecognizer { CommandParameter = "0" };
            day1Tap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeTab");
            day1Label.GestureRecognizers.Add(day1Tap);
            grid.Children.Add(day1Label);

            var day2Label = new Label
            {
                Margin = new Thickness(0),
                Text = "OCTOBER 4TH 2023",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(day2Label, 0);
            Grid.SetColumn(day2Label, 1);
            day2Label.SetBinding(VisualElement.BackgroundColorProperty, "Day2BgColor");
            day2Label.SetBinding(Label.TextColorProperty, "Day2TextColor");
            var day2Tap = new TapGestureRecognizer { CommandParameter = "1" };
            day2Tap.SetBinding(TapGestureRecognizer.CommandProperty, "ChangeTab");
            day2Label.GestureRecognizers.Add(day2Tap);
            grid.Children.Add(day2Label);

            AgendaListViewDay1 = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                StyleId = "AgendaListViewDay1",
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = (Color)Application.Current.Resources["PrimaryColor"],
                StyleClass = new List<string> { "agendaList" },
                ItemTemplate = new DataTemplate(LoadAgendaItemCell)
            };
            Grid.SetColumnSpan(AgendaListViewDay1, 3);
            Grid.SetRow(AgendaListViewDay1, 1);
            AgendaListViewDay1.SetBinding(VisualElement.IsVisibleProperty, "Day1Visible");
            AgendaListViewDay1.SetBinding(ListView.HasUnevenRowsProperty, "HasUnevenRowsFix");
            AgendaListViewDay1.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Day1.AgendaItems");
            AgendaListViewDay1.SetBinding(ListView.SelectedItemProperty, "SelectedAgendaItem");
            grid.Children.Add(AgendaListViewDay1);

            AgendaListViewDay2 = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                StyleId = "AgendaListViewDay2",
                VerticalOptions = LayoutOptions.FillAndExpand,
                SeparatorVisibility = SeparatorVisibility.Default,
                SeparatorColor = (Color)Application.Current.Resources["PrimaryColor"],
                StyleClass = new List<string> { "agendaList" },
                ItemTemplate = CreateAgendaDay2ItemTemplate()
            };
            Grid.SetColumnSpan(AgendaListViewDay2, 3);
            Grid.SetRow(AgendaListViewDay2, 1);
            AgendaListViewDay2.SetBinding(VisualElement.IsVisibleProperty, "Day2Visible");
            AgendaListViewDay2.SetBinding(ListView.HasUnevenRowsProperty, "HasUnevenRowsFix");
            AgendaListViewDay2.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Day2.AgendaItems");
            AgendaListViewDay2.SetBinding(ListView.SelectedItemProperty, "SelectedAgendaItem");
            grid.Children.Add(AgendaListViewDay2);

            Content = grid;
        }
    }
}
