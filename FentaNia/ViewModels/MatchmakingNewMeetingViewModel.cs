/*
 * Lets the user pick a participant and send a meeting invitation. Participants are loaded at
 * construction, and choosing one pushes a ParticipantView bound to this instance.
 * ShowInvitationCommand starts fetching dates and that participant's hours, then opens an
 * AddNewMeetingPopUp. SendInvitation needs both a date and an hour and sends the participant id,
 * both picker values and the message through MeetingREST. It acts on the returned status: OK
 * closes the popup, NO_TABLES reloads hours and keeps it open, and anything else closes it with an
 * error alert.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using System.ComponentModel;
using Coffee.Models;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using Rg.Plugins.Popup.Services;
using SOLVEVAN.Xamarin.Toolkit;
using FentaNia.Models;

namespace FentaNia.ViewModels
{
    public class MatchmakingNewMeetingViewModel : ViewModelBase
    {
        private ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();
        public ObservableCollection<PickerValueDictionary> dates = new ObservableCollection<PickerValueDictionary>();
        public ObservableCollection<PickerValueDictionary> hours = new ObservableCollection<PickerValueDictionary>();

        public INavigation Navigation { get; set; }

        public UserInfo selectedParticipant = new UserInfo();
        PickerValueDictionary selectedDate;
        PickerValueDictionary selectedHour;
        string message;

        /// <summary>
        /// The participant the invitation is sent to. ShowInvitationPopup sets it, and it is kept
        /// apart from SelectedParticipant, which drives page navigation.
        /// </summary>
        private UserInfo inviteParticipant = new UserInfo();

        AddNewMeetingPopUp invitationPopUp;

        public ICommand showInvitationCommand;
        public ICommand cancelInvitationCommand;
        public ICommand sendInvitationCommand;

        public MatchmakingNewMeetingViewModel()
        {
            // The command parameter is the UserInfo to invite, passed on unchanged to
            // ShowInvitationPopup.
            ShowInvitationCommand = new Command<UserInfo>
                (
                    (UserInfo item) => { ShowInvitationPopup(item); }
                );

            CancelInvitationCommand = new Command
             (() =>
             {
                 CancelInvitation();
             });

            SendInvitationCommand = new Command
            (() =>
            {
                SendInvitation();
            });

            LoadParticipantList();

        }


        private async void LoadParticipantList()
        {
            try
            {
                ParticipantList = await new MeetingREST().LoadParticipantListAsync();
            }
            catch (Exception e)
            {
            }
        }

        private async void LoadHoursList(UserInfo invitedParticipant)
        {
            try
            {
                // Hours depend on the invited participant's ParticipantId, so they are fetched
                // again for each popup and after a NO_TABLES reply. A failed call keeps the
                // previous Hours.
                Hours = await new MeetingREST().LoadHoursListAsync(invitedParticipant.ParticipantId);
            }
            catch (Exception e)
            {
            }
        }

        private async void LoadDatesList()
        {
            try
            {
                // Dates do not depend on the participant, yet they are fetched again every time
                // the popup opens; a failed call keeps the previous Dates.
                Dates = await new MeetingREST().LoadDatesListAsync();
            }
            catch (Exception e)
            {
            }
        }

        #region Bindable Properties
        public ObservableCollection<UserInfo> ParticipantList
        {
            get { return participantList; }
            set { SetProperty(ref participantList, value, "ParticipantList"); }
        }

        public ObservableCollection<PickerValueDictionary> Dates
        {
            get { return dates; }
            set { SetProperty(ref dates, value, "Dates"); }
        }

        public ObservableCollection<PickerValueDictionary> Hours
        {
            get { return hours; }
            set { SetProperty(ref hours, value, "Hours"); }
        }

        public UserInfo SelectedParticipant
        {
            get { return selectedParticipant; }
            set
            {
                SetProperty(ref selectedParticipant, value, "SelectedParticipant");

                // This check runs on every set with a non-null value and pushes a fresh
                // ParticipantView each time. Navigation must already be assigned, or the push
                // fails on null.
                if (selectedParticipant != null)
                {
                    ParticipantView page = new ParticipantView();
                    page.BindingContext = this;
                    Navigation.PushAsync(page);
                }
            }
        }

        public PickerValueDictionary SelectedDate
        {
            get { return selectedDate; }
            set
            {
                SetProperty(ref selectedDate, value, "SelectedDate");
            }
        }

        public PickerValueDictionary SelectedHour
        {
            get { return selectedHour; }
            set
            {
                SetProperty(ref selectedHour, value, "SelectedHour");
            }
        }

        public string Message
        {
            get { return message; }
            set { SetProperty(ref message, value, "Message"); }
        }

        public ICommand ShowInvitationCommand
        {
            get { return showInvitationCommand; }
            set { SetProperty(ref showInvitationCommand, value, "ShowInvitationCommand"); }
        }

        public ICommand CancelInvitationCommand
        {
            get { return cancelInvitationCommand; }
            set { SetProperty(ref cancelInvitationCommand, value, "CancelInvitationCommand"); }
        }

        public ICommand SendInvitationCommand
        {
            get { return sendInvitationCommand; }
            set { SetProperty(ref sendInvitationCommand, value, "SendInvitationCommand"); }
        }
        #endregion

        public void ShowInvitationPopup(UserInfo userInfo)
        {
            // Neither load is awaited, so the popup opens while Dates and Hours still hold their
            // earlier contents, and each list changes when its call completes.
            LoadDatesList();
            LoadHoursList(userInfo);

            // Stored for SendInvitation, which reads its ParticipantId and may reload hours for
            // it.
            inviteParticipant = userInfo;

            invitationPopUp = new AddNewMeetingPopUp();
            invitationPopUp.BindingContext = this;
            PopupNavigation.Instance.PushAsync(invitationPopUp, true);
        }

        public void CancelInvitation()
        {
            // Closes the topmost popup without sending; the chosen date, hour and message stay
            // set.
            PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Both pickers must have a value before sending; without one the user is asked to choose
        /// and the popup stays open.
        /// </summary>
        public async void SendInvitation()
        {
            if (SelectedDate == null || SelectedHour == null)
            {
                AlertConfig alert = new AlertConfig()
                {
                    Message = "Please choose the date and hour of the meeting"
                };
                UserDialogs.Instance.Alert(alert);
                return;
            }


            //wysłanie invitation
            MeetingREST meetingREST = new MeetingREST();
            // Sends the Val of each chosen entry along with Message, which is still null if the
            // user never set it.
            string status = await meetingREST.SendInvitation(inviteParticipant.ParticipantId, SelectedDate.Val, SelectedHour.Val, Message);

            // Status strings are compared exactly. OK shows a success alert and closes the popup.
            if (status == "OK")
            {
                AlertConfig alert = new AlertConfig()
                {
                    Message = "Invitation has been sent successfully"
                };
                UserDialogs.Instance.Alert(alert);
                await PopupNavigation.Instance.PopAsync(true);
            }
            else if (status == "NO_TABLES")
            {
                // NO_TABLES keeps the popup open and refreshes Hours for the same participant so
                // another hour can be chosen; SelectedHour is not cleared.
                AlertConfig alert = new AlertConfig()
                {
                    Message = "There are no available tables on selected hour. Please change hour"
                };
                UserDialogs.Instance.Alert(alert);
                LoadHoursList(inviteParticipant);
            }
            else
            {
                // Any other status, null included, shows a general error and closes the popup.
                AlertConfig alert = new AlertConfig()
                {
                    Message = "Something went wrong. Please try again later"
                };
                UserDialogs.Instance.Alert(alert);
                await PopupNavigation.Instance.PopAsync(true);
            }
        }

    }

}
