/*
 * Fetches the registration form from, and saves form answers to, the REST service at
 * App.RestUrlBase, creating a new HttpClient for each call. LoadRegistrationFormAsync turns the
 * JSON reply into a Form, and SaveFormResult posts URL-encoded fields and reads back a JSON
 * string. Exceptions raised inside either request are caught and become a null Form or an empty
 * string.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class FormREST
    {
        public async Task<Form> LoadRegistrationFormAsync()
        {
            // This empty Form is what gets returned when the status is not a success, so an HTTP
            // error yields an empty Form while an exception yields null.
            var form= new Form();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Form/GetRegistrationForm", string.Empty));

                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    form = JsonConvert.DeserializeObject<Form>(content);
                }

                return form;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// FormId is sent under the field name questionnaireId, and an empty string comes back both
        /// for a failed status and for an exception.
        /// </summary>
        public async Task<string> SaveFormResult(int FormId, string answers, string termsSelected)
        {
            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Form/SaveFormResult", string.Empty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("questionnaireId", FormId.ToString()),
                    new KeyValuePair<string, string>("answers", answers),
                    new KeyValuePair<string, string>("termsSelected", termsSelected)
                });

                HttpResponseMessage response = await client.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject<string>(content);
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }
    }
}
