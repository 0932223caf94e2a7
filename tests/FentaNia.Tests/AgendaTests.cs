/*
 * Agenda scenarios: each test opens a menu page through AppFixture.Open, which gives a fresh
 * server, a login and a menu tap, or through Start and Login with extra store data. The test then
 * drives the page with text commands and checks the screen and the server Store, where the app
 * writes favourites, ratings and questions. Rows render as "row: a | b | c" lines with numbered
 * tappable labels beneath them, so Under finds a row containing the item and lazily skips label
 * lines to return the number of the first one with the wanted text. It returns "" when none
 * follows, which leaves the click without a target.
 */
using System.Linq;
using System.Text.RegularExpressions;
using ConferenceApi.Endpoints;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class AgendaTests
    {
        readonly AppFixture app;
        public AgendaTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// True when the server store holds a favourite for participant pid with that AgendaId, as
        /// Favorite.Is decides.
        /// </summary>
        bool Favourite(string pid, int agendaId) => Favorite.Is(app.Store, pid, "AgendaId", agendaId);

        // The number of the star (or other tappable label) shown under the row that names `item`.
        static string Under(string screen, string item, string label = "{Star}") =>
            Regex.Match(screen, $@"row: [^\n]*{Regex.Escape(item)}[^\n]*\n(?:\s+\[\d+\] label [^\n]*\n)*?\s+\[(\d+)\] label ""{Regex.Escape(label)}""").Groups[1].Value;

        [Fact]
        public void AgendaShowsDaysAndOpensTheItemWithSpeakersAndModerators()
        {
            string screen = app.Open("Agenda");
            // The first day header must be followed by the opening lecture's row with {Book} in
            // its third column. [^-]* keeps the match inside that day, since the next header
            // starts with dashes.
            Assert.Matches(@"-- 2026-05-18 --[^-]*row: 09:30 \| 10:30 \| \{Book\} \| Wykład otwierający \| Sala główna", screen);
            Assert.Contains("-- 2026-05-19 --", screen);
            // The tap names only part of the title, and the detail view shows the full item with
            // its day, times and room.
            screen = app.Run("tap \"Panel: chmura\"");
            Assert.Contains("(AgendaItemView)", screen);
            Assert.Matches(@"Panel\s+Panel: chmura w administracji\s+2026-05-19\s+14:00\s+-\s+15:30\s+Sala A", screen);
            Assert.Matches(@"Prelegenci\s+\[\d+\] item: [^\n]*Joanna Kamińska[^\n]*\n\s+Moderatorzy\s+\[\d+\] item: [^\n]*Barbara Lewandowska", screen);
            Assert.Contains("Dodaj do ulubionych", screen);
        }

        [Fact]
        public void StarAndItemButtonConfirmThenAddAndRemoveTheFavourite()
        {
            string screen = app.Open("Agenda");
            // The star asks for confirmation first. Cancel leaves item 3 unfavoured, and only OK
            // on the second click stores it.
            Assert.Contains("Czy dodać punkt agendy do ulubionych?", app.Run("click " + Under(screen, "Dane otwarte")));
            app.Run("alert cancel");
            Assert.False(Favourite("101", 3));
            app.Run("click " + Under(screen, "Dane otwarte"));
            app.Run("alert ok");
            Assert.True(Favourite("101", 3));
            // With the favourite stored, the item page offers removal. Confirming removal switches
            // the button back to adding.
            Assert.Contains("Usuń z ulubionych", app.Run("tap \"Dane otwarte\""));
            Assert.Contains("Czy usunąć punkt agendy z ulubionych?", app.Run("click \"Usuń z ulubionych\""));
            Assert.Contains("Dodaj do ulubionych", app.Run("alert ok"));
            Assert.False(Favourite("101", 3));
            app.Run("click \"Dodaj do ulubionych\"");
            app.Run("alert ok");
            app.Run("menu");
            // Moje sesje lists the favourite that was added again.
            Assert.Contains("row: 11:00 | 12:00 | Wykład | Dane otwarte w praktyce", app.Run("tap \"Moje sesje\""));
        }

        [Fact]
        public void TabbedAgendasSwitchDaysFavouriteOpenAndRefresh()
        {
            string screen = app.Open("Agenda dniami");
            Assert.Contains("Otwarcie konferencji", screen);
            // Clicking a day's date swaps the visible list, so the first day's items disappear.
            screen = app.Run("click 2026-05-20");
            Assert.Contains("Warsztaty: bezpieczeństwo aplikacji", screen);
            Assert.DoesNotContain("Otwarcie konferencji", screen);
            app.Run("click " + Under(screen, "Sesja plakatowa"));
            app.Run("alert ok");
            Assert.True(Favourite("101", 7));
            Assert.Contains("(AgendaItemView)", app.Run("tap \"Sesja plakatowa\""));
            app.Run("back");
            // Renames the third day's first item in the store only, then starts a pull-to-refresh
            // on the visible ListView on the UI thread. The new name shows only if the refresh
            // reloads from the server.
            app.Store["agendaDays"][2]["AgendaItems"][0]["Name"] = "Sesja plakatowa i posterowa";
            Device.BeginInvokeOnMainThread(() => ((Grid)((ContentPage)((NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail).CurrentPage).Content)
                .Children.OfType<ListView>().First(l => l.IsVisible).BeginRefresh());
            Assert.Contains("Sesja plakatowa i posterowa", app.Run("wait 50"));

            app.Run("menu");
            // The Program page is checked the same way: switch day, star Lunch (item 5), then open
            // it.
            screen = app.Run("tap Program");
            Assert.Contains("Wykład otwierający", screen);
            screen = app.Run("click \"OCTOBER 4TH 2023\"");
            Assert.Contains("Panel: chmura w administracji", screen);
            app.Run("click " + Under(screen, "Lunch"));
            app.Run("alert ok");
            Assert.True(Favourite("101", 5));
            Assert.Contains("Czas na rozmowy", app.Run("tap Lunch"));
        }

        [Fact]
        public void CalendarsShowTheFavouritesByDayWithSpeakersToggle()
        {
            app.Start();
            // Favourites 2 and 8 are put in the store before login, so the calendars are built
            // from them. They fall on different days, which the day switch shows.
            app.Store["favorites"].Add(new JObject { ["PersonId"] = 101, ["AgendaId"] = 2 });
            app.Store["favorites"].Add(new JObject { ["PersonId"] = 101, ["AgendaId"] = 8 });
            app.Login("jan.kowalski@example.com", "tajne123");
            app.Run("menu");
            string screen = app.Run("tap \"Mój kalendarz\"");
            // Calendar rows show company, item type and times for the chosen day only.
            Assert.Contains("row: Uniwersytet Przykładowy | Wykład | 09:30 - 10:30", screen);
            Assert.DoesNotContain("Bezpieczna Sieć", screen);
            Assert.Contains("row: Bezpieczna Sieć S.A. | Warsztaty | 10:00 - 12:00", app.Run("click 2026-05-20"));
            Assert.Contains("Warsztaty: bezpieczeństwo aplikacji", app.Run("tap \"Bezpieczna Sieć\""));

            app.Run("back");
            app.Run("menu");
            screen = app.Run("tap \"Moje sesje\"");
            Assert.Contains("Wykład otwierający", screen);
            Assert.DoesNotContain("Panel: chmura", screen);
            // Every day list on Moje sesje must share the same column span.
            var days = (Grid)((ContentPage)((NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail).CurrentPage).Content;
            Assert.Single(days.Children.OfType<ListView>().Select(Grid.GetColumnSpan).Distinct());
            // The down arrow under the item expands it to show a listed person, and the up arrow
            // under the expanded row hides that person again.
            screen = app.Run("click " + Under(screen, "Wykład otwierający", "{ArrowDown}"));
            Assert.Contains("Barbara Lewandowska", screen);
            Assert.DoesNotContain("Barbara Lewandowska", app.Run("click " + Under(screen, "Wykład otwierający", "{ArrowUp}")));
            Assert.Contains("(AgendaItemView)", app.Run("tap \"Wykład otwierający\""));
        }

        [Fact]
        public void FavouriteListShowsAgendaItemsSpeakersAndExhibitors()
        {
            app.Start();
            // Returns the store's array for the key, creating an empty one when the seed data has
            // none, so that records can be added to it.
            JArray Family(string key) => (JArray)(app.Store.Data[key] ??= new JArray());
            Family("speakers").Add(new JObject { ["Id"] = 900, ["FirstName"] = "Ewa", ["LastName"] = "Ulubiona", ["Company"] = "Firma Testowa" });
            Family("companies").Add(new JObject { ["Id"] = 900, ["Kind"] = "exhibitor", ["Name"] = "Wystawca Ulubiony" });
            // Id 900 becomes both a speaker favourite and an exhibitor favourite, each under its
            // own key on the favourite record.
            foreach (var kind in new[] { "SpeakerId", "ExhibitorId" })
                app.Store["favorites"].Add(new JObject { ["PersonId"] = 101, [kind] = 900 });
            app.Store["favorites"].Add(new JObject { ["PersonId"] = 101, ["AgendaId"] = 6 });
            app.Login("jan.kowalski@example.com", "tajne123");
            app.Run("menu");
            string screen = app.Run("tap Ulubione");
            // The favourites page must show agenda item 6 with its times and room, the speaker
            // with company, and the exhibitor.
            Assert.Matches(@"Agenda\s+14:00\s+15:30\s+\S+\s+Panel: chmura w administracji\s+Sala A", screen);
            Assert.Matches(@"Ewa Ulubiona\s+Firma Testowa", screen);
            Assert.Contains("Wystawca Ulubiony", screen);
        }

        [Fact]
        public void RatingWithACommentIsStoredAndCancelStoresNothing()
        {
            app.Open("Agenda");
            app.Run("tap \"Wykład otwierający\"");
            // The first rating popup is closed with back and the second with Anuluj, and the
            // ratings stay empty after both.
            app.Run("click \"Oceń punkt agendy\"");
            app.Run("back");
            app.Run("click \"Oceń punkt agendy\"");
            app.Run("click Anuluj");
            Assert.Empty(app.Store["ratings"]);
            app.Run("click \"Oceń punkt agendy\"");
            // click 4 picks the value that must be stored as RatingValue 4.
            app.Run("click 4");
            app.Run("type \"Napisz komentarz\" Bardzo ciekawy wykład");
            Assert.Contains("Czy dodać ocenę punktu agendy?", app.Run("click \"Zapisz ocenę\""));
            // After OK the popup is gone, and exactly one rating holds person 101, item 2, value 4
            // and the comment.
            Assert.DoesNotContain("AddRatingPopup", app.Run("alert ok"));
            var rating = Assert.Single(app.Store["ratings"]);
            Assert.Equal((101, 2, 4, "Bardzo ciekawy wykład"), ((int)rating["PersonId"], (int)rating["AgendaId"], (int)rating["RatingValue"], (string)rating["Comment"]));
        }

        [Fact]
        public void QuestionsAreListedAddedAndSupported()
        {
            // The question list shows agenda items such as the open-data lecture, but not Lunch.
            string screen = app.Open("Pytania do prelegentów");
            Assert.Contains("Dane otwarte w praktyce", screen);
            Assert.DoesNotContain("Lunch", screen);
            screen = app.Run("tap \"Wykład otwierający\"");
            // Question rows show text, time and support count.
            Assert.Contains("row: Jak testować systemy rozproszone? | 2026-05-18 09:40 | 2", screen);
            // Tapping another participant's question asks whether to support it, and OK shows its
            // count as 2.
            Assert.Contains("Czy poprzeć to pytanie?", app.Run("tap \"Czy slajdy\""));
            Assert.Contains("Czy slajdy będą dostępne po wykładzie? | 2026-05-18 09:45 | 2", app.Run("alert ok"));
            app.Run("click \"Zadaj pytanie\"");
            app.Run("type \"Wprowadź pytanie\" Czy będzie nagranie?");
            Assert.Contains("Czy dodać pytanie?", app.Run("click \"Dodaj pytanie\""));
            // The new question appears with the current time and zero supports.
            Assert.Matches(@"row: Czy będzie nagranie\? \| [\d-]+ [\d:]+ \| 0", app.Run("alert ok"));

            app.Run("back");
            app.Run("menu");
            app.Run("tap Agenda");
            app.Run("tap \"Dane otwarte\"");
            // The questions button on an agenda item opens the same QuestionList.
            Assert.Contains("(QuestionList)", app.Run("click \"Zadawanie pytań\""));
        }

        [Fact]
        public void AQuestionThatIsNotSavedIsReportedAndStaysInThePopup()
        {
            app.Open("Pytania do prelegentów");
            app.Run("tap \"Wykład otwierający\"");
            app.Run("click \"Zadaj pytanie\"");
            app.Run("type \"Wprowadź pytanie\" Czy będzie nagranie?");
            // The first OK confirms the save, which fails and shows the connection error. The
            // second OK dismisses the error and leaves the popup with the typed text.
            app.ServerDown();
            app.Run("click \"Dodaj pytanie\"");
            Assert.Contains("Błąd połączenia", app.Run("alert ok"));
            Assert.Contains("editor \"Wprowadź pytanie\": Czy będzie nagranie?", app.Run("alert ok"));
        }

        [Fact]
        public void FavouritesAreKeptPerParticipantAndQuestionsSupportedOncePerPerson()
        {
            // Only the second seeded account has the panel among its favourites, so the first
            // account's Moje sesje must not list it.
            app.Open("Moje sesje", "anna.nowak@example.com", "haslo456");
            Assert.Contains("Panel: chmura w administracji", app.Run("click \"OCTOBER 4TH 2023\""));
            app.Open("Moje sesje");
            Assert.DoesNotContain("Panel: chmura", app.Run("click \"OCTOBER 4TH 2023\""));

            app.Run("menu");
            app.Run("tap \"Pytania do prelegentów\"");
            app.Run("tap \"Wykład otwierający\"");
            app.Run("tap \"Jak testować\"");
            // The first support raises the count from 2 to 3. After supporting another question,
            // tapping this one again leaves it at 3, so each person supports a question once.
            Assert.Contains("Jak testować systemy rozproszone? | 2026-05-18 09:40 | 3", app.Run("alert ok"));
            app.Run("tap \"Czy slajdy\"");
            app.Run("alert ok");
            app.Run("tap \"Jak testować\"");
            Assert.Contains("Jak testować systemy rozproszone? | 2026-05-18 09:40 | 3", app.Run("alert ok"));
        }
    }
}
