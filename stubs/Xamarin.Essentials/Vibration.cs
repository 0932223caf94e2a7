// Stand-in for Xamarin.Essentials Vibration: prints what the phone would do.
using System;

namespace Xamarin.Essentials
{
    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration)
        {
            Console.WriteLine($"[phone] vibrate {(int)duration.TotalMilliseconds} ms");
        }
    }
}
