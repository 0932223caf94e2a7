namespace FentaNia {
    public partial class Networking : global::Xamarin.Forms.TabbedPage {
        private global::Xamarin.Forms.ListView ParticipantChatListView, ParticipantFavouriteListView, ParticipantListView;

        /// <summary>
        /// Builds three tabs in order: chat, favourites, search. Runs after Networking.xaml's
        /// InitializeComponent, whose ContactDataTemplate the chat rows use.
        /// </summary>
        private void InitializeTabs() {
            var ChatPageIcon = new global::Xamarin.Forms.FontImageSource();
            var ChatPage = new global::Xamarin.Forms.ContentPage();
            var iconSolidFont = new global::Xamarin.Forms.FontImageSource();
            var ParticipantListPage = new global::Xamarin.Forms.ContentPage();
            var iconSolidFont1 = new global::Xamarin.Forms.FontImageSource();
            var ParticipantSearchListPage = new global::Xamarin.Forms.ContentPage();
            ParticipantChatListView = new global::Xamarin.Forms.ListView();
            ParticipantFavouriteListView = new global::Xamarin.Forms.ListView();
            ParticipantListView = new global::Xamarin.Forms.ListView();
            // The tabs and rows read the icon font names as text; the application keeps them per platform.
            Resources.Add("FontAwesomeSolid", (string)(global::Xamarin.Forms.OnPlatform<string>)global::Xamarin.Forms.Application.Current.Resources["FontAwesomeSolid"]);
            Resources.Add("FontAwesomeBrands", (string)(global::Xamarin.Forms.OnPlatform<string>)global::Xamarin.Forms.Application.Current.Resources["FontAwesomeBrands"]);

var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("ParticipantChatListView", ParticipantChatListView);
            if (ParticipantChatListView.StyleId == null)
                ParticipantChatListView.StyleId = "ParticipantChatListView";
            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("ParticipantFavouriteListView", ParticipantFavouriteListView);
            if (ParticipantFavouriteListView.StyleId == null)
                ParticipantFavouriteListView.StyleId = "ParticipantFavouriteListView";
            ((global::Xamarin.Forms.Internals.INameScope)nameScope).RegisterName ("ParticipantListView", ParticipantListView);
            if (ParticipantListView.StyleId == null)
                ParticipantListView.StyleId = "ParticipantListView";

this.BarBackgroundColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
this.BarTextColor = (global::Xamarin.Forms.Color)GetStaticResource ("SelectedTabColor");
this.UnselectedTabColor = (global::Xamarin.Forms.Color)GetStaticResource ("UnSelectedTabColor");
this.SetValue (global::Xamarin.Forms.Page.TitleProperty, "Networking");
(ChatPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.TitleProperty, "Chat");
(ChatPage as global::Xamarin.Forms.NavigableElement).StyleClass = new global::System.Collections.Generic.List<string> {
    "ChatList"
};
ChatPageIcon.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
(ChatPageIcon as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF086");
(ChatPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, ChatPageIcon);
(ChatPage as global::Xamarin.Forms.VisualElement).Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
(ChatPage as global::Xamarin.Forms.VisualElement).Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
(ParticipantChatListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
(ParticipantChatListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantChatListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
ParticipantChatListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("ChatInvitationList"));
ParticipantChatListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedChatParticipant"));
(ParticipantChatListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.IsGroupingEnabledProperty, true);
ParticipantChatListView.GroupDisplayBinding = new global::Xamarin.Forms.Binding ("InvitationGroup");
var chatHeaderTemplate = new global::Xamarin.Forms.DataTemplate(LoadDataTemplate);
(ParticipantChatListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.GroupHeaderTemplateProperty, chatHeaderTemplate);
var chatItemTemplate = (global::Xamarin.Forms.DataTemplate)Resources["ContactDataTemplate"];
(ParticipantChatListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, chatItemTemplate);
(ChatPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantChatListView);
(this as global::Xamarin.Forms.MultiPage<global::Xamarin.Forms.Page>).Children.Add (ChatPage);
(ParticipantListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.TitleProperty, global::FentaNia.Resx.AppLang.ULUBIONE);
(ParticipantListPage as global::Xamarin.Forms.NavigableElement).StyleClass = new global::System.Collections.Generic.List<string> {
    "ParticipantList"
};
iconSolidFont.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
(iconSolidFont as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF005");
(ParticipantListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, iconSolidFont);
(ParticipantListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
(ParticipantListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
(ParticipantListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("BoolToFavoriteColorConverter", new global::FentaNia.Utils.BoolToFavoriteColorConverter ());
(ParticipantFavouriteListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
(ParticipantFavouriteListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantFavouriteListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
ParticipantFavouriteListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("FavouriteList"));
ParticipantFavouriteListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedParticipant"));
var favouriteItemTemplate = new global::Xamarin.Forms.DataTemplate(new ParticipantTemplateLoader { parentValues = new object[] { ParticipantListPage, this } }.LoadDataTemplate);
(ParticipantFavouriteListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, favouriteItemTemplate);
(ParticipantListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantFavouriteListView);
(this as global::Xamarin.Forms.MultiPage<global::Xamarin.Forms.Page>).Children.Add (ParticipantListPage);
(ParticipantSearchListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.TitleProperty, global::FentaNia.Resx.AppLang.WYSZUKAJ);
(ParticipantSearchListPage as global::Xamarin.Forms.NavigableElement).StyleClass = new global::System.Collections.Generic.List<string> {
    "ParticipantList"
};
iconSolidFont1.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
(iconSolidFont1 as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF234");
(ParticipantSearchListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, iconSolidFont1);
(ParticipantSearchListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
(ParticipantSearchListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
(ParticipantSearchListPage as global::Xamarin.Forms.VisualElement).Resources.Add ("BoolToFavoriteColorConverter", new global::FentaNia.Utils.BoolToFavoriteColorConverter ());
(ParticipantListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
(ParticipantListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
ParticipantListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("ParticipantList"));
ParticipantListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedParticipant"));
var searchItemTemplate = new global::Xamarin.Forms.DataTemplate(new ParticipantTemplateLoader { parentValues = new object[] { ParticipantListPage, this } }.LoadDataTemplate);
(ParticipantListView as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, searchItemTemplate);
(ParticipantSearchListPage as global::Xamarin.Forms.BindableObject).SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantListView);
(this as global::Xamarin.Forms.MultiPage<global::Xamarin.Forms.Page>).Children.Add (ParticipantSearchListPage);
        }

        /// <summary>
        /// Looks in this page's own resources first, then falls back to the application's; an
        /// unknown key throws.
        /// </summary>
        private object GetStaticResource(string key) {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return global::Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
