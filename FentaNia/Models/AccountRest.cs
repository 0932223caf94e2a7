/*
 * Posts profile changes for the current participant as URL-encoded forms. One call sends a new
 * avatar image as base64 text, the other sends the whole App.userinfo as JSON. Both swallow every
 * exception. Only the avatar call reads the reply, writing the returned avatar address back into
 * App.userinfo.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class AccountRest
    {
        /// <summary>
        /// Sends the new avatar picture (base64) and takes the avatar address the server answers.
        /// </summary>
        public async Task UpdateUserInfo(Stream image)
        {
            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                MemoryStream memoryStream = new MemoryStream();
                // Copies from the stream's current position to its end. The picture is then held
                // whole in memory and grows by a third as base64: 300,000 bytes become 400,000
                // characters.
                await image.CopyToAsync(memoryStream);

                var postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("image", Convert.ToBase64String(memoryStream.ToArray())),});

                var uri = new Uri(string.Format(App.RestUrlBase + "Account/UpdateUserInfo", string.Empty));

                HttpResponseMessage response = await httpClient.PostAsync(uri, postData);

                // The reply must be a JSON string literal. DeserializeObject<string> strips its
                // quotes before the value replaces Avatar. On a failed status, Avatar keeps its
                // old value.
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    App.userinfo.Avatar = JsonConvert.DeserializeObject<string>(content);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Sends the edited App.userinfo.
        /// </summary>
        public async Task SaveUserInfoChanges()
        {
            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                // All of App.userinfo goes under the single form key "data", not only the edited
                // fields.
                var postData = new FormUrlEncodedContent(new[]{
                    new KeyValuePair<string, string>("data", JsonConvert.SerializeObject(App.userinfo)),});

                var uri = new Uri(string.Format(App.RestUrlBase + "Account/SaveUserInfoChanges", string.Empty));

                await httpClient.PostAsync(uri, postData);
            }
            catch (Exception ex)
            {
            }
        }
    }
}
