/*
 * Makes three GET calls against App.RestUrlBase: the whole abstract list with an optional title
 * filter, the abstracts of one programme event, and one abstract by id. Replies are JSON read with
 * Json.NET. Callers must check for null as well as for empty results. The list call names the
 * caller by participant id when one is set, and by device id otherwise.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    /// <summary>
    /// Web service client for abstracts. Each call returns an empty result on a non-success status
    /// and null on any exception.
    /// </summary>
    public class AbstractREST
    {
        /// <summary>
        /// An empty or null searchName means no title filter; IsFavourite is answered for the caller.
        /// </summary>
        public async Task<ObservableCollection<Abstract>> LoadAbstractListAsync(string searchName)
        {
            ObservableCollection<Abstract> abstractList = new ObservableCollection<Abstract>();

            try
            {
                HttpClient rest = new HttpClient();
                // Caps the buffered reply at 2,048,000 bytes, against 256,000 in the other calls.
                // A longer reply makes the read throw, so the method returns null.
                rest.MaxResponseContentBufferSize = 2048000;

                string parameter;
                // A ParticipantId of 0 selects the device id instead. For example, ParticipantId
                // 42 gives "PersonId=42".
                if (App.userinfo.ParticipantId != 0)
                    parameter = "PersonId=" + App.userinfo.ParticipantId;
                else
                    parameter = "DeviceId=" + App.DeviceId;

                // Both null and "" skip the name filter. With searchName "cell" and ParticipantId
                // 42, the query becomes "PersonId=42&name=cell", with the value appended as given.
                if (searchName != null && searchName != String.Empty)
                    parameter += "&name=" + searchName;

                // The URL holds no {0} placeholder, so string.Format returns it as built.
                var uri = new Uri(string.Format(App.RestUrlBase + "Abstract/GetAbstractList/?" + parameter, string.Empty));

                var response = await rest.GetAsync(uri);
                // Only a success status replaces the empty collection with the deserialised one.
                if (response.IsSuccessStatusCode)
                    abstractList = JsonConvert.DeserializeObject<ObservableCollection<Abstract>>(await response.Content.ReadAsStringAsync());

                return abstractList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The abstracts presented in one event point of the programme.
        /// </summary>
        public async Task<List<Abstract>> LoadAbstractsFromSessionAsync(int eventId)
        {
            List<Abstract> abstractList = new List<Abstract>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;

                // The event id goes into the path. For example, eventId 7 requests
                // Abstract/GetAbstractsFromSession/7.
                var uri = new Uri(string.Format(App.RestUrlBase + "Abstract/GetAbstractsFromSession/" + eventId, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    abstractList = JsonConvert.DeserializeObject<List<Abstract>>(await response.Content.ReadAsStringAsync());

                return abstractList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<Abstract> LoadOneAbstractAsync(int id)
        {
            // On a non-success status the caller gets this blank Abstract rather than null. A
            // failed status and an exception therefore reach the caller differently.
            Abstract oneAbstract = new Abstract();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format(App.RestUrlBase + "Abstract/GetOneAbstract/" + id, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    oneAbstract = JsonConvert.DeserializeObject<Abstract>(await response.Content.ReadAsStringAsync());

                return oneAbstract;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
