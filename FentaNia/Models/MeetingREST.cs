/*
 * Client for the meetings endpoints under App.RestUrlBase, keyed by the current
 * App.userinfo.ParticipantId. The four loaders fetch meeting groups, participants, dates and
 * hours; each returns an empty collection on a non-success status and null on an exception.
 * LoadMeetingsAsync also labels each group from its meetings' status codes. SendInvitation,
 * AcceptInvitation and RejectInvitation post URL-encoded fields and return the server's decoded
 * reply as text, or the literal "error" when the status fails or an exception is caught. Each call
 * creates its own HttpClient.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class MeetingREST
    {
        /// <summary>
        /// Returns groups of Meeting items whose Group text is rewritten locally from status codes
        /// after deserialization.
        /// </summary>
        public async Task<ObservableCollection<MeetingGroup>> LoadMeetingsAsync()
        {
            ObservableCollection<MeetingGroup> meetingList = new ObservableCollection<MeetingGroup>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Meetings/GetMeetingList/" + App.userinfo.ParticipantId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    meetingList = JsonConvert.DeserializeObject<ObservableCollection<MeetingGroup>>(content);
                    // A JSON null body leaves meetingList null, so this loop throws and the catch
                    // returns null.
                    foreach (MeetingGroup meetingGroup in meetingList)
                    {
                        // The label is set once per meeting, so the last meeting with a known
                        // status wins. A group holding statuses 1 then 2 ends up "Confirmed
                        // meetings", and a group with only other status values keeps the Group
                        // sent by the server.
                        foreach (Meeting meeting in meetingGroup)
                        {
                            // Status 1 is the same value that makes Meeting.AcceptRejectVisible
                            // true, so the "Invitations for me" group is the one whose items
                            // report AcceptRejectVisible as true.
                            if (meeting.Status == 0)
                                meetingGroup.Group = "My invitations";
                            else if (meeting.Status == 1)
                                meetingGroup.Group = "Invitations for me";
                            else if (meeting.Status == 2)
                                meetingGroup.Group = "Confirmed meetings";
                            else if (meeting.Status == -1)
                                meetingGroup.Group = "Rejected invitations";
                        }

                    }
                }

                return meetingList;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Fetches the meeting participant list for the current participant as
        /// Coffee.Models.UserInfo items, with that participant's id as the last path segment.
        /// </summary>
        public async Task<ObservableCollection<Coffee.Models.UserInfo>> LoadParticipantListAsync()
        {
            ObservableCollection<Coffee.Models.UserInfo> participantList = new ObservableCollection<Coffee.Models.UserInfo>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Meetings/GetMeetingParticipantList/" + App.userinfo.ParticipantId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<Coffee.Models.UserInfo>>(content);
                }

                return participantList;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Fetches the date choices as Val/Name pairs, with the same empty-versus-null result rules
        /// as the other loaders.
        /// </summary>
        public async Task<ObservableCollection<PickerValueDictionary>> LoadDatesListAsync()
        {
            ObservableCollection<PickerValueDictionary> datesList = new ObservableCollection<PickerValueDictionary>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Meetings/GetMeetingDatesList/" + App.userinfo.ParticipantId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    datesList = JsonConvert.DeserializeObject<ObservableCollection<PickerValueDictionary>>(content);
                }

                return datesList;
            }
            catch (Exception ex)
            {
                return null;
            }

        }

        /// <summary>
        /// Fetches hour choices for the current participant together with invitedParticipantId.
        /// </summary>
        public async Task<ObservableCollection<PickerValueDictionary>> LoadHoursListAsync(int invitedParticipantId)
        {
            ObservableCollection<PickerValueDictionary> hoursList = new ObservableCollection<PickerValueDictionary>();

            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                // The path carries the current participant and the query's ParticipantId carries
                // the invited one. With ParticipantId 42 and invitedParticipantId 17, the URL ends
                // /Meetings/GetMeetingHoursList/42?ParticipantId=17.
                Uri uri = new Uri(string.Format(App.RestUrlBase + $"/Meetings/GetMeetingHoursList/" + App.userinfo.ParticipantId.ToString() + "?ParticipantId=" + invitedParticipantId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    hoursList = JsonConvert.DeserializeObject<ObservableCollection<PickerValueDictionary>>(content);
                }

                return hoursList;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the invitation with personId as the current participant and participantId as the
        /// invited one; date, hour and message go through unchanged as form fields.
        /// </summary>
        public async Task<string> SendInvitation(int participant, string date, string hour, string message)
        {
            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"Meetings/SendInvitation", string.Empty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("participantId", participant.ToString()),
                    new KeyValuePair<string, string>("date", date),
                    new KeyValuePair<string, string>("hour", hour),
                    new KeyValuePair<string, string>("message", message)
                });

                HttpResponseMessage response = await client.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    // The untyped DeserializeObject returns the string itself for a JSON string,
                    // and a token whose ToString is JSON text for an object or array. A JSON null
                    // body makes ToString throw, which ends in "error".
                    return JsonConvert.DeserializeObject(content).ToString();
                }

                // This is the same literal as the exception path, so a caller sees no difference
                // between an HTTP failure and a thrown error.
                return "error";
            }
            catch (Exception ex)
            {
                return "error";
            }


        }

        /// <summary>
        /// Posts only meetingId, and the reply is decoded the same way as in SendInvitation, with
        /// "error" on failure.
        /// </summary>
        public async Task<string> AcceptInvitation(int meetingId)
        {
            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"Meetings/AcceptInvitation", string.Empty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("meetingId", meetingId.ToString())
                });

                HttpResponseMessage response = await client.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject(content).ToString();
                }

                return "error";
            }
            catch (Exception ex)
            {
                return "error";
            }
        }

        /// <summary>
        /// Mirrors AcceptInvitation against the RejectInvitation endpoint, with the same meetingId
        /// field and the same result rules.
        /// </summary>
        public async Task<string> RejectInvitation(int meetingId)
        {
            try
            {
                var client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + $"Meetings/RejectInvitation", string.Empty));

                var formContent = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("meetingId", meetingId.ToString())
                });

                HttpResponseMessage response = await client.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();

                    return JsonConvert.DeserializeObject(content).ToString();
                }

                return "error";
            }
            catch (Exception ex)
            {
                return "error";
            }

        }
    }
}
