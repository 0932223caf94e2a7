/*
 * Fetches the current participant's menu entries from the server and deserializes them into
 * MenuItem objects.
 */
using FentaNia;
using Coffee.Models;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;


namespace Coffee.Models
{
    public class MenuItemREST
    {
        /// <summary>
        /// Returns the list on a success status, an empty collection on any other status, and null
        /// on any exception. That includes a reply over 256000 bytes or a null App.userinfo.
        /// </summary>
        public async Task<ObservableCollection<MenuItem>> LoadMenuItemsListAsync()
        {
            ObservableCollection<MenuItem> menuItemList = new ObservableCollection<MenuItem>();

            try
            {

                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                // Adds no separator of its own. For participant 7 the URI is App.RestUrlBase +
                // "Menu/GetMenuItems/7".
                var uri = new Uri(string.Format(App.RestUrlBase + "Menu/GetMenuItems/" + App.userinfo.ParticipantId.ToString(), string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    menuItemList = JsonConvert.DeserializeObject<ObservableCollection<MenuItem>>(content);
                }

                return menuItemList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
