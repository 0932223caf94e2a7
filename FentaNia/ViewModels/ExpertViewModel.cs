/*
 * Drives the expert screens: experts are fetched when the view model is built, choosing one pushes
 * a detail page bound to this same instance, and a popup takes an hour and a note for a meeting.
 * SaveMeeting needs an hour, asks for confirmation, then sends the expert, hour and note through
 * ExpertREST and closes the popup. CancelMeeting closes the popup without sending. The detail page
 * and the popup share this object as binding context, so a choice made on one is what the next
 * step reads.
 */
using System;
using FentaNia.Models;
using Xamarin.Forms;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;

namespace FentaNia.ViewModels
{
    public class ExpertViewModel : SOLVEVAN.Xamarin.Toolkit.ViewModelBase
    {
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Backing fields for the command properties below; the constructor assigns each one
        /// through its property.
        /// </summary>
        public ICommand addMeetingCommand;
        public ICommand saveMeetingCommand;
        public ICommand cancelMeetingCommand;

        public ObservableCollection<Expert> expertList = new ObservableCollection<Expert>();
        public Expert selectedExpert = new Expert();
        ExpertHour selectedHour;
        string note;

        ArrangeMeetingPopUp meetingPopup;

        public ExpertViewModel()
        {
            AddMeetingCommand = new Command
             (() =>
             {
                 ArrangeMeeting();
             });

            CancelMeetingCommand = new Command
            (() =>
            {
                CancelMeeting();
            });

            SaveMeetingCommand = new Command
            (() =>
            {
                SaveMeeting();
            });

            // Started without being awaited, so the constructor returns while ExpertList is still
            // the empty collection. The fetched list replaces it later, and an exception while
            // loading is caught and ignored, which keeps the earlier list.
            LoadExpertsList();
        }

        private async void LoadExpertsList()
        {
            try
            {
                ExpertList = await new ExpertREST().LoadExpertListAsync();

            }
            catch (Exception e)
            {
            }
        }

        #region Binded properties
        public ObservableCollection<Expert> ExpertList
        {
            get { return expertList; }
            set { SetProperty(ref expertList, value, "ExpertList"); }
        }

        public Expert SelectedExpert
        {
            get { return selectedExpert; }
            set
            {
                SetProperty(ref selectedExpert, value, "SelectedExpert");

                // This check runs on every set, even if the same expert is set again, so any
                // non-null value pushes a fresh ExpertView. Navigation must be assigned before
                // this point or the push fails on null. Setting null only clears the selection.
                if (selectedExpert != null)
                {
                    ExpertView page = new ExpertView();
                    page.BindingContext = this;
                    Navigation.PushAsync(page);
                }
            }
        }

        public ExpertHour SelectedHour
        {
            get { return selectedHour; }
            set
            {
                // Assigned directly instead of through SetProperty, unlike the other bound
                // properties in this class.
                selectedHour = value;
            }
        }

        public string Note
        {
            get { return note; }
            set
            {
                note = value;
            }
        }

        public ICommand AddMeetingCommand
        { 
            get { return addMeetingCommand; }
            set { SetProperty(ref addMeetingCommand, value, "AddMeetingCommand"); }
        }

        public ICommand SaveMeetingCommand
        {
            get { return saveMeetingCommand; }
            set { SetProperty(ref saveMeetingCommand, value, "SaveMeetingCommand"); }
        }

        public ICommand CancelMeetingCommand
        {
            get { return cancelMeetingCommand; }
            set { SetProperty(ref cancelMeetingCommand, value, "CancelMeetingCommand"); }
        }
        #endregion

        public void CancelMeeting()
        {
            PopupNavigation.Instance.PopAsync(true);
        }

        public void SaveMeeting()
        {
            // With no hour chosen, only an alert is shown; the popup stays open and nothing is
            // sent.
            if (SelectedHour == null)
            {
                AlertConfig alert = new AlertConfig() {
                    Message = "Proszę wybrać godzinę spotkania"
                };
                UserDialogs.Instance.Alert(alert);
            }
            else
            {
                var config = new ConfirmConfig
                {
                    Message = "Czy na pewno potwierdzić spotkanie z ekspertem",
                    OkText = Resx.AppLang.TAK,
                    CancelText = Resx.AppLang.NIE,
                    OnAction = new Action<bool>(async (result) =>
                    {
                        // Declining the confirmation does nothing and leaves the popup open for
                        // changes.
                        if (result)
                        {
                            ExpertREST expertREST = new ExpertREST();
                            await expertREST.SaveMeeting(SelectedExpert, SelectedHour, Note);
                            // The popup closes only after the save call completes; if that call
                            // throws, the pop is skipped.
                            await PopupNavigation.Instance.PopAsync(true);

                        }
                    })
                };
                UserDialogs.Instance.Confirm(config);
            }

        }

        public void ArrangeMeeting()
        {
            // The popup gets the save and cancel commands and is bound to this instance, so
            // SaveMeeting reads SelectedHour and Note from the same object. Nothing here resets
            // them, so values from an earlier popup remain.
            meetingPopup = new ArrangeMeetingPopUp(SaveMeetingCommand, CancelMeetingCommand);
            meetingPopup.BindingContext = this;
            PopupNavigation.Instance.PushAsync(meetingPopup,true);
        }
    }
}
