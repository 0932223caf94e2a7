// Stand-in for Xamarin.Essentials Browser, Launcher and Email: print what the phone would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri) => Launcher.OpenAsync(uri);
        public static Task OpenAsync(Uri uri) => Launcher.OpenAsync(uri);
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"[phone] open {uri}");
            return Task.CompletedTask;
        }

        public static Task OpenAsync(Uri uri) => OpenAsync(uri.ToString());
    }

    public static class Email
    {
        public static Task ComposeAsync(string subject, string body, params string[] to)
        {
            Console.WriteLine($"[phone] e-mail to {string.Join(", ", to ?? new string[0])}: {subject} {body}".TrimEnd());
            return Task.CompletedTask;
        }
    }
}
