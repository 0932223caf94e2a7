/*
 * Loads and posts chat messages through the REST service. Both load methods fetch date groups of
 * messages, then walk every message to copy the date heading and last message Id onto its group
 * and to style it by sender, so a change to that styling has to be made in both loops. AddMessage
 * posts a new message as the current participant, and all three methods read App.userinfo, so it
 * must be set first.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    public class ChatREST
    {
        /// <summary>
        /// Fetches a chat's full history; returns the processed groups, an empty collection on a
        /// non-success status, or null when anything throws.
        /// </summary>
        public async Task<ObservableCollection<ChatDateGroup>> LoadChatMessagesAsync(int chatId)
        {
            ObservableCollection<ChatDateGroup> chatItemsList = new ObservableCollection<ChatDateGroup>();

            try
            {
                HttpClient client = new HttpClient();
                // The whole history comes in one reply, so its size is not capped.
                client.MaxResponseContentBufferSize = int.MaxValue;
                string parameters = string.Empty;

                // The chat id is the last path segment, e.g. chat 7 gives
                // .../Chat/GetChatMessages/7 after RestUrlBase.
                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/GetChatMessages/" + chatId.ToString(), parameters));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();

                    chatItemsList = JsonConvert.DeserializeObject<ObservableCollection<ChatDateGroup>>(content);

                    // Each message overwrites its group's DateGroup and LastMessageId, so after
                    // the loop they hold the values of the group's last message; e.g. messages
                    // with Ids 101, 102 and 105 leave LastMessageId 105. An empty group keeps null
                    // and 0.
                    foreach (ChatDateGroup chatItemGroup in chatItemsList)
                    {
                        foreach (ChatMessage chatItem in chatItemGroup)
                        {
                            chatItemGroup.DateGroup = chatItem.DateGroup;
                            chatItemGroup.LastMessageId = chatItem.Id;

                            // Own messages get RGB (231, 242, 251) and Start, others RGB (245,
                            // 245, 247) and End; FromArgb with three values gives a fully opaque
                            // color.
                            if (chatItem.UserId == App.userinfo.ParticipantId)
                            {
                                chatItem.BackgroundColor = Color.FromArgb(231, 242, 251);
                                chatItem.HorizontalOptions = "Start";
                            }
                            else
                            {
                                chatItem.BackgroundColor = Color.FromArgb(245, 245, 247);
                                chatItem.HorizontalOptions = "End";
                            }
                            
                        }

                    }
                        

                }

                return chatItemsList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Passes lastMessageId along with the chat id, applies the same grouping and styling as
        /// LoadChatMessagesAsync and gives the same empty or null results on failure.
        /// </summary>
        public async Task<ObservableCollection<ChatDateGroup>> LoadLastChatMessagesAsync(int chatId, int lastMessageId)
        {
            ObservableCollection<ChatDateGroup> chatItemsList = new ObservableCollection<ChatDateGroup>();

            try
            {
                HttpClient client = new HttpClient();
                // However many messages came since the last one, they come in one reply.
                client.MaxResponseContentBufferSize = int.MaxValue;
                string parameters = string.Empty;

                // Both ids share one path segment joined by "<:>", e.g. chat 7 and last message
                // 120 give .../Chat/GetLastChatMessages/7<:>120.
                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/GetLastChatMessages/" + chatId.ToString() + "<:>" + lastMessageId.ToString(), parameters));
                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();

                    chatItemsList = JsonConvert.DeserializeObject<ObservableCollection<ChatDateGroup>>(content);

                    foreach (ChatDateGroup chatItemGroup in chatItemsList)
                    {
                        foreach (ChatMessage chatItem in chatItemGroup)
                        {
                            chatItemGroup.DateGroup = chatItem.DateGroup;
                            chatItemGroup.LastMessageId = chatItem.Id;

                            if (chatItem.UserId == App.userinfo.ParticipantId)
                            {
                                chatItem.BackgroundColor = Color.FromArgb(231, 242, 251);
                                chatItem.HorizontalOptions = "Start";
                            }
                            else
                            {
                                chatItem.BackgroundColor = Color.FromArgb(245, 245, 247);
                                chatItem.HorizontalOptions = "End";
                            }
                                
                        }

                    }


                }

                return chatItemsList;

            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Posts a message as the current participant; returns false when the request fails or the
        /// reply is not a success, so a message that was not sent is reported.
        /// </summary>
        public async Task<bool> AddMessage(int chatId, string message)
        {
            try
            {
                HttpClient client = new HttpClient();
                client.MaxResponseContentBufferSize = 256000;

                Uri uri = new Uri(string.Format(App.RestUrlBase + "Chat/AddMessage", string.Empty));

                // The chat id, the current participant as personId and the text are sent as form
                // fields, which FormUrlEncodedContent escapes.
                var content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("chatId", chatId.ToString()),
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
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
