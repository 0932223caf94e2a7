/*
 * Resolves a resource key for the page by checking the page's own resources first, then the
 * application's, and throws KeyNotFoundException when neither holds it.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    public partial class TabbedAgenda : ContentPage
    {
        private object GetStaticResource(string key)
        {
            object value;
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value;
            // A page entry wins over an application entry with the same key; the null checks let
            // the lookup fall through to the exception when no application is running.
            if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            throw new KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}
