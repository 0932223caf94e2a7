using Xamarin.Forms.Maps;

namespace FentaNia.CustomViews
{
    /// <summary>
    /// A map pin with a name and the kind of icon it shows.
    /// </summary>
    public class CustomPin : Pin
    {
        public string Name { get; set; }
        public int IconType { get; set; }
    }
}
