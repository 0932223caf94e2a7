/*
 * Exercises the registration form, the link in its terms text and conference selection through the
 * shared fixture. The registration test walks the validation messages in the order the form raises
 * them: missing name, unticked obligatory term, wrong e-mail domain, then success. It then checks
 * the stored account and registration records, rejects the same address in another letter case,
 * and signs in with the new account. The conference test changes the static App.ConferenceId and
 * restores it in a finally block, because other tests in the collection rely on its default.
 */
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class RegistrationTests
    {
        readonly AppFixture app;
        public RegistrationTests(AppFixture app) { this.app = app; }

        // Name, surname, e-mail, password, a radio, a checkbox answer, a select; the obligatory term is number 23.
        string Fill(string email)
        {
            app.Run("type 2 Ola");
            app.Run("type 4 Lis");
            app.Run($"type 6 {email}");
            app.Run("type 8 haslo1");
            app.Run("click Zdalnie");
            app.Run("click \"Dzień 2\"");
            // Returns the screen after the last pick, though the callers here ignore it.
            return app.Run("pick \"Wybierz opcję\" Wegetariańska");
        }

        [Fact]
        public void RegistrationChecksTheFormStoresTheAccountAndItSignsIn()
        {
            app.Open("Rejestracja");
            string form = app.Run("click Rejestracja");
            // Every field type has to be built from the definitions: a masked password, a radio
            // and checkboxes starting off, a picker, an editor, the obligatory term marked with
            // "*", and the closing text.
            foreach (var view in new[] { "(RegisterPage)", "entry \"\" (password)", "radio \"Stacjonarnie\": off", "checkbox \"Dzień 1\": off",
                "picker \"Wybierz opcję\"", "editor \"Wpisz odpowiedź\"", "checkbox \"*Akceptuję regulamin konferencji\": off", "Szczegóły w polityce prywatności." })
                Assert.Contains(view, form);
            // On an empty form the name field is the first rule to fail.
            Assert.Contains("Pole Imię jest obowiązkowe", app.Run("click \"tap: Zarejestruj się\""));
            app.Run("alert ok");
            Fill("ola@example.com");
            // Once every field is filled, the unticked obligatory term is the only thing left to
            // fail.
            Assert.Contains("Proszę zaznaczyć obowiązkowy warunek", app.Run("click \"tap: Zarejestruj się\""));
            app.Run("alert ok");
            app.Run("click 23");
            // The domain rule is only reached after the term is ticked.
            Assert.Contains("Adres e-mail musi być w domenie @nordvale.example", app.Run("click \"tap: Zarejestruj się\""));
            app.Run("alert ok");
            app.Run("type 6 ola@nordvale.example");
            Assert.Contains("zostałeś zarejestrowany", app.Run("click \"tap: Zarejestruj się\""));
            Assert.Contains("(LoginRegisterPage)", app.Run("alert ok"));
            Assert.Equal("Lis", (string)app.Store["accounts"].Single(a => (string)a["Login"] == "ola@nordvale.example")["LastName"]);
            // The picked "Wegetariańska" is stored under question 707 as "4", an option id rather
            // than its label; Single requires exactly one registration record.
            Assert.Equal("4", (string)app.Store["registrations"].Single()["Answers"]["707"]);
            app.Run("click Rejestracja");
            Fill("OLA@nordvale.example");
            app.Run("click 23");
            // The upper-case local part still passes the domain rule but hits the duplicate check,
            // so existing addresses are matched without regard to case.
            Assert.Contains("Adres e-mail już został zarejestrowany", app.Run("click \"tap: Zarejestruj się\""));
            app.Run("alert ok");
            app.Run("back");
            Assert.Contains("(LoginPage)", app.Run("click Zaloguj"));
            // The new account signs in straight away, and the dashboard shows its first name.
            Assert.Contains("Ola", app.Login("ola@nordvale.example", "haslo1"));
        }

        [Fact]
        public void FailedLoadsAndLoginsAreReportedAndTheUserStays()
        {
            app.Open("Rejestracja");
            app.ServerDown();
            string screen = app.Run("click Rejestracja");
            Assert.Contains("Błąd połączenia", screen);
            // Only the localized alert reaches the screen; the host's raw error line must not
            // appear.
            Assert.DoesNotContain("[host] error", screen);
            app.Open("Wybór konferencji");
            app.ServerDown();
            Assert.Contains("Błąd połączenia", app.Run("tap \"Konferencja FentaNia 2026\""));
            // A failed load when entering a conference leaves the user on the selection page.
            Assert.Contains("(ConferenceSelection)", app.Run("alert ok"));
        }

        [Fact]
        public void TermLinkOpensTheBrowser()
        {
            app.Open("Rejestracja");
            app.Run("click Rejestracja");
            // Walks the visual tree: the flyout's detail navigation page, the second child of the
            // content stack (a TableView), its second section, and the one Label among its
            // ViewCells; Spans[1] is the tappable part. Each cast throws if the layout changes.
            var page = ((NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail).CurrentPage;
            var span = ((TableView)((StackLayout)((ContentPage)page).Content).Children[1]).Root[1]
                .OfType<ViewCell>().Select(c => c.View).OfType<Label>().Single().FormattedText.Spans[1];
            ((TapGestureRecognizer)span.GestureRecognizers[0]).Command.Execute(null);
            // Running the span's tap command directly stands in for a tap, and the fixture's phone
            // log must then show the opened address.
            Assert.Contains("[phone] open https://conference-api.example/rodo", app.Run("show"));
        }

        [Fact]
        public void ConferenceSelectionListsTheParticipantsConferencesAndEntersTheChosenOne()
        {
            // The second participant is not registered for the workshops, so that conference is
            // not listed for them.
            Assert.DoesNotContain("Warsztaty", app.Open("Wybór konferencji", "anna.nowak@example.com", "haslo456"));
            string list = app.Open("Wybór konferencji");
            Assert.Contains("row: https://admin.conference-api.example/upload/1612/2.png | Warsztaty FentaNia 2026 | 2026-10-05 | 2026-10-06", list);
            // Entering a conference writes the static App.ConferenceId; the finally block puts
            // back 1611 even when an assertion fails, so later tests in the collection still see
            // the default conference.
            try
            {
                Assert.Contains("(Dashboard)", app.Run("tap Warsztaty"));
                Assert.Equal(1612, App.ConferenceId);
                app.Run("menu");
                string agenda = app.Run("tap Agenda");
                Assert.Contains("-- 2026-10-06 --", agenda);
                // The agenda shows only the days of the chosen conference.
                Assert.DoesNotContain("2026-05-18", agenda);
                app.Run("menu");
                app.Run("tap \"Wybór konferencji\"");
                app.Run("tap \"Konferencja FentaNia 2026\"");
                app.Run("menu");
                Assert.Contains("-- 2026-05-18 --", app.Run("tap Agenda"));
                App.ConferenceId = 0;
                app.Start();
                // With ConferenceId reset to 0 and the app restarted, login leads to conference
                // selection instead of the dashboard.
                Assert.Contains("(ConferenceSelection)", app.Login("jan.kowalski@example.com", "tajne123"));
                Assert.Contains("Kowalski", app.Run("tap \"Konferencja FentaNia 2026\""));
            }
            finally { App.ConferenceId = 1611; }
        }
    }
}
