/*
 * Loads the accompanying events, which arrive from the service already grouped, and posts sign-up
 * and sign-off requests for a single event. Loading follows the other REST clients: participant id
 * or device id names the caller, a non-success status returns the empty collection, and an
 * exception returns null. SelectEvent and UnSelectEvent share PostEvent and differ only in the
 * path.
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
    /// Web service client for accompanying events: the list grouped by category, and signing up or off.
    /// </summary>
    public class AccompanyingEventsREST
    {
        public async Task<ObservableCollection<AccompanyingEventsGroup>> LoadAccompanyingEventsListAsync()
        {
            ObservableCollection<AccompanyingEventsGroup> eventsList = new ObservableCollection<AccompanyingEventsGroup>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;

                string parameter;
                // A ParticipantId of 0 falls back to the device id. For example, ParticipantId 42
                // gives "PersonId=42".
                if (App.userinfo.ParticipantId != 0)
                    parameter = "PersonId=" + App.userinfo.ParticipantId;
                else
                    parameter = "DeviceId=" + App.DeviceId;

                var uri = new Uri(string.Format(App.RestUrlBase + "AccompanyingEvents/GetAccompanyingEvents/?" + parameter, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    // The JSON must already be an array of groups, each an array of events. The
                    // client does no grouping of its own.
                    eventsList = JsonConvert.DeserializeObject<ObservableCollection<AccompanyingEventsGroup>>(await response.Content.ReadAsStringAsync());

                    // Each group takes its name and selection bounds from its first event's category.
                    foreach (AccompanyingEventsGroup group in eventsList)
                        foreach (AccompanyingEvent item in group)
                        {
                            group.Name = item.Category;
                            group.MinSelected = item.CategoryMinSelected;
                            group.MaxSelected = item.CategoryMaxSelected;
                            // The break makes the first event alone set the group's Name and
                            // bounds. Later events' categories are not compared with it. An empty
                            // group keeps whatever the JSON gave it.
                            break;
                        }
                }

                return eventsList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns PostEvent's task, which completes without error even when the request fails. The
        /// caller cannot learn from it whether the sign-up was stored.
        /// </summary>
        public Task SelectEvent(AccompanyingEvent item)
        {
            return PostEvent("AccompanyingEvents/SelectEvent", item);
        }

        /// <summary>
        /// Same contract as SelectEvent, posted to the sign-off path.
        /// </summary>
        public Task UnSelectEvent(AccompanyingEvent item)
        {
            return PostEvent("AccompanyingEvents/UnSelectEvent", item);
        }

        /// <summary>
        /// Sends the event id and the current ParticipantId as a form; errors and the reply are ignored.
        /// </summary>
        async Task PostEvent(string path, AccompanyingEvent item)
        {
            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format(App.RestUrlBase + path, string.Empty));

                // The person is always sent as ParticipantId, never as the device id that the list
                // call can fall back to.
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("eventId", item.Id.ToString()),
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                });

                await rest.PostAsync(uri, postData);
            }
            catch (Exception)
            {
            }
        }
    }
}
