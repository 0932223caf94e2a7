/*
 * Builds the Networking tabbed page in code. There are three ContentPage tabs, each wrapping one
 * ListView whose rows, selection and icon are bound or set here. InitializeTabs first creates the
 * pages and lists and registers the lists by name. It then styles the tab bar and configures and
 * adds each tab in turn, so the tab order follows the Children.Add calls. Colours and font names
 * resolve first from this page's own resources and then from the application's, through
 * GetStaticResource.
 */
namespace FentaNia {
    public partial class Networking : global::Xamarin.Forms.TabbedPage {
        /// <summary>
        /// The lists are fields so the rest of the partial class can reach them. They stay null
        /// until InitializeTabs runs.
        /// </summary>
        private global::Xamarin.Forms.ListView ParticipantChatListView, ParticipantFavouriteListView, ParticipantListView;

        /// <summary>
        /// Builds three tabs in order: chat, favourites, search. Runs after Networking.xaml's
        /// InitializeComponent, whose ContactDataTemplate the chat rows use.
        /// </summary>
        private void InitializeTabs() {
            var ChatPageIcon = new global::Xamarin.Forms.FontImageSource();
            var ChatPage = new global::Xamarin.Forms.ContentPage();
            var ParticipantListPageIcon = new global::Xamarin.Forms.FontImageSource();
            var ParticipantListPage = new global::Xamarin.Forms.ContentPage();
            var ParticipantSearchListPageIcon = new global::Xamarin.Forms.FontImageSource();
            var ParticipantSearchListPage = new global::Xamarin.Forms.ContentPage();
            ParticipantChatListView = new global::Xamarin.Forms.ListView();
            ParticipantFavouriteListView = new global::Xamarin.Forms.ListView();
            ParticipantListView = new global::Xamarin.Forms.ListView();
            // The tabs and rows read the icon font names as text; the application keeps them per platform.
            Resources.Add("FontAwesomeSolid", (string)(global::Xamarin.Forms.OnPlatform<string>)global::Xamarin.Forms.Application.Current.Resources["FontAwesomeSolid"]);
            // Resources.Add throws on a key that is already present, so InitializeTabs can run
            // only once per page. Both keys must exist in the application resources as
            // OnPlatform<string>. Its conversion yields the running platform's value.
            Resources.Add("FontAwesomeBrands", (string)(global::Xamarin.Forms.OnPlatform<string>)global::Xamarin.Forms.Application.Current.Resources["FontAwesomeBrands"]);

// Reuses the page's existing name scope when one is set, so these names join any registered by the
// XAML part. RegisterName throws on a duplicate name, so these three names must not be registered
// elsewhere in the same scope.
var nameScope = global::Xamarin.Forms.Internals.NameScope.GetNameScope(this) ?? new global::Xamarin.Forms.Internals.NameScope();
global::Xamarin.Forms.Internals.NameScope.SetNameScope(this, nameScope);

            nameScope.RegisterName ("ParticipantChatListView", ParticipantChatListView);
            // The registered name becomes the StyleId only when nothing set one before.
            if (ParticipantChatListView.StyleId == null)
                ParticipantChatListView.StyleId = "ParticipantChatListView";
            nameScope.RegisterName ("ParticipantFavouriteListView", ParticipantFavouriteListView);
            if (ParticipantFavouriteListView.StyleId == null)
                ParticipantFavouriteListView.StyleId = "ParticipantFavouriteListView";
            nameScope.RegisterName ("ParticipantListView", ParticipantListView);
            if (ParticipantListView.StyleId == null)
                ParticipantListView.StyleId = "ParticipantListView";

// This page's resources are checked first, so a PrimaryColor defined on the page overrides the
// application's.
this.BarBackgroundColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
this.BarTextColor = (global::Xamarin.Forms.Color)GetStaticResource ("SelectedTabColor");
this.UnselectedTabColor = (global::Xamarin.Forms.Color)GetStaticResource ("UnSelectedTabColor");
this.SetValue (global::Xamarin.Forms.Page.TitleProperty, "Networking");
ChatPage.SetValue (global::Xamarin.Forms.Page.TitleProperty, "Chat");
ChatPage.StyleClass = new global::System.Collections.Generic.List<string> {
    "ChatList"
};
ChatPageIcon.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
// This is the same character as FontAwesomeIcons.Comments, drawn with the FontAwesomeSolid family
// set just above.
ChatPageIcon.SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF086");
ChatPage.SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, ChatPageIcon);
// Each tab gets its own converter instances under the same keys, so row templates inside that tab
// find them by key through their parent chain.
ChatPage.Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
ChatPage.Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
ParticipantChatListView.SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
ParticipantChatListView.SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantChatListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
// This binding and the others below resolve against the BindingContext the tabs inherit from this
// page. That context must provide ChatInvitationList, SelectedChatParticipant, FavouriteList,
// ParticipantList and SelectedParticipant.
ParticipantChatListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("ChatInvitationList"));
ParticipantChatListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedChatParticipant"));
// With grouping on, ChatInvitationList must be a sequence of sequences. Each group's
// InvitationGroup value names it, and LoadDataTemplate builds its header.
ParticipantChatListView.SetValue (global::Xamarin.Forms.ListView.IsGroupingEnabledProperty, true);
ParticipantChatListView.GroupDisplayBinding = new global::Xamarin.Forms.Binding ("InvitationGroup");
var chatHeaderTemplate = new global::Xamarin.Forms.DataTemplate(LoadDataTemplate);
ParticipantChatListView.SetValue (global::Xamarin.Forms.ListView.GroupHeaderTemplateProperty, chatHeaderTemplate);
// Unlike GetStaticResource, this indexer reads only this page's dictionary and throws if
// ContactDataTemplate is absent. That key must therefore be defined on the page before
// InitializeTabs runs.
var chatItemTemplate = (global::Xamarin.Forms.DataTemplate)Resources["ContactDataTemplate"];
ParticipantChatListView.SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, chatItemTemplate);
ChatPage.SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantChatListView);
this.Children.Add (ChatPage);
// The second tab holds the favourites list, titled with the localised string AppLang.ULUBIONE.
ParticipantListPage.SetValue (global::Xamarin.Forms.Page.TitleProperty, global::FentaNia.Resx.AppLang.ULUBIONE);
ParticipantListPage.StyleClass = new global::System.Collections.Generic.List<string> {
    "ParticipantList"
};
ParticipantListPageIcon.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
// This is the same character as FontAwesomeIcons.Star.
ParticipantListPageIcon.SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF005");
ParticipantListPage.SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, ParticipantListPageIcon);
ParticipantListPage.Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
ParticipantListPage.Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
// Only the two participant tabs get this converter, so their rows can colour the favourite star
// and the chat rows cannot.
ParticipantListPage.Resources.Add ("BoolToFavoriteColorConverter", new global::FentaNia.Utils.BoolToFavoriteColorConverter ());
ParticipantFavouriteListView.SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
ParticipantFavouriteListView.SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantFavouriteListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
ParticipantFavouriteListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("FavouriteList"));
// Both participant lists bind SelectedItem to the same SelectedParticipant. A selection in either
// tab sets the one property both lists read.
ParticipantFavouriteListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedParticipant"));
// Each participant list builds its rows through a ParticipantTemplateLoader of its own.
// parentValues hands the loader the pages it receives.
var favouriteItemTemplate = new global::Xamarin.Forms.DataTemplate(new ParticipantTemplateLoader { parentValues = new object[] { ParticipantListPage, this } }.LoadDataTemplate);
ParticipantFavouriteListView.SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, favouriteItemTemplate);
ParticipantListPage.SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantFavouriteListView);
this.Children.Add (ParticipantListPage);
// The third tab shows the full ParticipantList, titled with the localised string AppLang.WYSZUKAJ.
ParticipantSearchListPage.SetValue (global::Xamarin.Forms.Page.TitleProperty, global::FentaNia.Resx.AppLang.WYSZUKAJ);
ParticipantSearchListPage.StyleClass = new global::System.Collections.Generic.List<string> {
    "ParticipantList"
};
ParticipantSearchListPageIcon.FontFamily = (string)GetStaticResource ("FontAwesomeSolid");
ParticipantSearchListPageIcon.SetValue (global::Xamarin.Forms.FontImageSource.GlyphProperty, "\uF234");
ParticipantSearchListPage.SetValue (global::Xamarin.Forms.Page.IconImageSourceProperty, ParticipantSearchListPageIcon);
ParticipantSearchListPage.Resources.Add ("StringEmpty", new global::FentaNia.Utils.StringEmptyConverter ());
ParticipantSearchListPage.Resources.Add ("ZeroToEnable", new global::FentaNia.Utils.ZeroToEnabledConverter ());
ParticipantSearchListPage.Resources.Add ("BoolToFavoriteColorConverter", new global::FentaNia.Utils.BoolToFavoriteColorConverter ());
ParticipantListView.SetValue (global::Xamarin.Forms.ListView.HasUnevenRowsProperty, true);
ParticipantListView.SetValue (global::Xamarin.Forms.ListView.SeparatorVisibilityProperty, global::Xamarin.Forms.SeparatorVisibility.Default);
ParticipantListView.SeparatorColor = (global::Xamarin.Forms.Color)GetStaticResource ("PrimaryColor");
ParticipantListView.SetBinding (global::Xamarin.Forms.ListView.ItemsSourceProperty, new global::Xamarin.Forms.Binding ("ParticipantList"));
ParticipantListView.SetBinding (global::Xamarin.Forms.ListView.SelectedItemProperty, new global::Xamarin.Forms.Binding ("SelectedParticipant"));
var searchItemTemplate = new global::Xamarin.Forms.DataTemplate(new ParticipantTemplateLoader { parentValues = new object[] { ParticipantListPage, this } }.LoadDataTemplate);
ParticipantListView.SetValue (global::Xamarin.Forms.ItemsView<global::Xamarin.Forms.Cell>.ItemTemplateProperty, searchItemTemplate);
ParticipantSearchListPage.SetValue (global::Xamarin.Forms.ContentPage.ContentProperty, ParticipantListView);
this.Children.Add (ParticipantSearchListPage);
        }

        /// <summary>
        /// Looks in this page's dictionary first and falls back to the application's. A key found
        /// in neither makes the application indexer throw.
        /// </summary>
        private object GetStaticResource(string key) {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return global::Xamarin.Forms.Application.Current.Resources[key];
        }
    }
}
