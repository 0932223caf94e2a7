/*
 * Models chat history for display: ChatDateGroup is an observable list of ChatMessage items for
 * one date heading, and each message carries its sender and text plus BackgroundColor and
 * HorizontalOptions, which ChatREST sets after loading according to who sent it.
 */
using System.Drawing;
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    /// <summary>
    /// DateGroup and LastMessageId are filled by ChatREST from the group's messages, the latter
    /// with the Id of the last one; the plain setters raise no change notification.
    /// </summary>
    public class ChatDateGroup : ObservableCollection<ChatMessage>
    {
        int id;
        public int Id { get { return id; } set { id = value; } }

        string dateGroup;
        public string DateGroup { get { return dateGroup; } set { dateGroup = value; } }

        int lastMessageId;
        public int LastMessageId { get { return lastMessageId; } set { lastMessageId = value; } }
    }

    public class ChatMessage : ISP.Xamarin.Toolkit.ViewModelBase
    {
        int id;
        public int Id { get { return id; } set { SetProperty(ref id, value); } }

        string dateGroup;
        public string DateGroup { get { return dateGroup; } set { SetProperty(ref dateGroup, value); } }

        string userFirstName;
        public string UserFirstName { get { return userFirstName; } set { SetProperty(ref userFirstName, value); } }

        string userLastName;
        public string UserLastName { get { return userLastName; } set { SetProperty(ref userLastName, value); } }

        int userId;
        public int UserId { get { return userId; } set { SetProperty(ref userId, value); } }

        string message;
        public string Message { get { return message; } set { SetProperty(ref message, value); } }

        string sendDate;
        public string SendDate { get { return sendDate; } set { SetProperty(ref sendDate, value); } }

        Color backgroundColor;
        public Color BackgroundColor { get { return backgroundColor; } set { SetProperty(ref backgroundColor, value); } }

        /// <summary>
        /// Holds the layout option as text: "Start" for the current participant's own messages and
        /// "End" for everyone else's.
        /// </summary>
        string horizontalOptions;
        public string HorizontalOptions { get { return horizontalOptions; } set { SetProperty(ref horizontalOptions, value); } }
    }
}
