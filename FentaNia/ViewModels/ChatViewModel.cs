/*
 * Shows and sends chat messages for one invitation, grouped by date. The constructor loads the
 * whole chat and starts a five-second timer. Each tick fetches the messages after lastMessageId
 * and merges them into the groups already shown. lastMessageId is the state shared by the full
 * load, the polling and the merge, and each of them moves it forward. Sending a message reloads
 * the whole list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Plugin.FirebasePushNotification;
using SOLVEVAN.Xamarin.Toolkit;

using Xamarin.Forms;
using Acr.UserDialogs;


using FentaNia.Models;
using FentaNia;
using FentaNia.Resx;

using System.Timers;


namespace FentaNia.ViewModels
{
    class ChatViewModel :ViewModelBase
    {
      
        ChatInvitation invitation;

        public ChatViewModel(ChatInvitation invitation)
        {
            this.invitation = invitation;

            AddMessage = new Command<string>(message =>
            {
                AddOneMessage(message);
            });

            LoadChatList();

            // The load is dispatched to the main thread before chatActive is checked, so even the
            // last tick still schedules one load. Returning false stops the timer.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {             
                    LoadLastMessagesList();
                });

                if (chatActive)
                {
                    
                    return true;
                }
                else return false;
            });
        }
     
        private ObservableCollection<ChatDateGroup> chatList = new ObservableCollection<ChatDateGroup>();
        public ObservableCollection<ChatDateGroup> ChatList
        {
            get { return chatList; }
            set { SetProperty(ref chatList, value); }
        }

        private int chatId;
        public int ChatId
        {
            get { return chatId; }
            set { SetProperty(ref chatId, value); }
        }

        /// <summary>
        /// Read by the timer on every tick; while it is true, polling keeps repeating.
        /// </summary>
        public bool chatActive = true;

        private string message;
        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value); }
        }

        /// <summary>
        /// Id of the newest message shown, passed to the server so only later messages come back.
        /// </summary>
        private int lastMessageId;
        
        public ICommand addMessage;
        public ICommand AddMessage
        {
            get { return addMessage; }
            set { SetProperty(ref addMessage, value); }
        }

        /// <summary>
        /// Null or empty text is ignored. After a successful send, the entry is cleared and the
        /// full chat is reloaded rather than merged.
        /// </summary>
        public async void AddOneMessage(string message)
        {
            if ((message != null) && (message != string.Empty))
            {
                ChatREST chatRest = new ChatREST();
                // A message that was not sent stays in the entry, so it can be sent again.
                if (!await chatRest.AddMessage(invitation.Id, message))
                {
                    UserDialogs.Instance.Alert(new AlertConfig() { Message = "Błąd połączenia. Spróbuj ponownie." });
                    return;
                }
                Message = "";
                LoadChatList();
            }
        }

        private async void LoadChatList()
        {
            try
            {
                ChatList = await new ChatREST().LoadChatMessagesAsync(invitation.Id);
                // With no groups the index is -1, the exception is caught, and lastMessageId keeps
                // its previous value.
                lastMessageId = ChatList[ChatList.Count - 1].LastMessageId;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The merge changes the existing groups and chatList in place instead of replacing
        /// ChatList, so only the added items raise collection changes. Any failure is swallowed and
        /// the next tick tries again.
        /// </summary>
        private async void LoadLastMessagesList()
        {

            try
            {
                ChatREST chatRest = new ChatREST();
                ObservableCollection<ChatDateGroup> newDateGroups;
                newDateGroups = await chatRest.LoadLastChatMessagesAsync(invitation.Id, lastMessageId);
                foreach (ChatDateGroup dateGroup in newDateGroups)
                {
                    foreach(ChatDateGroup oldChat in chatList)
                    {
                        // New messages join the date group already shown for their date.
                        if(oldChat.DateGroup == dateGroup.DateGroup)
                        {
                            foreach (ChatMessage chatMessage in dateGroup)
                            {
                                oldChat.Add(chatMessage);
                                // After the loop, this holds the Id of the last message appended
                                // to that group.
                                lastMessageId = chatMessage.Id;
                            }
                        }
                    }
                    // Messages from a date not shown yet come as a new date group.
                    if (!chatList.Any(oldChat => oldChat.DateGroup == dateGroup.DateGroup))
                    {
                        chatList.Add(dateGroup);
                        lastMessageId = dateGroup.LastMessageId;
                    }
                }

            }
            catch (Exception)
            {

            }
        }


    }
}
