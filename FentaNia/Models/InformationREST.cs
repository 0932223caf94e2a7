/*
 * Downloads the titled HTML information sections from App.RestUrlBase as an ObservableCollection
 * of InformationHTMLList, following the same request pattern as the expandable-information loader.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    public class InformationREST
    {
        public async Task<ObservableCollection<InformationHTMLList>> LoadInformationListAsync()
        {
            // An empty collection comes back for a non-success status, and null for any exception
            // caught below.
            var informationList = new ObservableCollection<InformationHTMLList>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Information/GetInformationList", string.Empty));

                
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A JSON null body also yields null here.
                    informationList = JsonConvert.DeserializeObject<ObservableCollection<InformationHTMLList>>(content);
                }

                return informationList;
            }
            catch (Exception ex)
            {
                return null;
            }

        }
    }
}
