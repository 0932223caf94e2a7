/*
 * Downloads the welcome messages and parses them into an observable collection; callers get an
 * empty collection on a non-success status and null when the request or parsing throws.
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
    public class WelcomeMessageREST
    {
        public async Task<ObservableCollection<WelcomeMessage>> LoadWelcomeMessageListAsync()
        {
            ObservableCollection<WelcomeMessage> messageList = new ObservableCollection<WelcomeMessage>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                // The path starts and ends with a slash and carries no user parameters, so every
                // caller gets the same list.
                var uri = new Uri(string.Format(App.RestUrlBase + "/WelcomeMessage/LoadWelcomeMessage/", string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    messageList = JsonConvert.DeserializeObject<ObservableCollection<WelcomeMessage>>(await response.Content.ReadAsStringAsync());

                return messageList;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    #endregion
}
