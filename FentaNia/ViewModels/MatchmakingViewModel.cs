/*
 * Shows meetings grouped into MeetingGroup entries and handles invitations. The list is fetched at
 * construction and again after each accept or reject that MeetingREST answers with OK.
 * ArrangeMeetingCommand pushes the page for creating a new meeting. Reject and accept both ask for
 * confirmation, send the meeting's Id, and report the result in an alert; on any other status the
 * list is left as it was.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    public class MatchmakingViewModel : ViewModelBase
    {
        ObservableCollection<MeetingGroup> meetingList = new ObservableCollection<MeetingGroup>();
        /// <summary>
        /// Must be set before ArrangeMeetingCommand runs, because ArrangeMeeting pushes through it.
        /// </summary>
        public INavigation Navigation { get; set; }


        public ICommand arrangeMeetingCommand;
        public ICommand rejectInvitationCommand;
        public ICommand acceptInvitationCommand;


        public MatchmakingViewModel()
        {
            // Not awaited; the fetched list replaces the empty collection when the call returns.
            LoadMeetingList();

            ArrangeMeetingCommand = new Command
            (() =>
            {
                ArrangeMeeting();
            });

            // Reject and accept take the Meeting from the command parameter and pass it on
            // unchanged.
            RejectInvitationCommand = new Command<Meeting>
            (
                (Meeting item) => { RejectInvitation(item); }
             );


            AcceptInvitationCommand = new Command<Meeting>
            (
                (Meeting item) => { AcceptInvitation(item); }
            );
        }


        private async void LoadMeetingList()
        {
            try
            {
                // A failed fetch is caught and ignored, so the current MeetingList stays shown,
                // including after an accept or reject.
                MeetingList = await new MeetingREST().LoadMeetingsAsync();
            }
            catch (Exception e)
            {
            }
        }

        public ObservableCollection<MeetingGroup> MeetingList
        {
            get { return meetingList; }
            set { SetProperty(ref meetingList, value, "MeetingList"); }
        }

        public ICommand ArrangeMeetingCommand
        {
            get { return arrangeMeetingCommand; }
            set { SetProperty(ref arrangeMeetingCommand, value, "ArrangeMeetingCommand"); }
        }

        public ICommand RejectInvitationCommand
        {
            get { return rejectInvitationCommand; }
            set { SetProperty(ref rejectInvitationCommand, value, "RejectInvitationCommand"); }
        }

        public ICommand AcceptInvitationCommand
        {
            get { return acceptInvitationCommand; }
            set { SetProperty(ref acceptInvitationCommand, value, "AcceptInvitationCommand"); }
        }

        public void ArrangeMeeting()
        {
            // Pushes a new MatchmakingNewMeeting page on every call.
            Navigation.PushAsync(new MatchmakingNewMeeting());
        }

        public void RejectInvitation(Meeting item)
        {
            var config = new ConfirmConfig
            {
                Message = "Are you sure you want to reject this inviation?",
                OkText = Resx.AppLang.TAK,
                CancelText = Resx.AppLang.NIE,
                OnAction = new Action<bool>(async (result) =>
                {
                    // Declining does nothing; only OK reaches MeetingREST.
                    if (result)
                    {
                        MeetingREST meetingREST = new MeetingREST();
                        string status = await meetingREST.RejectInvitation(item.Id);

                        if (status == "OK")
                        {
                            AlertConfig alert = new AlertConfig()
                            {
                                Message = "Invitation has been rejected successfully"
                            };
                            UserDialogs.Instance.Alert(alert);

                            // The whole list is fetched again instead of the item being removed
                            // locally. This reload is not awaited, so the old list shows until it
                            // returns.
                            LoadMeetingList();
                        }
                        else
                        {
                            // Any status other than OK, null included, leaves the list untouched.
                            AlertConfig alert = new AlertConfig()
                            {
                                Message = "Something went wrong. Please try again"
                            };
                            UserDialogs.Instance.Alert(alert);
                        }

                    }
                })
            };
            // Confirm does not wait for the user; the server call runs later in OnAction, once the
            // user answers.
            UserDialogs.Instance.Confirm(config);
        }

        /// <summary>
        /// Follows the same flow as RejectInvitation and differs only in the MeetingREST call and
        /// the message wording.
        /// </summary>
        public void AcceptInvitation(Meeting item)
        {
            var config = new ConfirmConfig
            {
                Message = "Are you sure you want to accept this inviation?",
                OkText = Resx.AppLang.TAK,
                CancelText = Resx.AppLang.NIE,
                OnAction = new Action<bool>(async (result) =>
                {
                    if (result)
                    {
                        MeetingREST meetingREST = new MeetingREST();
                        string status = await meetingREST.AcceptInvitation(item.Id);

                        if (status == "OK")
                        {
                            AlertConfig alert = new AlertConfig()
                            {
                                Message = "Invitation has been accepted successfully"
                            };
                            UserDialogs.Instance.Alert(alert);

                            // As after a rejection, the full list is fetched again without being
                            // awaited.
                            LoadMeetingList();
                        }
                        else
                        {
                            AlertConfig alert = new AlertConfig()
                            {
                                Message = "Something went wrong. Please try again"
                            };
                            UserDialogs.Instance.Alert(alert);
                        }
                    }
                })
            };
            UserDialogs.Instance.Confirm(config);
        }
    }
}
