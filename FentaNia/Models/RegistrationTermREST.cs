/*
 * Downloads the list of registration terms from the Form endpoint and deserializes it into an
 * observable collection for binding.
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
    public class RegistrationTermREST
    {
        public async Task<ObservableCollection<RegistrationTerm>> LoadRegistrationTermsAsync()
        {
            ObservableCollection<RegistrationTerm> registrationTerms = new ObservableCollection<RegistrationTerm>();

            try
            {
                HttpClient rest = new HttpClient();
                // The 256000-byte cap applies to the whole reply body.
                rest.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Form/GetRegistrationTerms", string.Empty));

                // Outcomes: the deserialized terms on success, an empty collection on a
                // non-success status, and null if the request, the size limit or JSON parsing
                // throws.
                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    registrationTerms = JsonConvert.DeserializeObject<ObservableCollection<RegistrationTerm>>(await response.Content.ReadAsStringAsync());

                return registrationTerms;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
    #endregion
}
