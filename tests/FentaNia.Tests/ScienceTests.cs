/*
 * Covers the scientific programme, the personal calendar, the abstracts list and the accompanying
 * events. Favourites and sign-ups are toggled by tapping the star label that Star picks from the
 * screen text, confirming with "alert ok", and then checking the store with Has. Each toggle is a
 * two-step exchange: a confirmation alert appears, and only the "alert ok" that follows changes
 * the store.
 */
using System.Linq;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class ScienceTests
    {
        readonly AppFixture app;
        public ScienceTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Casting through int? turns a missing field into null, so records without the key simply
        /// do not match instead of throwing; pid defaults to participant 101.
        /// </summary>
        bool Has(string family, string key, int id, int pid = 101) =>
            app.Store[family].Any(f => (int?)f[key] == id && (int?)f["PersonId"] == pid);

        // The star label that follows the row holding `row` on the screen.
        string Star(string screen, string row) =>
            screen.Split('\n').SkipWhile(l => !l.Contains(row)).Skip(1).First().Trim().Split(']')[0].TrimStart('[');

        [Fact]
        public void ProgrammeStarsAnEventAndOpensItWithItsAbstracts()
        {
            string screen = app.Open("Program naukowy");
            Assert.Contains("Sesja plenarna: Woda w mieście przyszłości | Aula A", screen);
            Assert.Contains("Czy dodać punkt agendy do ulubionych?", app.Run("tap " + Star(screen, "Jakość wód")));
            app.Run("alert ok");
            Assert.True(Has("favorites", "AgendaId", 102));
            // Tapping the same star again asks to remove the favourite, and confirming deletes the
            // record.
            Assert.Contains("Czy usunąć", app.Run("tap " + Star(screen, "Jakość wód")));
            app.Run("alert ok");
            Assert.False(Has("favorites", "AgendaId", 102));
            app.Run("tap \"11th November\"");
            screen = app.Run("tap \"Oczyszczanie ścieków\"");
            Assert.Contains("(EventPointView)", screen);
            // The event view lists type, title, date, start, dash, end, room and chairs in this
            // order, one per line.
            Assert.Contains("Sesja referatowa\n  Oczyszczanie ścieków\n  2026-11-11\n  09:00\n  -\n  10:30\n  Sala 101\n  Chairs: Tomasz Wiśniewski", screen);
            Assert.Contains("O-03 | Usuwanie farmaceutyków ozonowaniem", screen);
            screen = app.Run("tap O-03");
            Assert.Contains("(AbstractView)", screen);
            Assert.Contains("Politechnika Przykładowa\n  {f292}\n  ozonowanie, farmaceutyki\n  Ozonowanie usuwa ponad 90% badanych leków.", screen);
        }

        [Fact]
        public void MyCalendarShowsOnlyTheFavouriteEventsUnderTheirDay()
        {
            string screen = app.Open("Program naukowy");
            app.Run("tap \"11th November\"");
            // The star is read from a fresh "show", because choosing the day tab changed the
            // screen.
            app.Run("tap " + Star(app.Run("show"), "Sesja posterowa"));
            app.Run("alert ok");
            app.Run("menu");
            screen = app.Run("tap \"Mój kalendarz naukowy\"");
            Assert.Contains("(MyCalendarScientific)", screen);
            // Before a day is chosen, the calendar lists no events; the starred session belongs to
            // the later day.
            Assert.DoesNotContain("row:", screen);
            screen = app.Run("tap \"11th November\"");
            Assert.Single(screen.Split('\n'), l => l.Contains("row:"));
            Assert.Contains("13:00 | 14:00 | Sesja posterowa", screen);
        }

        [Fact]
        public void AbstractsSearchByTitleStarAndOpen()
        {
            Assert.Contains("O-01 | Mikroplastik", app.Open("Abstrakty"));
            // The title search ignores case, so "OGROD" matches "Ogrody" and leaves a single row.
            string screen = app.Run("search 1 OGROD");
            Assert.Single(screen.Split('\n'), l => l.Contains("row:"));
            Assert.Contains("O-04 | Ogrody deszczowe jako mała retencja | Anna Nowak", screen);
            screen = app.Run("type 1 ");
            // Clearing the search text brings back all five abstracts.
            Assert.Equal(5, screen.Split('\n').Count(l => l.Contains("row:")));
            Assert.Contains("Czy dodać abstrakt do ulubionych?", app.Run("tap " + Star(screen, "Mikroplastik")));
            app.Run("alert ok");
            Assert.True(Has("favorites", "AbstractId", 1));
            screen = app.Run("tap Mikroplastik");
            Assert.Contains("(AbstractView)", screen);
            Assert.Contains("O-01", screen);
            Assert.Contains("Jan Kowalski, Anna Nowak\n  {f19c}\n  Politechnika Przykładowa; Uniwersytet Przykładowy", screen);
        }

        [Fact]
        public void SessionAbstractStarFavouritesTheAbstractAsTheAbstractsPageDoes()
        {
            app.Open("Program naukowy");
            app.Run("tap \"11th November\"");
            app.Run("tap \"Oczyszczanie ścieków\"");
            // The star in the session view writes the same favourites record, AbstractId 3, that
            // the abstracts page uses.
            Assert.Contains("Czy dodać abstrakt do ulubionych?", app.Run("tap 2"));
            app.Run("alert ok");
            Assert.True(Has("favorites", "AbstractId", 3));
            Assert.Contains("Czy usunąć abstrakt z ulubionych?", app.Run("tap 2"));
            app.Run("alert ok");
            Assert.False(Has("favorites", "AbstractId", 3));
            app.Run("tap 2");
            app.Run("alert ok");
            app.Run("menu");
            // After the abstract is favourited again in the session view, the abstracts page
            // offers removal, so both pages read the same stored state.
            Assert.Contains("Czy usunąć abstrakt z ulubionych?", app.Run("tap " + Star(app.Run("tap Abstrakty"), "O-03")));
        }

        [Fact]
        public void AccompanyingEventsSignUpCheckLimitAndClashThenSignOff()
        {
            string screen = app.Open("Wydarzenia towarzyszące");
            // Events are grouped under category headers.
            Assert.Contains("-- Workshops --", screen);
            Assert.Contains("Czy zapisać się na imprezę?", app.Run("tap " + Star(screen, "Water in the city")));
            app.Run("alert ok");
            Assert.True(Has("accompanyingSignUps", "EventId", 1));
            // While the first sign-up stands, a second roundtable on the same day is refused by
            // the per-day limit.
            Assert.Contains("you can register for 1 roundtable per day", app.Run("tap " + Star(screen, "Young researchers")));
            app.Run("alert ok");
            // An event that overlaps in time with an existing sign-up is refused.
            Assert.Contains("can not register for 2 working formats that are taking place at the same time", app.Run("tap " + Star(screen, "Field sampling")));
            app.Run("alert ok");
            Assert.Contains("Czy wypisać się z imprezy?", app.Run("tap " + Star(screen, "Water in the city")));
            app.Run("alert ok");
            Assert.False(Has("accompanyingSignUps", "EventId", 1));
        }

        [Fact]
        public void TheLimitCountsOnlyTheEventsGroupAndAFullEventHasNoTick()
        {
            // The store is rewritten after Start and before Login, so the events page loads the
            // changed categories; every event of the first two days becomes "Roundtables".
            app.Start();
            foreach (var e in app.Store["accompanyingEvents"].Take(2).SelectMany(day => day))
                e["Category"] = "Roundtables";
            app.Login("jan.kowalski@example.com", "tajne123");
            app.Run("menu");
            string screen = app.Run("tap \"Wydarzenia towarzyszące\"");
            // The full event's row ends at its room, with no tick after it.
            Assert.EndsWith("Sala 202", screen.Split('\n').First(l => l.Contains("Industry and science")));
            app.Run("tap " + Star(screen, "Water in the city"));
            app.Run("alert ok");
            // After the category rewrite, a second sign-up on the same day is still offered and
            // stored.
            Assert.Contains("Czy zapisać się na imprezę?", app.Run("tap " + Star(screen, "Open data")));
            app.Run("alert ok");
            Assert.True(Has("accompanyingSignUps", "EventId", 3));
            Assert.Contains("Czy zapisać się na imprezę?", app.Run("tap " + Star(screen, "Hydraulic modelling")));
        }
    }
}
