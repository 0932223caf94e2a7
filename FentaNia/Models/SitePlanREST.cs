/*
 * Fetches the site plan list from the REST service; it returns the parsed list on success, an
 * empty list on a non-success status and null when anything throws.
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
    public class SitePlanREST
    {
        public async Task<ObservableCollection<SitePlan>> LoadSitePlansAsync()
        {
            ObservableCollection<SitePlan> sitePlanList = new ObservableCollection<SitePlan>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                // The path has no leading slash, unlike the Questionnaire and WelcomeMessage
                // calls, so the combined URL depends on how App.RestUrlBase ends.
                var uri = new Uri(string.Format(App.RestUrlBase + "SitePlan/GetSitePlanList", string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    sitePlanList = JsonConvert.DeserializeObject<ObservableCollection<SitePlan>>(await response.Content.ReadAsStringAsync());

                return sitePlanList;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    #endregion
}
