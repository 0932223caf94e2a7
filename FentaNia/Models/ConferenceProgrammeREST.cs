/*
 * Fetches conference programme days for the current user from the REST server, either the whole
 * programme or the user's own calendar. Both methods build the same identity query, send a GET,
 * and deserialize a JSON array of ProgrammeDay into an ObservableCollection. A non-success status
 * gives an empty collection and any exception gives null, so callers must handle both results.
 */
using System;
using System.Net.Http;
using Coffee.Models;

using System.Collections.ObjectModel;
using static System.Net.WebRequestMethods;
using System.Net.Http.Headers;
using Xamarin.Essentials;
using System.Net;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Xamarin.Forms;

namespace FentaNia.Models
{
    public class ConferenceProgrammeREST
    {
        /// <summary>
        /// Identity comes from App.userinfo.ParticipantId when it is nonzero, so id 42 gives
        /// "?UserId=42". A zero id falls back to the device id as "?DeviceId=...". If App.userinfo
        /// is null, reading it throws and the method returns null.
        /// </summary>
        public async System.Threading.Tasks.Task<ObservableCollection<ProgrammeDay>> LoadProgramDayListAsync()
        {
            ObservableCollection<ProgrammeDay> programDayList = new ObservableCollection<ProgrammeDay>();

            try
            {
                HttpClient httpClient = new HttpClient();
                // Caps the buffered reply at 256000 bytes. A larger programme makes GetAsync
                // throw, which lands in the catch and returns null.
                httpClient.MaxResponseContentBufferSize = 256000;

                string URIParam = string.Empty;

                if (App.userinfo.ParticipantId != 0)
                {
                    URIParam = "UserId=" + App.userinfo.ParticipantId.ToString();
                }
                else
                {
                    URIParam = "DeviceId=" + App.DeviceId.ToString();
                }

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "/ConferenceProgramme/GetConferenceProgramme/?" + URIParam, string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    programDayList = JsonConvert.DeserializeObject<ObservableCollection<ProgrammeDay>>(content);
                }

                return programDayList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Differs from LoadProgramDayListAsync only in calling GetMyCalendar. The identity query,
        /// the empty result on a bad status and the null result on an exception are the same.
        /// </summary>
        public async System.Threading.Tasks.Task<ObservableCollection<ProgrammeDay>> LoadMyCalendarListAsync()
        {
            ObservableCollection<ProgrammeDay> programDayList = new ObservableCollection<ProgrammeDay>();

            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                string URIParam = string.Empty;

                if (App.userinfo.ParticipantId != 0)
                {
                    URIParam = "UserId=" + App.userinfo.ParticipantId.ToString();
                }
                else
                {
                    URIParam = "DeviceId=" + App.DeviceId.ToString();
                }

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "/ConferenceProgramme/GetMyCalendar/?" + URIParam, string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    programDayList = JsonConvert.DeserializeObject<ObservableCollection<ProgrammeDay>>(content);
                }

                return programDayList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
