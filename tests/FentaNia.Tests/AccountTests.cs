/*
 * Account and start-up scenarios driven against the running app through the shared AppFixture.
 * Each test begins with Start, which restarts the REST server with seed data and wipes the secure
 * storage folder. It then steers the screen with text commands through Run and Login and asserts
 * on the screen text, on securestorage.json or on the server's Store. The "app" collection runs
 * these tests one at a time against one fixture, so the server, storage and App statics one test
 * leaves behind are reset only by that first Start.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using FentaNia.Host;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class AccountTests
    {
        readonly AppFixture app;
        public AccountTests(AppFixture app) { this.app = app; }

        /// <summary>
        /// Signs in the seeded participant whose server record is "101" and returns the screen
        /// shown after the login click.
        /// </summary>
        string Jan() => app.Login("jan.kowalski@example.com", "tajne123");

        // The Dashboard's frames for these commands are hidden, so the command runs as their tap would.
        string DashboardCommand(string name)
        {
            // Runs on the UI thread because it walks the live page tree: MainPage must be a
            // FlyoutPage whose Detail is a NavigationPage. The named ICommand property is then
            // read by reflection from the current page's binding context.
            Device.BeginInvokeOnMainThread(() =>
            {
                var vm = ((NavigationPage)((FlyoutPage)Application.Current.MainPage).Detail).CurrentPage.BindingContext;
                ((ICommand)vm.GetType().GetProperty(name).GetValue(vm)).Execute(null);
            });
            // BeginInvokeOnMainThread only queues the command, so the wait gives it time to run
            // before the screen is read back.
            return app.Run("wait 50");
        }

        [Fact]
        public void RememberMeFillsTheFieldsOnTheNextStartAndUntickedForgets()
        {
            app.Start();
            // Ticking the box before login makes the app keep the password in secure storage,
            // which is checked in the JSON file itself.
            app.Run("click \"Zapamiętaj mnie\"");
            Jan();
            Assert.Contains("\"password\":\"tajne123\"", File.ReadAllText(Path.Combine(app.Storage, "securestorage.json")));
            // Restart keeps the storage folder (only Start deletes it), so the next start finds
            // the login filled in and the password masked.
            string screen = app.Restart();
            Assert.Contains("entry \"Login\": jan.kowalski@example.com", screen);
            Assert.Contains("entry \"Hasło\" (password): ********", screen);
            // A second click unticks the box, so this login must drop the stored credentials and
            // the following start shows an empty Login field.
            app.Run("click \"Zapamiętaj mnie\"");
            Assert.Contains("(Dashboard)", app.Run("click Zaloguj"));
            Assert.Contains("entry \"Login\": \n", app.Restart());
        }

        [Fact]
        public void ForcedPasswordChangeChecksFieldsAndStoresTheNewPassword()
        {
            app.Start();
            // This account is sent to PasswordChange rather than the Dashboard. The empty and
            // mismatched cases below each need their alert dismissed before the next command.
            Assert.Contains("(PasswordChange)", app.Login("nowy@example.com", "start123"));
            Assert.Contains("Hasło jest puste", app.Run("click \"Zmień hasło\""));
            app.Run("alert ok");
            app.Run("type \"Nowe hasło\" nowe123");
            app.Run("type Potwierdź inne123");
            Assert.Contains("Hasła się różnią", app.Run("click \"Zmień hasło\""));
            app.Run("alert ok");
            app.Run("type Potwierdź nowe123");
            Assert.Contains("Hasło zostało zmienione", app.Run("click \"Zmień hasło\""));
            Assert.Contains("(LoginPage)", app.Run("alert ok"));
            // The change must clear account 103's PasswordChange flag on the server, and the new
            // password must then sign in.
            Assert.False((bool)app.Store.Account("103")["PasswordChange"]);
            Assert.Contains("Nowy", app.Login("nowy@example.com", "nowe123"));
        }

        [Fact]
        public void ResetPasswordMailsANewPasswordThatLogsIn()
        {
            app.Start();
            app.Run("click \"Zapomniałem hasła\"");
            Assert.Contains("Proszę podać adres e-mail", app.Run("click \"Resetuj hasło\""));
            app.Run("alert ok");
            app.Run("type Login nikt@example.com");
            // An address the server does not know makes the reset fail.
            Assert.Contains("Błąd zmiany hasła", app.Run("click \"Resetuj hasło\""));
            app.Run("alert ok");
            app.Run("type Login anna.nowak@example.com");
            string screen = app.Run("click \"Resetuj hasło\"");
            Assert.Contains("Hasło zostało zresetowane", screen);
            // Takes the new password from the mail line the host prints. Because .* is greedy, the
            // group is the eight word characters after the last ": " on that line. If nothing
            // matches, Value is "" and the login below fails.
            string password = Regex.Match(screen, @"\[mail\] To: anna.nowak@example.com .*: (\w{8})").Groups[1].Value;
            app.Run("alert ok");
            Assert.Contains("Instytut Badań Stosowanych", app.Login("anna.nowak@example.com", password));
        }

        [Fact]
        public void OfflineShowsNoInternetAndOnlineBringsTheLoginBack()
        {
            // Starting with no network vibrates for 3000 ms and shows the no-internet screen.
            // Going online returns to login because no one is signed in yet.
            string screen = app.Start(new HostOptions { Offline = true });
            Assert.Contains("[phone] vibrate 3000 ms", screen);
            Assert.Contains("Brak połączenia z internetem", screen);
            Assert.Contains("(LoginPage)", app.Run("online"));
            Jan();
            // From the Dashboard, going offline and back lands on LoginPage. From a menu page such
            // as Agenda, the app returns to that page instead.
            Assert.Contains("(NoInternetConnection)", app.Run("offline"));
            Assert.Contains("(LoginPage)", app.Run("online"));
            Jan();
            app.Run("menu");
            app.Run("tap Agenda");
            app.Run("offline");
            Assert.Contains("(Agenda)", app.Run("online"));
        }

        [Fact]
        public void PushPopUpShowsTitleAndBodyAndTheTokenGoesWithTheLogin()
        {
            app.Start();
            Jan();
            // The login hands the host's push token to the server as the account's DeviceId.
            Assert.StartsWith("host-token-", (string)app.Store.Account("101")["DeviceId"]);
            string screen = app.Run("push action=popUp popUpTitle=\"Zmiana sali\" popUpBody=\"Wykład w sali B\"");
            Assert.Contains("--- popup PushPopUp ---\n  Zmiana sali\n  Wykład w sali B", screen);
            // back closes the popup. A push whose action is not popUp shows no popup even with a
            // title and body.
            app.Run("back");
            Assert.DoesNotContain("popup", app.Run("push action=news popUpTitle=X popUpBody=Y"));
        }

        [Fact]
        public async Task DashboardTilesOpenTheirInfoPages()
        {
            app.Start();
            Jan();
            string web = null;
            // Each tuple holds the tile label, the info page title and the Params number expected
            // in the page's URL.
            foreach (var (tile, title, param) in new[] { ("O Obiekcie", "O obiekcie", 1), ("Transport", "Transport", 2), ("Profil skrócony", "Profil skrócony", 3), ("Skontaktuj", "Skontaktuj się z nami", 7) })
            {
                string screen = app.Run($"tap \"{tile}\"");
                Assert.Contains($"== {title} (AboutPageHTML)", screen);
                // The web line carries the URL the info page loads. Only the short profile
                // (Params=3) is fetched from the test server, to check it names the signed-in
                // participant.
                web = Regex.Match(screen, @"web: (\S+)").Groups[1].Value;
                Assert.EndsWith($"/AboutPage/LoadAboutPageHTML/?ParticipantId=101&Params={param}", web);
                if (param == 3)
                    Assert.Contains("<h1>Jan Kowalski</h1>", await new HttpClient().GetStringAsync(web));
                app.Run("back");
            }
        }

        [Fact]
        public void EditProfileSavesChangesAndAvatarAndShowIdShowsTheBarcode()
        {
            string photo = Path.Combine(Path.GetTempPath(), "fentania-photo.png");
            // Writes the decoded base64 bytes to the file the host uses as the picked photo. The
            // Photo assertion below expects these same bytes, base64-encoded, on account 101.
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGNgaGgAAAGEAQH9ZkpbAAAAAElFTkSuQmCC"));
            app.Start(new HostOptions { Photo = photo });
            Jan();
            Assert.Contains("get_barcode.php?num=1611000101", DashboardCommand("ShowIdCommand"));
            app.Run("back");
            Assert.Contains("(EditProfile)", DashboardCommand("EditProfileCommand"));
            // Types into the field numbered 4 on the edit screen; after saving and a restart the
            // new value appears on the signed-in screen.
            app.Run("type 4 Uniwersytet Nowy");
            Assert.Contains("Zmiany w profilu zostały zapisane", app.Run("click \"Zapisz zmiany\""));
            Assert.Contains("(Dashboard)", app.Run("alert ok"));
            DashboardCommand("EditProfileCommand");
            app.Run("click \"tap: Edytuj zdjęcie\"");
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(photo)), (string)app.Store.Account("101")["Photo"]);
            app.Restart();
            Assert.Contains("Uniwersytet Nowy", Jan());
        }

        [Fact]
        public void AFailedLoginIsReportedAndAnUnreadableMenuStillOffersLogout()
        {
            app.Start();
            // With the server stopped, the login request fails, the app reports a connection error
            // and OK returns to LoginPage.
            app.ServerDown();
            Assert.Contains("Błąd połączenia", Jan());
            Assert.Contains("(LoginPage)", app.Run("alert ok"));
            // Start brings back seed data. A first menu entry with the non-numeric Id "x" must
            // still leave Wyloguj in the menu.
            app.Start();
            app.Store["menu"][0]["Id"] = "x";
            Jan();
            Assert.Contains("Wyloguj", app.Run("menu"));
        }

        [Fact]
        public void ForcedChangeOrWrongPasswordStoresNoCredentials()
        {
            app.Start();
            app.Run("click \"Zapamiętaj mnie\"");
            // Even with the box ticked, neither a wrong password nor a login that forces a
            // password change may store credentials.
            app.Login("jan.kowalski@example.com", "zle");
            app.Run("alert ok");
            Assert.Contains("(PasswordChange)", app.Login("nowy@example.com", "start123"));
            Assert.Contains("entry \"Login\": \n", app.Restart());
        }

        [Fact]
        public void LocalNetworkKeepsThePageAndUnknownShowsNoInternet()
        {
            app.Start();
            Jan();
            // Local and ConstrainedInternet both keep the current page. The stub raises
            // ConnectivityChanged on the caller's thread, so the changes are made on the UI
            // thread; Unknown then counts as offline.
            Device.BeginInvokeOnMainThread(() => { Connectivity.SetNetworkAccess(NetworkAccess.Local); Connectivity.SetNetworkAccess(NetworkAccess.ConstrainedInternet); });
            Assert.Contains("(Dashboard)", app.Run("wait 50"));
            Device.BeginInvokeOnMainThread(() => Connectivity.SetNetworkAccess(NetworkAccess.Unknown));
            Assert.Contains("(NoInternetConnection)", app.Run("wait 50"));
        }

        [Fact]
        public void CancelInEditProfileSendsNothing()
        {
            app.Start();
            Jan();
            DashboardCommand("EditProfileCommand");
            app.Run("type 4 Inna");
            // Anuluj leaves without saving, so the server's Institution keeps its seed value.
            Assert.Contains("(Dashboard)", app.Run("click Anuluj"));
            Assert.Equal("Politechnika Przykładowa", (string)app.Store.Account("101")["Institution"]);
        }
    }
}
