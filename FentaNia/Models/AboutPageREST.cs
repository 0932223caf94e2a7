/*
 * Fetches the about page for the participant in App.userinfo from the REST service as JSON and
 * turns it into an AboutPage. It then sets that page's HtmlURL to the HTML endpoint, using the
 * same query string.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    public class AboutPageREST
    {
        public async Task<AboutPage> LoadAboutPageAsync()
        {
            AboutPage resultData = new AboutPage();
            try
            {
                var httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;
                string queryParam = "";
                queryParam += "ParticipantId=" + App.userinfo.ParticipantId.ToString();
                // Params is appended only when there is a current menu item whose Parameters
                // differ from the empty string.
                if (App.CurrentMenuItem != null && App.CurrentMenuItem.Parameters != "")
                {
                    queryParam += "&Params=" + App.CurrentMenuItem.Parameters;
                }                

                var uri = new Uri(string.Format(App.RestUrlBase + "/AboutPage/LoadAboutPage/?" + queryParam, string.Empty));
                var response = await httpClient.GetAsync(uri);
                // A non-success status skips deserializing, so the caller gets the empty AboutPage
                // created above rather than null.
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    resultData = JsonConvert.DeserializeObject<AboutPage>(content);
                    resultData.HtmlURL = App.RestUrlBase + "/AboutPage/LoadAboutPageHTML/?" + queryParam;
                }
                return resultData;

            }
            catch (Exception)
            {
                // Any exception returns null, whether from the request, the URI or the JSON.
                // Callers therefore see null for errors but an empty page for a non-success
                // response.
                return null;
            }
        }
    }
}
