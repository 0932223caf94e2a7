using Xamarin.Essentials;

namespace FentaNia.Utils
{
    /// <summary>
    /// Opens the links shown on company, exhibitor, participant and agenda pages: web and social
    /// addresses in the browser, e-mail addresses in the mail app.
    /// </summary>
    public static class URLLauncher
    {
        public static void OpenBrowser(string url)
        {
            Browser.OpenAsync(url);
        }

        public static void OpenEmail(string email)
        {
            Launcher.OpenAsync("mailto:" + email);
        }

        public static void OpenFacebook(string url) => OpenBrowser(url);
        public static void OpenTwitter(string url) => OpenBrowser(url);
        public static void OpenInstagram(string url) => OpenBrowser(url);
        public static void OpenLinkedIn(string url) => OpenBrowser(url);
        public static void OpenYoutube(string url) => OpenBrowser(url);
    }
}
