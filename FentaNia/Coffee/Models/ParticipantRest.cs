/*
 * Reads participant data from the server. Four methods return lists of UserInfo (a filtered list,
 * matching, favourite and chat participants). Four return lookup lists: the current user's tags,
 * and all tags, categories and countries as PickerDictionary items. Every method makes a fresh
 * HttpClient with its own buffer cap and sends one GET. It returns the deserialized collection on
 * a success status, an empty collection on any other status, and null when anything throws. The
 * four participant lists name the caller by App.userinfo.ParticipantId when it is non-zero and by
 * App.DeviceId otherwise. LoadUserTagsListAsync always sends the ParticipantId, and the three
 * picker lists send no identity.
 */
using FentaNia;
using FentaNia.Models;
using Coffee.Models;
using ISP.Xamarin.Toolkit;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;


namespace Coffee.Models
{
    public class ParticipantRest
    {
        /// <summary>
        /// A null category or tag, and a null or empty country or name, are left out of the query.
        /// For example, ParticipantId 12, category 3, tag null, country "PL" and name "" give
        /// "ParticipantId=12&amp;category=3&amp;country=PL", plus a participantType part when the
        /// current menu item has parameters.
        /// </summary>
        public async Task<ObservableCollection<UserInfo>> LoadParticipantListAsync(int? category, int? tag, string country, string name)
        {
            ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();

            try
            {

                var httpClient = new System.Net.Http.HttpClient();
                // Participant lists get a 1024000-byte cap, four times the cap for conferences and
                // menus. A reply over it throws and yields null.
                httpClient.MaxResponseContentBufferSize = 1024000;

                string url;
                // A ParticipantId of 0 counts as "no participant yet", so the device id names the
                // caller instead. For example, id 0 sends "DeviceId=" followed by App.DeviceId.
                if (App.userinfo.ParticipantId != 0)
                    url = "ParticipantId=" + App.userinfo.ParticipantId.ToString();
                else
                    url = "DeviceId=" + App.DeviceId.ToString();

                if (category != null)
                    url += "&category=" + category.ToString();
                if (tag != null)
                    url += "&tag=" + tag.ToString();
                if (country != null && country != string.Empty)
                    url += "&country=" + country;
                if (name != null && name != string.Empty)
                    url += "&name=" + name;
                // Only an empty string skips this step. A null Parameters passes the check and
                // appends "&participantType=" with no value, because concatenating null adds
                // nothing.
                if (App.CurrentMenuItem != null && App.CurrentMenuItem.Parameters != "")
                    url += "&participantType=" + App.CurrentMenuItem.Parameters;

                // The query text follows "?" exactly as built above; each filter value is
                // concatenated as it stands.
                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetParticipantList/?" + url, string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<UserInfo>>(content);
                }

                return participantList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Uses the same ParticipantId-or-DeviceId rule as the filtered list but sends no filters.
        /// The server decides which participants match.
        /// </summary>
        public async Task<ObservableCollection<UserInfo>> LoadMatchingParticipantListAsync()
        {

            ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                // Same 1024000-byte cap as the other participant lists.
                httpClient.MaxResponseContentBufferSize = 1024000;

                string url;
                if (App.userinfo.ParticipantId != 0)
                    url = "ParticipantId=" + App.userinfo.ParticipantId.ToString();
                else
                    url = "DeviceId=" + App.DeviceId.ToString();

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetMatchingParticipantList/?" + url, string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);


                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<UserInfo>>(content);
                }

                return participantList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Same identity rule and result handling as the matching list, only with the favourites
        /// path.
        /// </summary>
        public async Task<ObservableCollection<UserInfo>> LoadFavouriteParticipantListAsync()
        {

            ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();

            try
            {

                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 1024000;

                string url;
                if (App.userinfo.ParticipantId != 0)
                    url = "ParticipantId=" + App.userinfo.ParticipantId.ToString();
                else
                    url = "DeviceId=" + App.DeviceId.ToString();

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetFavouriteParticipantList/?" + url, string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<UserInfo>>(content);
                }

                return participantList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }
        /// <summary>
        /// Same identity rule and result handling, against the chat-participant path.
        /// </summary>
        public async Task<ObservableCollection<UserInfo>> LoadChatParticipantListAsync()
        {

            ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();

            try
            {

                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 1024000;

                string url;
                if (App.userinfo.ParticipantId != 0)
                    url = "ParticipantId=" + App.userinfo.ParticipantId.ToString();
                else
                    url = "DeviceId=" + App.DeviceId.ToString();

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetChatParticipantList/?" + url, string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<UserInfo>>(content);
                }

                return participantList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the tags for the current participant as UserTags objects. Building each one
        /// reads application resources, so deserializing needs the running application.
        /// </summary>
        public async Task<ObservableCollection<UserTags>> LoadUserTagsListAsync()
        {
            ObservableCollection<UserTags> tagList = new ObservableCollection<UserTags>();

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                // Tag and category lookups are capped at 64000 bytes. A longer reply throws and
                // the method returns null.
                httpClient.MaxResponseContentBufferSize = 64000;

                // Unlike the participant lists there is no device-id fallback here. Before login
                // the path ends in "/0".
                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetUserTags/"+ App.userinfo.ParticipantId.ToString(), string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    tagList = JsonConvert.DeserializeObject<ObservableCollection<UserTags>>(content);
                }

                return tagList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the full tag list as PickerDictionary items from FentaNia.Models, not
        /// Coffee.Models. It sends no identity, so every caller gets the same list.
        /// </summary>
        public async Task<ObservableCollection<FentaNia.Models.PickerDictionary>> LoadParticipantTagsListAsync()
        {
            ObservableCollection<FentaNia.Models.PickerDictionary> tagList = new ObservableCollection<FentaNia.Models.PickerDictionary>();

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 64000;

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetParticipantTags/", string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    tagList = JsonConvert.DeserializeObject<ObservableCollection<FentaNia.Models.PickerDictionary>>(content);
                }
                return tagList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Same shape as the tag lookup: no identity, a 64000-byte cap, and PickerDictionary items,
        /// here for participant categories.
        /// </summary>
        public async Task<ObservableCollection<FentaNia.Models.PickerDictionary>> LoadParticipantCategoryListAsync()
        {
            ObservableCollection<FentaNia.Models.PickerDictionary> categoryList = new ObservableCollection<FentaNia.Models.PickerDictionary>();

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 64000;

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetParticipantCategory/", string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    categoryList = JsonConvert.DeserializeObject<ObservableCollection<FentaNia.Models.PickerDictionary>>(content);
                }
                return categoryList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Country lookup without identity. Its cap is 256000 bytes, larger than the tag and
        /// category lookups.
        /// </summary>
        public async Task<ObservableCollection<FentaNia.Models.PickerDictionary>> LoadParticipantCountryListAsync()
        {
            ObservableCollection<FentaNia.Models.PickerDictionary> countryList = new ObservableCollection<FentaNia.Models.PickerDictionary>();

            try
            {
                var httpClient = new System.Net.Http.HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format(App.RestUrlBase + "Participant/GetParticipantCountry/", string.Empty));

                HttpResponseMessage response = await httpClient.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    countryList = JsonConvert.DeserializeObject<ObservableCollection<FentaNia.Models.PickerDictionary>>(content);
                }
                return countryList;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

    }
}
