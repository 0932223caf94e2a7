/*
 * Fetches the streaming list and parses it into an observable collection of Streaming items; a
 * non-success status yields an empty collection and any exception yields null.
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
    public class StreamingREST
    {
        public async Task<ObservableCollection<Streaming>> LoadStreamingListAsync()
        {
            ObservableCollection<Streaming> streamingList = new ObservableCollection<Streaming>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                // Like the site plan call, the path has no leading slash and relies on how
                // App.RestUrlBase ends.
                var uri = new Uri(string.Format(App.RestUrlBase + "Streaming/GetStreamingList", string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    streamingList = JsonConvert.DeserializeObject<ObservableCollection<Streaming>>(await response.Content.ReadAsStringAsync());

                return streamingList;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    #endregion
}
