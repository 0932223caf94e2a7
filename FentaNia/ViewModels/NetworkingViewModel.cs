using Acr.UserDialogs;
using Coffee.Models;
using FentaNia.Models;
using Rg.Plugins.Popup.Services;
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    /// <summary>
    /// The Networking page: chat invitations (accept, reject, open an active chat), favourite
    /// participants and the participants open to chat (star one, or pick one to invite).
    /// </summary>
    public class NetworkingViewModel : ViewModelBase
    {
        public INavigation Navigation { get; set; }

        ObservableCollection<ChatInvitationGroup> chatInvitationList = new ObservableCollection<ChatInvitationGroup>();
        ObservableCollection<UserInfo> favouriteList = new ObservableCollection<UserInfo>();
        ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();
        ChatInvitation selectedChatParticipant;
        UserInfo selectedParticipant;

        /// <summary>
        /// The participant whose invitation popup is open.
        /// </summary>
        UserInfo inviteParticipant;

        public NetworkingViewModel()
        {
            AcceptInvitationCommand = new Command<ChatInvitation>(item => Confirm(Resx.AppLang.CZY_ZAAKCEPTOWAC_ZAPROSZENIE_CHAT, () => new ChatInvitationREST().AcceptInvitation(item)));
            RejectInvitationCommand = new Command<ChatInvitation>(item => Confirm(Resx.AppLang.CZY_ODRZUCIC_ZAPROSZENIE_CHAT, () => new ChatInvitationREST().RejectInvitation(item)));
            AddToFavoriteCommand = new Command<UserInfo>(item => Confirm(item.IsFavourite ? Resx.AppLang.CZY_USUNAC_UCZESTNIK_ULUBIONE : Resx.AppLang.CZY_DODAC_UCZESTNIK_ULUBIONE,
                () => item.IsFavourite ? new FavoriteREST().RemoveParticipantFromFavorite(item) : new FavoriteREST().AddParticipantToFavorite(item)));
            CancelInvitationCommand = new Command(() => PopupNavigation.Instance.PopAsync(true));
            SendInvitationCommand = new Command<string>(message => SendInvitation(message));

            LoadLists();
        }

        /// <summary>
        /// Loads the invitations (grouped by their status for this participant), the favourite
        /// participants and the participants open to chat.
        /// </summary>
        private async void LoadLists()
        {
            ChatInvitationList = await new ChatInvitationREST().LoadChatInvitationsAsync();
            FavouriteList = await new ParticipantRest().LoadFavouriteParticipantListAsync();
            ParticipantList = await new ParticipantRest().LoadChatParticipantListAsync();
        }

        /// <summary>
        /// Asks the question, then on yes runs the call and reloads every list.
        /// </summary>
        private void Confirm(string question, Func<System.Threading.Tasks.Task> call)
        {
            UserDialogs.Instance.Confirm(new ConfirmConfig
            {
                Message = question,
                OkText = Resx.AppLang.TAK,
                CancelText = Resx.AppLang.NIE,
                OnAction = async (result) =>
                {
                    if (result)
                    {
                        await call();
                        LoadLists();
                    }
                }
            });
        }

        private async void SendInvitation(string message)
        {
            // An invitation that was not sent keeps the popup open with its message.
            if (!await new ChatInvitationREST().SendInvitation(inviteParticipant.ParticipantId, message))
            {
                UserDialogs.Instance.Alert(new AlertConfig { Message = "Błąd połączenia. Spróbuj ponownie." });
                return;
            }
            await PopupNavigation.Instance.PopAsync(true);
            LoadLists();
        }

        public ObservableCollection<ChatInvitationGroup> ChatInvitationList
        {
            get { return chatInvitationList; }
            set { SetProperty(ref chatInvitationList, value); }
        }

        public ObservableCollection<UserInfo> FavouriteList
        {
            get { return favouriteList; }
            set { SetProperty(ref favouriteList, value); }
        }

        public ObservableCollection<UserInfo> ParticipantList
        {
            get { return participantList; }
            set { SetProperty(ref participantList, value); }
        }

        /// <summary>
        /// Choosing an active chat (status 0) opens it.
        /// </summary>
        public ChatInvitation SelectedChatParticipant
        {
            get { return selectedChatParticipant; }
            set
            {
                SetProperty(ref selectedChatParticipant, value);
                if (value != null && value.Status == 0)
                    Navigation.PushAsync(new ChatView(value));
            }
        }

        /// <summary>
        /// Choosing a participant opens the chat invitation popup for them.
        /// </summary>
        public UserInfo SelectedParticipant
        {
            get { return selectedParticipant; }
            set
            {
                SetProperty(ref selectedParticipant, value);
                if (value != null)
                {
                    inviteParticipant = value;
                    PopupNavigation.Instance.PushAsync(new AddInvitationPopUp { BindingContext = this });
                }
            }
        }

        public ICommand AcceptInvitationCommand { get; set; }
        public ICommand RejectInvitationCommand { get; set; }
        public ICommand AddToFavoriteCommand { get; set; }
        public ICommand CancelInvitationCommand { get; set; }
        public ICommand SendInvitationCommand { get; set; }
    }
}
