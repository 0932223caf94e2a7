/*
 * Loads speakers from the REST service as a flat list, grouped by category, or one speaker by id.
 * The list calls identify the user by ParticipantId when it is non-zero or by device otherwise,
 * and pass along the current menu item's Parameters. Each call returns parsed data on success, an
 * empty collection or default object on a non-success status, and null when anything throws.
 */
using FentaNia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;


namespace FentaNia.Models
{
    #region Rest
    public class SpeakerREST
    {
        public async Task<ObservableCollection<Speaker>> LoadSpeakersListAsync()
        {
            ObservableCollection<Speaker> speakerList = new ObservableCollection<Speaker>();

            try
            {
                HttpClient rest = new HttpClient();
                // The list replies get a 2048000-byte cap, larger than the 256000 used for the
                // single-speaker call.
                rest.MaxResponseContentBufferSize = 2048000;

                string parameter;
                // This call names the user key ParticipantId, while the grouped call below names
                // it PersonId.
                if (App.userinfo.ParticipantId != 0)
                    parameter = "ParticipantId=" + App.userinfo.ParticipantId;
                else
                    parameter = "DeviceId=" + App.DeviceId;

                // Params is appended only when a menu item is current and its Parameters is not
                // the empty string; for example, Parameters "x" adds "&Params=x".
                if (App.CurrentMenuItem != null && App.CurrentMenuItem.Parameters != "")
                    parameter += "&Params=" + App.CurrentMenuItem.Parameters;

                var uri = new Uri(string.Format(App.RestUrlBase + "Speaker/GetSpeakers/?" + parameter, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    speakerList = JsonConvert.DeserializeObject<ObservableCollection<Speaker>>(await response.Content.ReadAsStringAsync());

                return speakerList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<ObservableCollection<SpeakerGroup>> LoadSpeakersWithCategoryListAsync(string searchName = "")
        {
            ObservableCollection<SpeakerGroup> speakerList = new ObservableCollection<SpeakerGroup>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 2048000;

                string parameter;
                if (App.userinfo.ParticipantId != 0)
                    parameter = "PersonId=" + App.userinfo.ParticipantId;
                else
                    parameter = "DeviceId=" + App.DeviceId;

                if (App.CurrentMenuItem != null && App.CurrentMenuItem.Parameters != "")
                    parameter += "&Params=" + App.CurrentMenuItem.Parameters;

                // A non-empty search name is added as name=..., exactly as given, after any
                // Params.
                if (searchName != null && searchName != String.Empty)
                    parameter += "&name=" + searchName;

                var uri = new Uri(string.Format(App.RestUrlBase + "Speaker/GetSpeakersWithCategory/?" + parameter, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    speakerList = JsonConvert.DeserializeObject<ObservableCollection<SpeakerGroup>>(await response.Content.ReadAsStringAsync());

                    // Json.NET fills a List-derived SpeakerGroup only with the array items, so
                    // Group is copied from the first speaker; the break stops after it, and an
                    // empty group keeps a null Group.
                    foreach (SpeakerGroup speakerGroup in speakerList)
                        foreach (Speaker speaker in speakerGroup)
                        {
                            speakerGroup.Group = speaker.Group;
                            break;
                       }
                }

                return speakerList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<Speaker> LoadOneSpeakersAsync(int SpeakerId)
        {
            // If the reply is not a success, this default Speaker with Id 0 is returned rather
            // than null.
            Speaker speaker = new Speaker();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                // Unlike the list calls, this one builds on App.RestUrl rather than
                // App.RestUrlBase, with the id in the path.
                var uri = new Uri(string.Format(App.RestUrl + "Speaker/GetOneSpeaker/" + SpeakerId.ToString(), string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    speaker = JsonConvert.DeserializeObject<Speaker>(await response.Content.ReadAsStringAsync());

                return speaker;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    #endregion
}
