/*
 * Downloads the list of expandable information entries from App.RestUrlBase and deserializes the
 * JSON array into an ObservableCollection ready for binding.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    public class InformationCollapsableREST
    {
        public async Task<ObservableCollection<InformationCollapsable>> LoadInformationListAsync()
        {
            // This empty collection is returned when the status is not a success, while an
            // exception inside the request returns null instead, so callers must handle both.
            var informationList = new ObservableCollection<InformationCollapsable>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/InformationCollapsable/GetInformationList", string.Empty));
                
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // A JSON null body makes this null as well.
                    informationList = JsonConvert.DeserializeObject<ObservableCollection<InformationCollapsable>>(content);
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
