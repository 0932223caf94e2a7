/*
 * Wraps the chat invitation endpoints of the REST service: loading the current participant's
 * invitations grouped by the server, then accepting, rejecting or sending one. Each call builds
 * its own HttpClient with a 256000-byte response buffer and catches exceptions, turning them into
 * null, false or a task that completes quietly. Loading also gives each group a heading from the
 * statuses of its invitations and the current participant's id, so App.userinfo must be set first.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json;
using FentaNia.Resx;

namespace FentaNia.Models
{
    public class ChatInvitationREST
    {

        /// <summary>
        /// Returns the server's groups with headings filled in, an empty collection on a
        /// non-success status, or null when the request or the JSON parsing throws.
        /// </summary>
        public async Task<ObservableCollection<ChatInvitationGroup>> LoadChatInvitationsAsync()
        {
            ObservableCollection<ChatInvitationGroup> chatInvitationList = new ObservableCollection<ChatInvitationGroup>();

            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;
                string parameters = string.Empty;

                // The participant id goes into the path, e.g. participant 42 gives
                // .../Chat/GetInvitations/42 after RestUrlBase.
                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Chat/GetInvitations/" + App.userinfo.ParticipantId.ToString(), parameters));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();

                    chatInvitationList = JsonConvert.DeserializeObject<ObservableCollection<ChatInvitationGroup>>(content);

                    // Every invitation in a group overwrites the heading, so the group ends with
                    // the heading of its last invitation that matches a branch; e.g. a group
                    // holding Status 0 then Status 2 is headed ODRZUCONE_ZAPROSZENIA. Other status
                    // values change nothing, and a group where none match keeps a null heading.
                    foreach (ChatInvitationGroup chatInvitationGroup in chatInvitationList)
                    {
                        foreach (ChatInvitation chatInv in chatInvitationGroup)
                        {
                            // Status 1 is split by ownership: invitations the current participant
                            // owns go under MOJE_ZAPROSZENIA and received ones under
                            // ZAPROSZENIA_DLA_MNIE, the same test AcceptRejectVisible uses on the
                            // item.
                            if (chatInv.Status == 1 && chatInv.ChatOwner.ParticipantId == App.userinfo.ParticipantId)
                            {
                                chatInvitationGroup.InvitationGroup = AppLang.MOJE_ZAPROSZENIA;
                            }
                            else if (chatInv.Status == 1 && chatInv.ChatOwner.ParticipantId != App.userinfo.ParticipantId)
                            {
                                chatInvitationGroup.InvitationGroup = AppLang.ZAPROSZENIA_DLA_MNIE;
                            }
                            else if (chatInv.Status == 0)
                            {
                                chatInvitationGroup.InvitationGroup = AppLang.AKTYWNE_CHATY;
                            }
                            else if (chatInv.Status == 2)
                            {
                                chatInvitationGroup.InvitationGroup = AppLang.ODRZUCONE_ZAPROSZENIA;
                            }
                        }

                    }

                }

                return chatInvitationList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts the invitation Id as the invitationId form field; the returned task completes the
        /// same way on success, on an error status and on an exception, so the outcome can be seen
        /// only by reloading the invitations.
        /// </summary>
        public async Task RejectInvitation(ChatInvitation invitation)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/RejectInvitation", string.Empty));

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("invitationId", invitation.Id.ToString()),

                });

                HttpResponseMessage response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    string contentResponse = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// Same request shape and quiet failure as RejectInvitation, sent to the accept endpoint.
        /// </summary>
        public async Task AcceptInvitation(ChatInvitation invitation)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/AcceptInvitation", string.Empty));

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("invitationId", invitation.Id.ToString()),

                });

                HttpResponseMessage response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    string contentResponse = await response.Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex) { }
        }

        /// <summary>
        /// The sender is always the current participant, while ParticipantId is the invitee; the
        /// message is posted form-encoded as given. Returns false when the request fails or the
        /// reply is not a success.
        /// </summary>
        public async Task<bool> SendInvitation(int ParticipantId, string message)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/SendInvitation", string.Empty));

                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("participantId", ParticipantId.ToString()),
                    new KeyValuePair<string, string>("message", message),

                });

                HttpResponseMessage response = await client.PostAsync(uri, content);

                if (response.IsSuccessStatusCode)
                {
                    string contentResponse = await response.Content.ReadAsStringAsync();
                }
                return response.IsSuccessStatusCode;
            }
            catch (Exception ex) { return false; }
        }


    }
}
