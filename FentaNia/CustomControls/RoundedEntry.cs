/*
 * Subclasses the Xamarin.Forms Entry text input, adding no behavior beyond the base control.
 */
using Xamarin.Forms;

namespace FentaNia.CustomControls
{
    public class RoundedEntry : Entry
    {
        public RoundedEntry()
        {

        }
    }
}
