/*
 * Loads grouped accompanying events and lets the user sign up for or leave one through a confirm
 * dialog. Before a sign-up, the event is checked against the loaded groups: a cap on chosen events
 * of the same category within its group, and no time overlap with any other chosen event. Leaving
 * an event skips both checks. After confirmation the event is sent to AccompanyingEventsREST and
 * its PersonSelection flag is flipped locally.
 */
using FentaNia.Models;
using FentaNia.Resx;
using Acr.UserDialogs;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using ISP.Xamarin.Toolkit;

namespace FentaNia.ViewModels
{
    class AccompanyingEventsViewModel : ViewModelBase
    {
        public ObservableCollection<AccompanyingEventsGroup> accompanyingEventsList = new ObservableCollection<AccompanyingEventsGroup>();
        public ICommand selectEventCommand;

        #region initialization
        public AccompanyingEventsViewModel()
        {
            SelectEventCommand = new Command<AccompanyingEvent>((item) => SelectEvent(item));
            // Not awaited. On failure the list stays empty.
            LoadAccompanyingEventsList();
        }
        #endregion

        #region methods

        private async void LoadAccompanyingEventsList()
        {
            try
            {
                AccompanyingEventsList = await new AccompanyingEventsREST().LoadAccompanyingEventsListAsync();

            }
            catch (Exception)
            {

                return;
            }
        }

        public ObservableCollection<AccompanyingEventsGroup> AccompanyingEventsList
        {
            get
            {
                return this.accompanyingEventsList;
            }
            set { SetProperty(ref this.accompanyingEventsList, value, "AccompanyingEventsList"); }
        }


        public ICommand SelectEventCommand
        {
            get
            {
                return this.selectEventCommand;
            }
            set { SetProperty(ref this.selectEventCommand, value, "SelectEventCommand"); }
        }

        public void SelectEvent(AccompanyingEvent item)
        {
            ConfirmConfig confirmConfig;

            if (!item.PersonSelection)// sprawdzenie wymagań jeśli zapis 
            {
                //1. max1 warsztat na dzień
                foreach (AccompanyingEventsGroup group in AccompanyingEventsList)
                {
                    // Counts the chosen events of item's category within this group only; the
                    // count restarts for each group.
                    int countgroup = 0;
                    foreach (AccompanyingEvent chk in group)
                    {
                        if (chk.Category == item.Category && chk.PersonSelection)
                        {
                            countgroup++;
                        }
                    }

                    // Only the day group that holds item can block it.
                    if (group.Contains(item) && countgroup >= group.MaxSelected)
                    {
                        // Example: with MaxSelected 1 and one chosen event of the same category in
                        // item's group, countgroup is 1, and 1 >= 1, so the alert shows and
                        // nothing is sent.
                        AlertConfig alertConfig;
                        alertConfig = new AlertConfig();
                        alertConfig.Message = "Please note that you can register for 1 roundtable per day";
                        UserDialogs.Instance.Alert(alertConfig);
                        return;
                    }
                
                }

                //2. nie można być jednocześnie w dwóch miejscach
                foreach (var group in AccompanyingEventsList)
                {
                    foreach (var chk in group)
                    {
                        // Skips item itself by Id. Only events that are already chosen can clash.
                        if (item.Id != chk.Id && chk.PersonSelection)
                        {
                            // Two intervals overlap when each starts before the other ends. An
                            // event ending at 10:00 and another starting at 10:00 fail both strict
                            // comparisons, so they are allowed together.
                            if (item.DateTimeStartCompare < chk.DateTimeEndCompare && item.DateTimeEndCompare > chk.DateTimeStartCompare)
                            {
                                AlertConfig alertConfig;
                                alertConfig = new AlertConfig();
                                alertConfig.Message = "Please note that you can not register for 2 working formats that are taking place at the same time";
                                UserDialogs.Instance.Alert(alertConfig);
                                return;
                            }
                        }
                    }
                }
        }   

            // Reached for every removal and for any sign-up that passed both checks.
            confirmConfig = new ConfirmConfig();

            if (!item.PersonSelection)
            {
                confirmConfig.Message = AppLang.CZY_DODAC_IMPREZE;
            }
            else
            {
                confirmConfig.Message = AppLang.CZY_USUNAC_IMPREZE;
            }


            confirmConfig.OkText = AppLang.TAK;
            confirmConfig.CancelText = AppLang.NIE;
            // PersonSelection is read again when the answer arrives, and the flag flips only after
            // the REST call returns.
            confirmConfig.OnAction = async (result) =>
            {
                if (result)
                {
                    var accompanyingEventsRest = new AccompanyingEventsREST();
                    
                    if (!item.PersonSelection)
                    {
                        await accompanyingEventsRest.SelectEvent(item);
                        
                    }
                    else
                    {
                        await accompanyingEventsRest.UnSelectEvent(item);
                    }
                    // The local flip lets later sign-up checks see this choice without reloading
                    // the list.
                    item.PersonSelection = !item.PersonSelection;
                }
            };
            // Shows the dialog and returns at once.
            UserDialogs.Instance.Confirm(confirmConfig);
        }
        #endregion
    }
}
