/*
 * Drives the entry-control screens through the shared AppFixture by sending text commands such as
 * click, scan, back and alert, then asserting on the screen text each command returns. Zones opens
 * the zone chooser with the reception login, and Zone goes from there into one zone page. Stored
 * searches the fixture's zoneEntries store, so each test checks both what the screen showed and
 * what was written on the server side. Each test reopens its page through these helpers, because
 * the app is shared and a previous test may have left any page open.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FentaNia.Tests
{
    /// <summary>
    /// xUnit does not run tests of one collection in parallel, which matters here because every
    /// class in "app" drives the same app and store.
    /// </summary>
    [Collection("app")]
    public class EntryTests
    {
        readonly AppFixture app;
        public EntryTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Every zone test starts here, so it begins at the chooser whatever page the previous test
        /// left open.
        /// </summary>
        string Zones() => app.Open("Kontrola wejść", "recepcja@example.com", "recepcja1");

        /// <summary>
        /// The chooser's screen text is discarded. The zone name is quoted so that a multi-word
        /// name is a single click target.
        /// </summary>
        string Zone(string name) { Zones(); return app.Run($"click \"{name}\""); }

        /// <summary>
        /// Matches only on all three of zone, participant and Exit. Because exit defaults to false,
        /// Stored(4, 101) accepts an entrance record only, and an exit record for the same pair
        /// would not satisfy it.
        /// </summary>
        bool Stored(int zone, int pid, bool exit = false) => app.Store["zoneEntries"].Children<JObject>()
            .Any(e => (int)e["ZoneId"] == zone && (int)e["ParticipantId"] == pid && (bool)e["Exit"] == exit);

        [Fact]
        public void ZoneChooserListsTheZonesAndEachOpensItsPage()
        {
            Zones();
            // Each pair is a zone button and the page type expected in parentheses in the header.
            // back returns to the chooser so the next button can be clicked without reopening the
            // menu.
            foreach (var (zone, page) in new[] { ("Strefa prelegentów", "EntryCheck"), ("Wejście główne", "EntryRegistrationNN"),
                ("Wyjście główne", "EntryRegistration"), ("Sala plenarna", "EntryControl"), ("Strefa wystawców", "EntryControlBarcode") })
            {
                Assert.Contains($"({page})", app.Run($"click \"{zone}\""));
                app.Run("back");
            }
        }

        [Fact]
        public void EntryCheckGrantsOrDeniesByRoleAndFeeAndRegistersAConditionalEntrance()
        {
            Zone("Strefa prelegentów");
            // A known code is granted here, while a second participant and an unknown code are
            // both refused.
            string screen = app.Run("scan 1611000101");
            Assert.Contains("Jan Kowalski", screen);
            Assert.Contains("Dostęp do strefy", screen);
            Assert.Contains("Odmowa dostępu", app.Run("scan 1611000102"));
            Assert.Contains("Odmowa dostępu", app.Run("scan 999"));
            app.Run("back");
            // In Bankiet the same code is refused, yet the page still offers explicit
            // registration, and the stored record is expected in zone 3.
            app.Run("click Bankiet");
            Assert.Contains("Odmowa dostępu", app.Run("scan 1611000102"));
            Assert.Contains("Zarejestrowano wejście", app.Run("click \"Rejestruj wejście\""));
            Assert.True(Stored(3, 102));
        }

        [Fact]
        public void RegistrationByScanShowsNameAndCountAndAlertsOnAnInvalidCode()
        {
            Zone("Wejście główne");
            string screen = app.Run("scan 1611000101");
            // The trailing newline requires the name to end its line, so a longer line that merely
            // contains it does not pass.
            Assert.Contains("Jan Kowalski\n", screen);
            Assert.Contains("Zarejestrowano wejście", screen);
            Assert.Contains("Nieprawidłowy kod kreskowy", app.Run("scan 999"));
            app.Run("alert ok");
            app.Run("back");
            app.Run("click \"Wyjście główne\"");
            Assert.Contains("Exit registered", app.Run("scan 1611000102"));
            // The entrance page writes a record with Exit false in zone 4, and the exit page
            // writes one with Exit true in zone 5.
            Assert.True(Stored(4, 101) && Stored(5, 102, true));
        }

        [Fact]
        public void SearchFindsParticipantsByNameAndRegistersTheConfirmedOne()
        {
            Zone("Wejście główne");
            app.Run("click 1");
            // The partial text Now must keep Nowak and drop Kowalski, so the search filters by
            // name fragment.
            string screen = app.Run("search 1 Now");
            Assert.Contains("Anna Nowak", screen);
            Assert.DoesNotContain("Jan Kowalski", screen);
            // Tapping row 3 only asks for confirmation, and the registration and its zone 4 record
            // follow alert ok.
            Assert.Contains("Czy na pewno", app.Run("tap 3"));
            Assert.Contains("Uczestnik zarejestrowany", app.Run("alert ok"));
            Assert.True(Stored(4, 102));
        }

        [Fact]
        public void CameraControlRegistersGrantedAndCancelsDenied()
        {
            Zone("Strefa wystawców");
            app.Run("click 1");
            // The check-mark image marks a granted scan, and registering clears it and stores the
            // entrance in zone 7.
            Assert.Contains("checked_symbol.png", app.Run("scan 1611000101"));
            Assert.DoesNotContain("checked_symbol.png", app.Run("click \"Rejestruj wejście\""));
            Assert.True(Stored(7, 101));
            app.Run("click 1");
            Assert.Contains("Piotr Nowy NIE ma prawa dostępu", app.Run("scan 1611000103"));
            // Cancelling a denied participant removes their name from the screen.
            Assert.DoesNotContain("Piotr", app.Run("click Anuluj"));
            app.Run("click 1");
            app.Run("scan 1611000101");
            app.Run("click 1");
            // After an unregistered grant is followed by a denied scan, the page must no longer
            // offer registration for the earlier participant.
            Assert.DoesNotContain("Rejestruj wejście", app.Run("scan 1611000103"));
        }

        [Fact]
        public void WithoutTheServerTheZonePagesShowTheConnectionErrorAndKeepRunning()
        {
            // Zone, what opens the scanner, what else the page offers, the error it shows.
            foreach (var (zone, before, after, error) in new[] { ("Strefa prelegentów", "show", "show", "Connection error"),
                ("Wejście główne", "show", "click 1", "Błąd połączenia"), ("Wyjście główne", "show", "show", "Connection error"),
                ("Sala plenarna", "show", "click \"Historia strefy\"", "Błąd połączenia"), ("Strefa wystawców", "click 1", "show", "Błąd połączenia") })
            {
                // The chooser is reopened before the server goes down, so it loads normally and
                // only the zone page's own calls fail.
                Zones();
                app.ServerDown();
                // The screens are concatenated because the error may show at any step: opening,
                // starting the scanner, scanning or the page's other action. Pages differ in
                // whether their error text is English or Polish.
                string screen = app.Run($"click \"{zone}\"") + app.Run(before) + app.Run("scan 1611000101") + app.Run(after);
                Assert.Contains(error, screen);
                // The failure is expected as an on-screen message, not as a host error line.
                Assert.DoesNotContain("[host] error", screen);
            }
            Zone("Sala plenarna");
            app.ServerDown();
            Assert.Contains("Błąd połączenia", app.Run("click \"Historia strefy\""));
            // Start and a fresh login; taking the server down after the menu opens makes the zone
            // chooser itself report the error.
            app.Start();
            app.Login("recepcja@example.com", "recepcja1");
            app.Run("menu");
            app.ServerDown();
            Assert.Contains("Błąd połączenia", app.Run("tap \"Kontrola wejść\""));
        }

        [Fact]
        public void EntryControlConfirmsOrCancelsAndZoneHistoryListsTheEntries()
        {
            Zone("Sala plenarna");
            app.Run("scan 1611000102");
            app.Run("click \"Rejestruj wejście\"");
            // The first participant is registered and the second, denied one is cancelled, so the
            // history lists only the registered entry.
            Assert.Contains("NIE ma prawa dostępu", app.Run("scan 1611000103"));
            app.Run("click Anuluj");
            string screen = app.Run("click \"Historia strefy\"");
            Assert.Contains("row: Anna Nowak", screen);
            Assert.DoesNotContain("Piotr", screen);
        }

        [Fact]
        public void ScannerTestShowsTheLastScanAndClearsIt()
        {
            app.Open("Test skanera");
            Assert.Contains("ABC-123", app.Run("scan ABC-123"));
            Assert.DoesNotContain("ABC-123", app.Run("click Clear"));
        }

        [Fact]
        public void ZonesWithoutMultipleEntryLetAParticipantInOnceAndCountsGrow()
        {
            // Warsztaty refuses a second entry with the same code, and its count stays at 1. The
            // count appears as a label line followed by an indented value line.
            Zone("Warsztaty");
            Assert.Contains("Dostęp do strefy", app.Run("scan 1611000101"));
            string screen = app.Run("scan 1611000101");
            Assert.Contains("Odmowa dostępu", screen);
            Assert.Contains("Liczba wejść\n  1\n", screen);
            app.Run("back");
            app.Run("click \"Wejście główne\"");
            app.Run("scan 1611000101");
            // In the main entrance two different participants raise the count to 2.
            Assert.Contains("Liczba wejść\n  2\n", app.Run("scan 1611000102"));
        }

        [Fact]
        public void ZonesAreListedOnlyForTheirStaffAndBeaconTestOpens()
        {
            // Opened without passing credentials, the chooser shows no buttons at all, so zones
            // are listed only for their staff.
            Assert.DoesNotContain("button", app.Open("Kontrola wejść"));
            Assert.Contains("Test beaconów", app.Run("menu"));
            Assert.Contains("Universal Beacon Sample", app.Run("tap \"Test beaconów\""));
        }
    }
}
