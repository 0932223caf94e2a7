/*
 * Lists the entries of one zone in ZoneHistoryList, fetching them as JSON when the page is
 * constructed. A connection error shows an alert, and a non-success status leaves the list blank.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ZoneHistory : ContentPage
	{
		HttpClient client;
		List<ZoneEntry> zoneEntries;
		int zoneId;

		public ZoneHistory (int zoneId)
		{
			this.zoneId = zoneId;

			InitializeComponent ();

			// Starts empty so the field is not null before the fetch ends, although ItemsSource is
			// set only on success.
			zoneEntries = new List<ZoneEntry>();
			client = new HttpClient();
			client.MaxResponseContentBufferSize = 256000;

			LoadZoneEntriesAsync();
		}

		private async Task LoadZoneEntriesAsync()
		{
			// No separator is added, so App.RestUrl must end with one; zone 7 gives RestUrl +
			// "GetZoneEntries/7".
			var uri = new Uri(string.Format(App.RestUrl + "GetZoneEntries/" + zoneId.ToString(), string.Empty));
		
			try
			{
				var response = await client.GetAsync(uri);
				if (response.IsSuccessStatusCode)
				{
					var content = await response.Content.ReadAsStringAsync();
			        zoneEntries = JsonConvert.DeserializeObject<List<ZoneEntry>>(content);

					// Set only after a successful response, so the list stays blank until then.
					ZoneHistoryList.ItemsSource = zoneEntries;
				}
			}
			catch (Exception)
			{
				await DisplayAlert("", "Błąd połączenia. Spróbuj ponownie.", "OK");
			}
		}
	}

    /// <summary>
    /// Shape of one entry in the GetZoneEntries JSON.
    /// </summary>
    class ZoneEntry
    {
        public int OrderNumber { get; set; }

        public string FullName { get; set; }
    }

}
