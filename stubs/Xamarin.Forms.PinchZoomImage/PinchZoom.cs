// Stand-in for the Xamarin.Forms.PinchZoomImage package: a container whose content a pinch scales (never below 1).
using System;

namespace Xamarin.Forms.PinchZoomImage
{
    public class PinchZoom : ContentView
    {
        public PinchZoom()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += (s, e) =>
            {
                if (Content != null && e.Status == GestureStatus.Running)
                    Content.Scale = Math.Max(1, Content.Scale * e.Scale);
            };
            GestureRecognizers.Add(pinch);
        }
    }
}
