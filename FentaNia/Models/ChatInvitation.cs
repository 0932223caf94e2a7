/*
 * Models chat invitations for display: a ChatInvitationGroup is an observable list of
 * ChatInvitation items under one heading, and each invitation exposes computed properties that
 * depend on the logged-in participant in App.userinfo. ChatInvitationREST fills the groups and
 * their headings from the server reply, reading Status values 0, 1 and 2.
 */
using System.Net.Http;
using System.Collections.ObjectModel;
using System.Net.Http.Headers;
using FentaNia.Resx;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    /// <summary>
    /// Id and InvitationGroup use plain setters, so unlike the invitation properties they raise no
    /// change notification.
    /// </summary>
    public class ChatInvitationGroup : ObservableCollection<ChatInvitation>
    {
        int id;
        public int Id { get { return id; } set { id = value; } }

        string invitationGroup;
        public string InvitationGroup { get { return invitationGroup; } set { invitationGroup = value; } }
    }

    public class ChatInvitation : ISP.Xamarin.Toolkit.ViewModelBase
    {
        int id;
        public int Id { get { return id; } set { SetProperty(ref id, value); } }

        int status;
        public int Status { get { return status; } set { SetProperty(ref status, value); } }

        string message;
        public string Message { get { return message; } set { SetProperty(ref message, value); } }

        Coffee.Models.UserInfo chatOwner;
        public Coffee.Models.UserInfo ChatOwner { get { return chatOwner; } set { SetProperty(ref chatOwner, value); } }

        Coffee.Models.UserInfo participant;
        public Coffee.Models.UserInfo Participant { get { return participant; } set { SetProperty(ref participant, value); } }

        string invitationDate;
        public string InvitationDate { get { return invitationDate; } set { SetProperty(ref invitationDate, value); } }

        /// <summary>
        /// True only for a pending invitation (Status 1) that someone else owns, so accept and
        /// reject are offered only to the invitee; for example, Status 1 with owner 12 shows them
        /// to participant 30 but not to participant 12.
        /// </summary>
        public bool AcceptRejectVisible
        {
            get
            {
                if (status == 1 && chatOwner.ParticipantId != App.userinfo.ParticipantId)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        /// <summary>
        /// Picks the other side of the chat: the invitee when the current participant owns the
        /// chat, otherwise the owner.
        /// </summary>
        public Coffee.Models.UserInfo ParticipantView
        {
            get
            {
                if (ChatOwner.ParticipantId == App.userinfo.ParticipantId)
                {
                    return Participant;
                }
                else
                {
                    return ChatOwner;
                }

            }
        }
    }
}
