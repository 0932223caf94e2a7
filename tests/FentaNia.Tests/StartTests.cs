/*
 * Checks the login page's fields, the login validation messages, and the menu's logout path back
 * to the login page.
 */
using Xunit;

namespace FentaNia.Tests
{
    [Collection("app")]
    public class StartTests
    {
        readonly AppFixture app;
        public StartTests(AppFixture app) { this.app = app; }

        [Fact]
        public void StartShowsTheLoginPage()
        {
            string screen = app.Start();
            Assert.Contains("(LoginPage)", screen);
            Assert.Contains("entry \"Login\"", screen);
            Assert.Contains("entry \"Hasło\" (password)", screen);
            Assert.Contains("checkbox \"Zapamiętaj mnie\": off", screen);
            Assert.Contains("checkbox \"Zapomniałem hasła\": off", screen);
        }

        [Fact]
        public void LoginChecksEmptyAndWrongPasswordsThenOpensTheDashboard()
        {
            app.Start();
            // Empty fields are rejected before any credentials are checked.
            Assert.Contains("Nazwa użytkownika lub hasło jest puste", app.Run("click Zaloguj"));
            app.Run("alert ok");
            Assert.Contains("Nieprawidłowa nazwa użytkownika lub hasło", app.Login("jan.kowalski@example.com", "zle"));
            app.Run("alert ok");
            // Restarting after the failed attempt gives the next login a fresh login page.
            app.Restart();
            string screen = app.Login("jan.kowalski@example.com", "tajne123");
            Assert.Contains("(Dashboard)", screen);
            Assert.Contains("Kowalski", screen);
            Assert.Contains("Politechnika Przykładowa", screen);
            // The logout entry is the last item of the menu.
            Assert.EndsWith("Wyloguj", app.Run("menu").TrimEnd());
        }

        [Fact]
        public void MenuOpensItsPageAndLogoutReturnsToLogin()
        {
            Assert.Contains("(AboutPageHTML)", app.Open("O konferencji"));
            app.Run("menu");
            string screen = app.Run("tap Wyloguj");
            Assert.Contains("(LoginPage)", screen);
            // Logging out also clears the static App.userinfo.
            Assert.Null(App.userinfo);
        }
    }
}
