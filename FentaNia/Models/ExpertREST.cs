/*
 * Reads the expert list or one expert from the REST server, and books a meeting slot with an
 * expert. The two loaders deserialize JSON and return a default value on a non-success status, or
 * null on an exception. SaveMeeting posts form fields and reports the outcome through
 * Acr.UserDialogs alerts instead of returning it, so callers get no result to inspect.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Coffee.Models;

using System.Collections.ObjectModel;
using Acr.UserDialogs;

namespace FentaNia.Models
{
    public class ExpertREST
    {
        /// <summary>
        /// A bad status returns the empty collection made up front. An exception, including a reply
        /// over the 256000-byte cap, returns null.
        /// </summary>
        public async System.Threading.Tasks.Task<ObservableCollection<Expert>> LoadExpertListAsync()
        {
            ObservableCollection<Expert> expertList = new ObservableCollection<Expert>();
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "Expert/GetExperts", string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    expertList = Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<Expert>>(content);
                }

                return expertList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// On a non-success status this returns the blank Expert made up front, whose Hours is
        /// null, so reading IsAllBooked or HoursHeight on it throws. The address starts from
        /// App.RestUrl, not App.RestUrlBase as in the other calls here.
        /// </summary>
        public async System.Threading.Tasks.Task<Expert> LoadOneExpertAsync(int ExpertId)
        {
            Expert expert = new Expert();
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrl + "Expert/GetOneExpert/" + ExpertId.ToString(), string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    expert = Newtonsoft.Json.JsonConvert.DeserializeObject<Expert>(content);
                }

                return expert;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Books the slot that starts at expertHour.StartHour. The participant comes from
        /// App.userinfo.ParticipantId alone, with no device id fallback, so a zero id is sent as
        /// "0".
        /// </summary>
        public async System.Threading.Tasks.Task SaveMeeting(Expert selectedExpert, ExpertHour expertHour, string note)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                httpClient.MaxResponseContentBufferSize = 256000;


                var uri = new Uri(string.Format
                    (App.RestUrlBase + "/Expert/SaveMeeting", string.Empty));


                // Sends four form-encoded fields: the participant id, the expert id, the slot's
                // start hour as text and the note. A null StartHour throws here and is reported as
                // a connection error.
                var formContent = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("indeks_osoby", App.userinfo.ParticipantId.ToString()),
                        new KeyValuePair<string, string>("indeks_eksperta", selectedExpert.Id.ToString()),
                        new KeyValuePair<string, string>("godzina", expertHour.StartHour.ToString()),
                        new KeyValuePair<string, string>("notatka", note)

                    });

                var response = await httpClient.PostAsync(uri, formContent);

                // A non-success status skips every alert, so the user sees nothing.
                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();
                    // The reply must be a JSON string literal such as "OK" with its quotes. A bare
                    // OK fails to parse and ends in the catch.
                    var responseData = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(responseString);

                    // Any reply other than these four codes shows nothing to the user; a failed
                    // request or an unreadable reply shows the connection error below.
                    if (responseData == "OK")
                    {
                        // Confirms to the user that the meeting was saved.
                        var config = new AlertConfig();
                        config.Message = "Spotkanie z ekspertem zapisane prawidłowo";
                        UserDialogs.Instance.Alert(config);
                    }
                    else if (responseData == "ALREADY_BOOKED")
                    {
                        // Tells the user that the chosen hour is no longer free and asks them to
                        // pick another.
                        var config = new AlertConfig();
                        config.Message = "Spotkanie z ekspertem na wybraną godzinę jest już niedostępne. Proszę wybrać inną godzinę";
                        UserDialogs.Instance.Alert(config);
                    }
                    else if (responseData == "SAME_HOUR")
                    {
                        // Tells the user that they already have a meeting with another expert at
                        // that hour.
                        var config = new AlertConfig();
                        config.Message = "Uczestnik ma już umówione spotkanie z innym ekspertem na wybraną godzinę";
                        UserDialogs.Instance.Alert(config);
                    }
                    else if (responseData == "SAME_EXPERT")
                    {
                        // Tells the user that they already have a meeting with this expert.
                        var config = new AlertConfig();
                        config.Message = "Uczestnik ma już umówione spotkanie z tym ekspertem";
                        UserDialogs.Instance.Alert(config);
                    }
                }
            }
            catch (Exception ex)
            {
                var config = new AlertConfig();
                config.Message = "Błąd połączenia. Spróbuj ponownie.";
                UserDialogs.Instance.Alert(config);
            }

        }
    }
}
