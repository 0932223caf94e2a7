/*
 * Bindable meeting models. MeetingGroup is an observable list of Meeting items with an id and a
 * heading, and each Meeting describes one invitation between an inviting and an invited UserInfo.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System.Collections.ObjectModel;

namespace FentaNia.Models
{
    /// <summary>
    /// Id and Group are plain fields without SetProperty, so changing them after binding raises no
    /// notification; LoadMeetingsAsync sets Group before returning the list.
    /// </summary>
    public class MeetingGroup : ObservableCollection<Meeting>
    {
        int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        string group;
        public string Group
        {
            get { return group; }
            set { group = value; }
        }
    }


    public class Meeting : ViewModelBase
    {
        int id;
        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        UserInfo invitePerson;
        public UserInfo InvitePerson
        {
            get => invitePerson;
            set => SetProperty(ref invitePerson, value);
        }

        UserInfo invitedPerson;
        public UserInfo InvitedPerson
        {
            get => invitedPerson;
            set => SetProperty(ref invitedPerson, value);
        }

        string message;
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        string date;
        public string Date
        {
            get => date;
            set => SetProperty(ref date, value);
        }

        string time;
        public string Time
        {
            get => time;
            set => SetProperty(ref time, value);
        }

        string table;
        public string Table
        {
            get => table;
            set => SetProperty(ref table, value);
        }

        int status;
        public int Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }

        string invitationDate;
        public string InvitationDate
        {
            get => invitationDate;
            set => SetProperty(ref invitationDate, value);
        }

        /// <summary>
        /// True only for Status 1, the status labelled "Invitations for me" when meetings are
        /// loaded, and it is computed from the backing field on each read.
        /// </summary>
        public bool AcceptRejectVisible
        {
            get
            {
                if (status == 1)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the other party: the invited person when App.userinfo is the inviter, otherwise
        /// the inviter. A null InvitePerson makes this read throw.
        /// </summary>
        public UserInfo ParticipantView
        { 
            get
            {
               if (this.InvitePerson.ParticipantId == App.userinfo.ParticipantId)
                   return this.InvitedPerson;
               else
                   return this.InvitePerson;
            }
        }
    }
}
