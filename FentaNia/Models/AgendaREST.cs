/*
 * Loaders for agenda data. They fetch the full agenda grouped by day, the favourite items, the
 * items open for questions, and the links for one item. Each builds a fresh HttpClient, sends a
 * GET to a path appended to App.RestUrlBase, and deserializes the JSON with Newtonsoft. A
 * non-success status returns an empty collection, and any exception returns null. The full agenda
 * and the question items identify the caller by ParticipantId, or by App.DeviceId when that is 0.
 * The full agenda also moves moderators out of each item's speakers.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class AgendaREST
    {
        public async Task<ObservableCollection<AgendaDay>> LoadAgendaItemsListAsync()
        {
            // This empty collection is what the caller gets back when the status is not a success.
            ObservableCollection<AgendaDay> agendaItemsList = new ObservableCollection<AgendaDay>();
            try
            {
                HttpClient httpClient;
                // The full agenda can be large, so this buffer allows 2048000 bytes, while the
                // other loaders allow 256000. A larger body throws and the method returns null.
                httpClient = new HttpClient
                {
                    MaxResponseContentBufferSize = 2048000
                };

                string sParameter;
                // A ParticipantId of 0 means no participant. For example, 12 gives "PersonId=12",
                // while 0 sends "DeviceId=" followed by the device id.
                if (App.userinfo.ParticipantId != 0)
                    sParameter = "PersonId=" + App.userinfo.ParticipantId.ToString();
                else
                    sParameter = "DeviceId=" + App.DeviceId.ToString();

                // The path is concatenated directly after App.RestUrlBase with no leading '/', so
                // the base must supply the separator.
                var uri = new Uri(string.Format(App.RestUrlBase + "Agenda/GetAgendaItems/?" + sParameter, string.Empty));
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    agendaItemsList = JsonConvert.DeserializeObject<ObservableCollection<AgendaDay>>(content);
                    // If the JSON is "null", or an item's AgendaItems, SpeakersList or
                    // ModeratorsList is null, the loops throw and the whole load returns null.
                    foreach (AgendaDay agendaDay in agendaItemsList)
                    {
                        foreach (AgendaItem agendaItem in agendaDay.AgendaItems)
                        {
                            // Moderators are collected first and removed afterwards. Removing from
                            // SpeakersList inside its own foreach would invalidate the enumerator
                            // of standard .NET collections.
                            List<AgendaSpeaker> moderatorList = new List<AgendaSpeaker>();

                            foreach (AgendaSpeaker agendaSpeaker in agendaItem.SpeakersList)
                            {
                                // The comparison is exact and case-sensitive, so a category of
                                // "Moderator" stays among the speakers.
                                if (agendaSpeaker.SpeakerCategory == "moderator")
                                {
                                    agendaItem.ModeratorsList.Add(agendaSpeaker);
                                    moderatorList.Add(agendaSpeaker);
                                }
                            }

                            foreach (AgendaSpeaker agendaSpeaker in moderatorList)
                            {
                                // For example, speakers [A speaker, B moderator, C moderator]
                                // leave ModeratorsList holding B and C and SpeakersList holding
                                // [A], with order kept.
                                agendaItem.SpeakersList.Remove(agendaSpeaker);
                            }
                        }
                    }
                }
                return agendaItemsList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<ObservableCollection<AgendaDay>> LoadFavouriteAgendaItemsListAsync()
        {
            ObservableCollection<AgendaDay> agendaItemsList = new ObservableCollection<AgendaDay>();
            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient
                {
                    MaxResponseContentBufferSize = 256000
                };

                // There is no DeviceId fallback here. A ParticipantId of 0 is sent as the path
                // segment "0".
                var uri = new Uri(string.Format(App.RestUrlBase + "Agenda/GetFavouriteAgendaItems/" + App.userinfo.ParticipantId.ToString(), string.Empty));
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    agendaItemsList = JsonConvert.DeserializeObject<ObservableCollection<AgendaDay>>(content);
                    foreach (AgendaDay agendaDay in agendaItemsList)
                    {
                        foreach (AgendaItem agendaItem in agendaDay.AgendaItems)
                        {
                            break;
                        }
                    }
                }
                return agendaItemsList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns a flat list of items rather than days. It picks the caller the same way as
        /// LoadAgendaItemsListAsync.
        /// </summary>
        public async Task<ObservableCollection<AgendaItem>> LoadQuestionAgendaItemsListAsync()
        {
            ObservableCollection<AgendaItem> agendaItemsList = new ObservableCollection<AgendaItem>();
            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient
                {
                    MaxResponseContentBufferSize = 256000
                };

                string sParameter;
                if (App.userinfo.ParticipantId != 0)
                    sParameter = "PersonId=" + App.userinfo.ParticipantId.ToString();
                else
                    sParameter = "DeviceId=" + App.DeviceId.ToString();

                var uri = new Uri(string.Format(App.RestUrlBase + "Agenda/GetQuestionAgendaItems/?" + sParameter, string.Empty));
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    agendaItemsList = JsonConvert.DeserializeObject<ObservableCollection<AgendaItem>>(content);
                }
                return agendaItemsList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<ObservableCollection<AgendaLink>> LoadAgendaLinksAsync(int agendaItemId)
        {
            ObservableCollection<AgendaLink> agendaLinks = new ObservableCollection<AgendaLink>();
            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient
                {
                    MaxResponseContentBufferSize = 256000
                };

                // The item id is a path segment. For example, an id of 5 requests RestUrlBase +
                // "Agenda/GetAgendaLinks/5".
                var uri = new Uri(string.Format(App.RestUrlBase + "Agenda/GetAgendaLinks/" + agendaItemId.ToString(), string.Empty));
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    agendaLinks = JsonConvert.DeserializeObject<ObservableCollection<AgendaLink>>(content);
                }
                return agendaLinks;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
