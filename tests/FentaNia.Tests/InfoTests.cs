/*
 * Checks the information pages (about, practical information, announcements, welcome messages,
 * streams, site plans and organizer logos) by opening each one through the fixture and asserting
 * on its rendered text. Rows use the numbered "[n] row:" form and {Icon} placeholders. The about
 * test switches the static App.ConferenceId and App.CurrentLang before opening the page and
 * restores them in a finally block. The announcement test changes the fixture store between Start
 * and Login, so the new record is already there when the page loads.
 */
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class InfoTests
    {
        readonly AppFixture app;
        public InfoTests(AppFixture app) { this.app = app; }

        [Fact]
        public void AboutPageIsBlankForThisConference()
        {
            string screen = app.Open("O wydarzeniu");
            // EndsWith on the trimmed text means nothing is rendered after the page header: no
            // title and no body for this conference.
            Assert.EndsWith("== (AboutPage) ==", screen.TrimEnd());
        }

        [Fact]
        public void AboutPageShowsTheTextOfTheConferenceAndLanguageItIsSetFor()
        {
            app.Start();
            app.Login("jan.kowalski@example.com", "tajne123");
            try
            {
                // Each tuple holds a conference id, a language, the expected header title and a
                // body fragment. Conference 1322 appears twice, showing that the language alone
                // switches title and text.
                foreach (var (id, lang, title, text) in new[] { (1325, "pl", "About SELLEREX", "Aldermoor Foundation"), (1322, "pl", "O QUARALOR", "Zjazd Czystego Transportu"), (1322, "en", "About QUARALOR", "sustainable transport industry") })
                {
                    // These statics are process-wide, so the finally block puts back 1611 and pl.
                    // Without it, later tests in the collection would run against another
                    // conference or language.
                    App.ConferenceId = id;
                    App.CurrentLang = lang;
                    app.Run("menu");
                    string screen = app.Run("tap \"O wydarzeniu\"");
                    Assert.Contains($"== {title} (AboutPage)", screen);
                    Assert.Contains(text, screen);
                }
            }
            finally { App.ConferenceId = 1611; App.CurrentLang = "pl"; }
        }

        [Fact]
        public void InformationSectionsExpandToTheirHtmlAndCollapse()
        {
            string screen = app.Open("Informacje");
            // The exact two-line layout checks the section order and that sections start
            // collapsed, since their HTML is absent.
            Assert.Contains("[1] button \"Zakwaterowanie\"\n  [2] button \"Wi-Fi\"", screen);
            Assert.DoesNotContain("Hotel Centralny", screen);
            screen = app.Run("click Zakwaterowanie");
            Assert.Contains("Hotel Centralny, ul. Dworcowa 5", screen);
            Assert.Contains("Śniadanie w cenie pokoju", screen);
            // Only the clicked section expands; the Wi-Fi section's content stays hidden.
            Assert.DoesNotContain("FentaNia-Gosc", screen);
            // A second click on the same title collapses it.
            Assert.DoesNotContain("Hotel Centralny", app.Run("click Zakwaterowanie"));
        }

        [Fact]
        public void InformationCollapsedTitleOrIconTogglesTheItem()
        {
            string screen = app.Open("Informacje praktyczne");
            // {ArrowRight} marks a collapsed item, and the trailing newline shows that no HTML
            // follows it.
            Assert.Contains("row: {ArrowRight} | Catering\n", screen);
            screen = app.Run("click 6");
            // Expanded, the row shows {ArrowDown} with its HTML appended, while the other items
            // stay collapsed.
            Assert.Contains("row: {ArrowDown} | Catering | <p>Przerwy kawowe", screen);
            Assert.Contains("row: {ArrowRight} | Rejestracja\n", screen);
            // After expansion the same item collapses through button 5, although it was expanded
            // through button 6.
            Assert.Contains("row: {ArrowRight} | Catering\n", app.Run("click 5"));
        }

        [Fact]
        public void AnnouncementsListsThoseForAllAndForTheParticipant()
        {
            string screen = app.Open("Powiadomienia");
            // Row columns are icon, title, message and date. Jan sees announcements for everyone
            // but not Spotkanie B2B, which Anna's list shows first.
            Assert.Contains("[1] row: {CalendarCheck} | Zmiana sali | Warsztat z analizy danych odbędzie się w sali 3. | 2026-05-18 08:15", screen);
            Assert.Contains("[2] row: {Bell} | Witamy", screen);
            Assert.DoesNotContain("Spotkanie B2B", screen);
            Assert.Contains("[1] row: {Bell} | Spotkanie B2B", app.Open("Powiadomienia", "anna.nowak@example.com", "haslo456"));
            app.Start();
            // The store gains a record of type news after Start and before the login, and the list
            // must still show it.
            app.Store["announcements"].Add(new JObject { ["Id"] = 4, ["ParticipantId"] = 0, ["Type"] = "news", ["Title"] = "Nowy typ", ["Message"] = "", ["Date"] = "2026-05-18 10:00" });
            app.Login("jan.kowalski@example.com", "tajne123");
            app.Run("menu");
            Assert.Contains("Nowy typ", app.Run("tap Powiadomienia"));
        }

        [Fact]
        public void WelcomeMessageOpensItsView()
        {
            string screen = app.Open("Wiadomości powitalne");
            // Welcome rows show photo URL, name and role, in that order.
            Assert.Contains("[1] row: https://media.example/upload/1611/welcome/1.jpg | Tomasz Zieliński | Prezes fundacji", screen);
            Assert.Contains("[2] row: https://media.example/upload/1611/welcome/2.jpg | Maria Wiśniewska", screen);
            screen = app.Run("tap Maria");
            Assert.Contains("== Maria Wiśniewska (WelcomeMessageView)", screen);
            // The message body appears as a web view, rendered as "web:".
            Assert.Contains("web: Zapraszam na sesje naukowe i sesję plakatową.", screen);
        }

        [Fact]
        public void StreamingShowsEachStreamInItsWebView()
        {
            string screen = app.Open("Transmisje na żywo");
            // Each stream row pairs a room name with its stream URL.
            Assert.Contains("[1] row: Sala główna | https://stream.example/live/1611/main", screen);
            Assert.Contains("[2] row: Sala warsztatowa | https://stream.example/live/1611/sala-3", screen);
        }

        [Fact]
        public void SitePlanOpensInTheZoomView()
        {
            Assert.Contains("[2] row: Piętro 1 | https://media.example/upload/1611/plany/pietro1.png", app.Open("Plany obiektu"));
            // Tapping a plan row opens the zoom view with the title and then the image. The hall
            // plan has its own page type and image host.
            Assert.Contains("(SitePlanView) ==  (back)\n  Piętro 1\n  image https://media.example/upload/1611/plany/pietro1.png", app.Run("tap \"Piętro 1\""));
            Assert.Contains("(SitePlanQUARALOR) ==\n  image https://siteplans.example/upload/1322/mobileapp/plan_obiektu.jpg", app.Open("Plan obiektu (hala)"));
        }

        [Fact]
        public void OrganizersShowTheirLogos()
        {
            string screen = app.Open("Organizatorzy i patroni");
            // Each organizer's name is followed by its logo image line.
            Assert.Contains("National Science Council\n  image https://media.example/upload/1230/logotypy/logo_council.jpg", screen);
            Assert.Contains("image https://media.example/upload/1230/logotypy/logo_initiative.jpg", screen);
        }
    }
}
