/*
 * Reads a boolean resource by key, checking the page's own resources first, then the
 * application's.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	public partial class MyCalendar : ContentPage
	{
		private bool GetBoolResource (string key)
		{
			object value;
			if (Resources != null && Resources.TryGetValue (key, out value))
				return (bool)value;
			// Here the indexer throws if the application resources also lack the key.
			return (bool)Application.Current.Resources[key];
		}
	}
}
