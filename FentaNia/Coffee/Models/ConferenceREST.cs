/*
 * Sends three requests to the server: fetch the current participant's conferences, log in, and
 * reset a password. Each method builds its own HttpClient, makes one request, and turns any
 * exception into a failure value: null for the list, false for the two boolean calls. The list URI
 * is built from App.RestUrl, while the two account calls use App.RestUrlBase. LoginToConference
 * replaces the shared App.userinfo, and that object's ParticipantId goes into the conference
 * request, so the order of the two calls decides which id is sent.
 */
using FentaNia;
using FentaNia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Coffee.Models
{
    public class ConferenceREST
    {

        /// <summary>
        /// Has three outcomes: the deserialized list on a success status, an empty collection on
        /// any other status, and null when anything throws, including a null App.userinfo or a
        /// reply the deserializer rejects.
        /// </summary>
        public async Task<ObservableCollection<Conference>> LoadConferenceListAsync()
        {

            ObservableCollection<Conference> conferenceList = new ObservableCollection<Conference>();

            try
            {

                var httpClient = new System.Net.Http.HttpClient();
                // Caps the buffered reply at 256000 bytes. A larger reply makes the request throw,
                // and the catch below turns that into a null result.
                httpClient.MaxResponseContentBufferSize = 256000;

                // Joins the path onto App.RestUrl with a leading slash. For participant 42 the
                // result is App.RestUrl + "/0/Conference/GetConferences/42".
                var uri = new Uri(string.Format(App.RestUrl + "/0/Conference/GetConferences/" + App.userinfo.ParticipantId.ToString(), string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    conferenceList = JsonConvert.DeserializeObject<ObservableCollection<Conference>>(content);
                }

                return conferenceList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Returns false when the request fails, its reply cannot be read or is not a success.
        /// </summary>
        public async Task<bool> LoginToConference(UserInfo userinfo)
        {

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                // The whole UserInfo is serialized under its opt-out rules, so read-only values
                // such as FullName and the Avatar fallback go into the JSON. The JSON is then
                // posted as one form field named "data".
                var jsonData = JsonConvert.SerializeObject(userinfo);

                var postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("data", jsonData), });

                var uri = new Uri(string.Format(App.RestUrlBase + "Account/LoginToConference", string.Empty));

                HttpResponseMessage response = await httpClient.PostAsync(uri, postData);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // On a success status the server's reply replaces App.userinfo as a whole
                    // object. Fields missing from the reply get their defaults, for example a
                    // ParticipantId of 0. If the body is the JSON literal null, the next line
                    // throws and the method returns false.
                    App.userinfo = JsonConvert.DeserializeObject<UserInfo>(content);
                    var tmp = App.userinfo.ParticipantId;
                }
                // True needs both a success status and no exception while reading and
                // deserializing the reply.
                return response.IsSuccessStatusCode;

            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns false when the request fails or the reply is not a success.
        /// </summary>
        public async Task<bool> ResetPassword(string email)
        {

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;


                // A new password is made on the device, and its CoreFunctions.hex_sha1 form is
                // posted next to it and the email. Neither value goes back to the caller.
                string newPass = CoreFunctions.RandomPassword();
                string newPassSHA = CoreFunctions.hex_sha1(newPass);

                var postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("email", email), 
                    new KeyValuePair<string, string>("newPass", newPass),
                    new KeyValuePair<string, string>("newPassSHA", newPassSHA),});

                var uri = new Uri(string.Format(App.RestUrlBase + "Account/ResetPassword", string.Empty));

                HttpResponseMessage response = await httpClient.PostAsync(uri, postData);
               

                if (response.IsSuccessStatusCode)
                {
                }
                // The reply body is never read. Only the status decides the result.
                return response.IsSuccessStatusCode;
            }

            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
