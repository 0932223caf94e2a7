/*
 * Loads a single exhibitor and its chat from the REST server by exhibitor id. The id is appended
 * directly as a path segment, so id 7 gives ".../Exhibitors/GetOneExhibitor/7". Both calls
 * deserialize the JSON body on success.
 */
using System;
using System.Net.Http;
using Coffee.Models;

using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    public class ExhibitorREST
    {
        /// <summary>
        /// Returns null both for a non-success status and for any exception, so a null result does
        /// not tell which of the two happened.
        /// </summary>
        public async System.Threading.Tasks.Task<Exhibitor> LoadOneExhibitorAsync(int ExhibitorId)
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "/Exhibitors/GetOneExhibitor/" + ExhibitorId.ToString(), string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<Exhibitor>(content);
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// A non-success status and an exception both return null, unlike the programme loaders,
        /// which return an empty list for a bad status. The 256000-byte cap also applies, so a chat
        /// reply over that size throws and ends in null.
        /// </summary>
        public async System.Threading.Tasks.Task<ObservableCollection<ExhibitorChat>> LoadExhibitorChatAsync(int ExhibitorId)
        {
            ObservableCollection<ExhibitorChat> exhibitorChat = new ObservableCollection<ExhibitorChat>();

            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "/Exhibitors/LoadExhibitorChat/" + ExhibitorId.ToString(), string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<ObservableCollection<ExhibitorChat>>(content);
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

    }
}
