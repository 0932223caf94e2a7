/*
 * Loads the organizer map pins for the current conference and deserializes them into CustomPin
 * items. The caller is identified by participant id when that id is nonzero, and by device id
 * otherwise.
 */
using FentaNia.CustomViews;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class LocationMapREST
    {
        public async Task<ObservableCollection<CustomPin>> LoadMapPinsListAsync()
        {
            var organizerList = new ObservableCollection<CustomPin>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                var uriAddress = string.Empty;

                if(App.userinfo.ParticipantId != 0)
                    uriAddress = "PersonId=" + App.userinfo.ParticipantId.ToString();
                else
                    uriAddress = "DeviceId=" + App.DeviceId.ToString();

                // Uses App.RestUrl with the conference id as a path segment, unlike the
                // RestUrlBase calls. For example, ConferenceId 7 and ParticipantId 42 give RestUrl
                // + "/7/Company/GetOrganizers/?PersonId=42".
                Uri uri = new Uri(string.Format(App.RestUrl + $"/" + App.ConferenceId.ToString() + "/Company/GetOrganizers/?" + uriAddress, string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    organizerList = JsonConvert.DeserializeObject<ObservableCollection<CustomPin>>(content);
                }

                return organizerList;
            }
            catch (Exception ex)
            {
                // Any exception, including one from reading App.userinfo, returns null rather than
                // the empty list.
                return null;
            }
        }

    }
}
