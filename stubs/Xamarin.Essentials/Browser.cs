// Stand-in for Xamarin.Essentials Browser and Launcher: prints the address the phone would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"[phone] open {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine($"[phone] open {uri}");
            return Task.CompletedTask;
        }
    }
}
