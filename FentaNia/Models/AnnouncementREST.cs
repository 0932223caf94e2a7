/*
 * Fetches the current participant's announcements from the REST service and deserializes the JSON
 * reply into an observable list of Announcement items. The participant id from App.userinfo is
 * appended to the request path, so userinfo must be set before the call.
 */
using System;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    public class AnnouncementREST
    {
        /// <summary>
        /// Returns an empty list on a non-success status and null when any exception is thrown,
        /// including a reply larger than the 256000-byte buffer limit, so callers must handle both
        /// outcomes.
        /// </summary>
        public async Task<ObservableCollection<Announcement>> LoadAnnouncementListAsync()
        {
            ObservableCollection<Announcement> announcementList = new ObservableCollection<Announcement>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                string parameters = string.Empty;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Announcement/LoadAnnouncements/" + App.userinfo.ParticipantId.ToString(), parameters));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();

                    announcementList = JsonConvert.DeserializeObject<ObservableCollection<Announcement>>(content);

                }

                return announcementList;

            }
            catch (Exception e)
            {
                return null;
            }
        }
    }
}
