/*
 * Backs the conference programme and the personal calendar screens. The constructor wires the
 * commands, then starts a fire-and-forget load that fills ProgramDayList and copies the first five
 * days into Day1 to Day5. Setting SelectedEvent or SelectedAbstract to a non-null value fetches
 * details and pushes a detail page bound to this same instance, so list and detail pages share its
 * state. Tab changes parse a string index into ActiveTab, and the day colour and visibility
 * getters are derived from it. A favourite toggle runs a confirm dialog, then a REST call, then
 * updates the matching events in every loaded day.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace FentaNia.ViewModels
{
    public class ConferenceProgrammeViewModel : SOLVEVAN.Xamarin.Toolkit.ViewModelBase
    {
        public Xamarin.Forms.INavigation Navigation
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for ProgramDayList. It starts as an empty collection, so AddToFavorite's
        /// loops and bindings have a non-null list before a load finishes; the loaders replace it
        /// with the REST result.
        /// </summary>
        public ObservableCollection<Models.ProgrammeDay> programDayList = new ObservableCollection<Models.ProgrammeDay>();

        /// <summary>
        /// Backing fields for Day1 to Day5. Each stays null until a load returns at least that many
        /// days.
        /// </summary>
        public Models.ProgrammeDay day1;
        public Models.ProgrammeDay day2;
        public Models.ProgrammeDay day3;
        public Models.ProgrammeDay day4;
        public Models.ProgrammeDay day5;
        bool day1Visible = true;

        /// <summary>
        /// Starts as an empty event so SelectedEventChairs and AddAbstractToFavoriteCommand have an
        /// object before any selection. A field initialiser bypasses the SelectedEvent setter, so
        /// no event load runs at construction.
        /// </summary>
        public Models.EventPoint selectedEvent = new Models.EventPoint();

        /// <summary>
        /// Likewise an empty abstract; as a field initialiser it does not start LoadOneAbstract.
        /// </summary>
        public Models.Abstract selectedAbstract = new Models.Abstract();

        /// <summary>
        /// myCalendarView chooses what is loaded: true loads the current user's calendar, false the
        /// full conference programme. The load is async void, so the constructor returns before any
        /// day is filled and the caller never sees a failure.
        /// </summary>
        public ConferenceProgrammeViewModel(bool myCalendarView = false)
        {
            ChangeTab = new Xamarin.Forms.Command<string>(activeTab =>
            {
                ChangeTabFunction(activeTab);
            });

            // Bound to an event's favourite button; the tapped EventPoint arrives as the command
            // parameter.
            AddToFavoriteCommand = new Xamarin.Forms.Command<Models.EventPoint>(item =>
            {
                AddToFavorite(item);
            });

            // The abstract stars of the session view go through the Abstracts page's own favourite
            // code, over the session's abstracts.
            AddAbstractToFavoriteCommand = new Xamarin.Forms.Command<Models.Abstract>(item =>
            {
                // Each tap builds a new temporary view model from a copy of the selected event's
                // abstract list. A null AbstractList makes the ObservableCollection constructor
                // throw ArgumentNullException.
                new AbstractViewModel(false) { AbstractList = new ObservableCollection<Models.Abstract>(SelectedEvent.AbstractList) }.AddToFavorite(item);
            });

            if(myCalendarView)                            // MY CALENDAR
            {
                LoadMyCalendarList();
            }
            else                                         // CONFERENCE CALENDAR
            {
                LoadProgrammeList();
            }

        }

        /// <summary>
        /// The getter builds a new Command each time it is read, and the bound string is passed to
        /// OpenBrowser.
        /// </summary>
        public ICommand URLClick => new Xamarin.Forms.Command<string>(Utils.URLLauncher.OpenBrowser);

        /// <summary>
        /// load Program list - conference
        /// </summary>
        private async void LoadProgrammeList()
        {
            // Any exception from the request or the loop is caught and dropped, leaving the list
            // and the Day properties as they were.
            try
            {
                Models.ConferenceProgrammeREST programmeRest = new Models.ConferenceProgrammeREST();

                // A null result makes the Count read below throw, and the catch swallows it.
                programDayList= await programmeRest.LoadProgramDayListAsync();

                // Maps list positions onto the fixed Day properties, index i - 1 into Day i. With
                // three days returned, Day1 to Day3 are set and Day4 and Day5 keep their prior
                // values. With seven, days six and seven match no case and exist only in
                // ProgramDayList. An empty list leaves every Day untouched.
                for (int i = 1; i <= programDayList.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            Day1 = programDayList[i - 1];
                            continue;
                        case 2:
                            Day2 = programDayList[i - 1];
                            continue;
                        case 3:
                            Day3 = programDayList[i - 1];
                            continue;
                        case 4:
                            Day4 = programDayList[i - 1];
                            continue;
                        case 5:
                            Day5 = programDayList[i - 1];
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Load My Calendar - conference user
        /// </summary>
        private async void LoadMyCalendarList()
        {
            try
            {
                // Same flow as LoadProgrammeList, but it loads only the calendar of the current
                // user.
                Models.ConferenceProgrammeREST programmeRest = new Models.ConferenceProgrammeREST();

                // As in the programme load, a null result makes the Count read below throw, and
                // the catch swallows it.
                programDayList = await programmeRest.LoadMyCalendarListAsync();

                // Same position mapping: a calendar with two days sets only Day1 and Day2, which
                // leaves Day3 to Day5 null on a fresh instance.
                for (int i = 1; i <= programDayList.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            Day1 = programDayList[i - 1];
                            continue;
                        case 2:
                            Day2 = programDayList[i - 1];
                            continue;
                        case 3:
                            Day3 = programDayList[i - 1];
                            continue;
                        case 4:
                            Day4 = programDayList[i - 1];
                            continue;
                        case 5:
                            Day5 = programDayList[i - 1];
                            continue;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// load one event from API
        /// </summary>
        private async void LoadOneEvent(int EventId)
        {
            try
            {
                // Called from the SelectedEvent setter with the new event's Id, so SelectedEvent
                // below is already the event that was chosen.
                Models.AbstractREST abstractRest = new Models.AbstractREST();

                // Stores the session's abstracts on the selected event object itself. The detail
                // page and AddAbstractToFavoriteCommand read them from there.
                SelectedEvent.AbstractList = await abstractRest.LoadAbstractsFromSessionAsync(EventId);

                var view = new EventPointView();
                // The detail page binds to this view model rather than to the event. It reads
                // SelectedEvent, SelectedEventChairs and the favourite commands from the shared
                // state.
                view.BindingContext = this;

                // The owning page must assign Navigation before any selection. Otherwise this line
                // throws, the catch hides it and no page appears. The push is not awaited.
                Navigation.PushAsync(view);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// load one abstract from API
        /// </summary>
        private async void LoadOneAbstract(int AbstractId)
        {
            try
            {
                Models.AbstractREST abstractRest = new Models.AbstractREST();

                // Writes the field, not SelectedAbstract. Going through the setter would call
                // LoadOneAbstract again with the same Id, so the fetch and push would repeat
                // without end.
                selectedAbstract = await abstractRest.LoadOneAbstractAsync(AbstractId);

                var view = new AbstractView();
                // As with events, the abstract page shares this view model and reads
                // SelectedAbstract from it.
                view.BindingContext = this;

                // Not awaited. A null Navigation throws into the catch, and nothing is shown.
                Navigation.PushAsync(view);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Property
        /// </summary>
        public ObservableCollection<Models.ProgrammeDay> ProgramDayList
        {
            get
            {
                return this.programDayList;
            }
            set
            {
                SetProperty(ref this.programDayList, value);
            }
        }

        public Models.ProgrammeDay Day1
        {
            get
            {
                return this.day1;
            }
            set
            {
                SetProperty(ref this.day1, value);
            }
        }
        public Models.ProgrammeDay Day2
        {
            get
            {
                return this.day2;
            }
            set
            {
                SetProperty(ref this.day2, value);
            }
        }
        public Models.ProgrammeDay Day3
        {
            get
            {
                return this.day3;
            }
            set
            {
                SetProperty(ref this.day3, value);
            }
        }
        public Models.ProgrammeDay Day4
        {
            get
            {
                return this.day4;
            }
            set
            {
                SetProperty(ref this.day4, value);
            }
        }
        public Models.ProgrammeDay Day5
        {
            get
            {
                return this.day5;
            }
            set
            {
                SetProperty(ref this.day5, value);
            }
        }

        /// <summary>
        /// Selected event point
        /// </summary>
        public Models.EventPoint SelectedEvent
        {
            get
            {
                return this.selectedEvent;
            }
            set
            {
                SetProperty(ref this.selectedEvent, value);
                // The load and page push run on every non-null assignment, because the SetProperty
                // result is not checked. Assigning null only clears the selection and opens
                // nothing.
                if (selectedEvent != null)
                {
                    LoadOneEvent(selectedEvent.Id);
                }
            }
        }

        /// <summary>
        /// label, for selected event
        /// </summary>
        public string SelectedEventChairs
        {
            get
            {

                if(selectedEvent != null)
                {
                    // Builds a comma-separated label that carries the "Chairs: " prefix once.
                    // Example: chairs named A and B give "Chairs: A, B"; an event with no chairs
                    // gives an empty string.
                    string chairStr = string.Empty;

                    foreach (Coffee.Models.UserInfo chair in selectedEvent.ChairmanList)
                    {
                            // chairStr is empty only before the first chair is added, so this test
                            // decides whether the prefix or a separator is written.
                            if (chairStr != string.Empty)
                            {
                                chairStr += ", " + chair.FullName;
                            }
                            else
                            {
                                chairStr += "Chairs: " + chair.FullName;
                            }
                        }

                    return chairStr;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Selected abstract
        /// </summary>
        public Models.Abstract SelectedAbstract
        {
            get
            {
                return this.selectedAbstract;
            }
            set
            {
                SetProperty(ref this.selectedAbstract, value);
                // A non-null abstract triggers a fetch of its full record by Id and opens the
                // abstract page; null opens nothing.
                if (selectedAbstract != null)
                {
                    LoadOneAbstract(selectedAbstract.Id);
                }
            }
        }

        public ICommand addToFavoriteCommand;
        public ICommand AddToFavoriteCommand
        {
            get
            {
                return addToFavoriteCommand;
            }
            set
            {
                SetProperty(ref addToFavoriteCommand, value);
            }
        }

        /// <summary>
        /// Get-only; assigned once in the constructor.
        /// </summary>
        public ICommand AddAbstractToFavoriteCommand { get; }

        /// <summary>
        /// Zero-based index of the selected day tab. It defaults to 0, so the first day shows
        /// before any tab is tapped.
        /// </summary>
        int activeTab;
        public int ActiveTab
        {
            get
            {
                return (this.activeTab);
            }
            set
            {
                SetProperty(ref this.activeTab, value);
            }
        }

        Xamarin.Forms.Color day1TextColor;
        public Xamarin.Forms.Color Day1TextColor
        {
            get
            {
                // The colour getters ignore their backing fields and derive from activeTab. The
                // active tab gets "#06091a" text on an "#e4a84c" background, and the others get
                // white text on "#06091a". Example: with activeTab 1, only Day2's pair takes the
                // active colours.
                if (activeTab==0) return Xamarin.Forms.Color.FromHex("#06091a");
                return Xamarin.Forms.Color.FromHex("#FFFFFF");
            }
            set
            {
                SetProperty(ref this.day1TextColor, value);
            }
        }

        Xamarin.Forms.Color day1BgColor;
        public Xamarin.Forms.Color Day1BgColor
        {
            get
            {
                if (activeTab == 0) return Xamarin.Forms.Color.FromHex("#e4a84c");
                return Xamarin.Forms.Color.FromHex("#06091a");
            }
            set
            {
                SetProperty(ref this.day1BgColor, value);
            }
        }

        Xamarin.Forms.Color day2TextColor;
        public Xamarin.Forms.Color Day2TextColor
        {
            get
            {
                if (activeTab == 1) return Xamarin.Forms.Color.FromHex("#06091a");
                return Xamarin.Forms.Color.FromHex("#FFFFFF");
            }
            set
            {
                SetProperty(ref this.day2TextColor, value);
            }
        }

        Xamarin.Forms.Color day2BgColor;
        public Xamarin.Forms.Color Day2BgColor
        {
            get
            {
                if (activeTab == 1) return Xamarin.Forms.Color.FromHex("#e4a84c");
                return Xamarin.Forms.Color.FromHex("#06091a");
            }
            set
            {
                SetProperty(ref this.day2BgColor, value);
            }

        }
        bool day2Visible;


        Xamarin.Forms.Color day3TextColor;

        public Xamarin.Forms.Color Day3TextColor
        {
            get
            {
                if (activeTab == 2) return Xamarin.Forms.Color.FromHex("#06091a");
                return Xamarin.Forms.Color.FromHex("#FFFFFF");
            }
            set
            {
                SetProperty(ref this.day3TextColor, value);
            }
        }

        Xamarin.Forms.Color day3BgColor;

        public Xamarin.Forms.Color Day3BgColor
        {
            get
            {
                if (activeTab == 2) return Xamarin.Forms.Color.FromHex("#e4a84c");
                return Xamarin.Forms.Color.FromHex("#06091a");
            }
            set
            {
                SetProperty(ref this.day3BgColor, value);
            }
        }
        bool day3Visible;

        public bool Day1Visible
        {
            get
            {
                // Visibility depends only on ActiveTab. Exactly one of the three day panels is
                // visible for 0, 1 or 2, and none for any other value.
                if (this.ActiveTab == 0) return true;
                else return false;
            }
            set
            {
                SetProperty(ref this.day1Visible, value);
            }
        }
        public bool Day2Visible
        {
            get
            {
                if (this.ActiveTab== 1) return true;
                else return false;
            }
            set
            {
                SetProperty(ref this.day2Visible, value);
            }
        }
        public bool Day3Visible
        {
            get
            {
                if (this.ActiveTab== 2) return true;
                else return false;
            }
            set
            {
                SetProperty(ref this.day3Visible, value);
            }
        }

        
        public ICommand changeTab;
        public ICommand ChangeTab
        {
            get
            {
                return changeTab;
            }
            set
            {
                SetProperty(ref changeTab, value);
            }
        }

        public void ChangeTabFunction(string active)
        {
            // int.Parse throws FormatException on a non-numeric parameter, so each tab button must
            // pass a digit string such as "1". A number other than 0, 1 or 2 is stored but matches
            // no branch.
            this.ActiveTab = int.Parse(active);
            if (this.ActiveTab == 0)
            {
                Day2Visible = false;
                Day3Visible = false;
                Day1Visible = true;
                Day1BgColor = Xamarin.Forms.Color.Red;
                Day1TextColor = Xamarin.Forms.Color.Green;
                Day2BgColor = Xamarin.Forms.Color.Red;
                Day2TextColor = Xamarin.Forms.Color.Green;
                Day3BgColor = Xamarin.Forms.Color.Red;
                Day3TextColor = Xamarin.Forms.Color.Green;
            }
            else if (this.ActiveTab == 1)
            {
                Day1Visible = false;
                Day3Visible = false;
                Day2Visible = true;
                Day1BgColor = Xamarin.Forms.Color.Black;
                Day1TextColor = Xamarin.Forms.Color.Blue;
                Day2BgColor = Xamarin.Forms.Color.Black;
                Day2TextColor = Xamarin.Forms.Color.Blue;
                Day3BgColor = Xamarin.Forms.Color.Black;
                Day3TextColor = Xamarin.Forms.Color.Blue;
            }
            else if (this.ActiveTab == 2)
            {
                Day1Visible = false;
                Day2Visible = false;
                Day3Visible = true;
                Day1BgColor = Xamarin.Forms.Color.Orange;
                Day1TextColor = Xamarin.Forms.Color.OrangeRed;
                Day2BgColor = Xamarin.Forms.Color.Orange;
                Day2TextColor = Xamarin.Forms.Color.OrangeRed;
                Day3BgColor = Xamarin.Forms.Color.Orange;
                Day3TextColor = Xamarin.Forms.Color.OrangeRed;
            }

           
        }


        public void AddToFavorite(Models.EventPoint item)
        {

            // The confirm message depends on whether the event is already a favourite, so one
            // command both adds and removes.
            var configAlert = new Acr.UserDialogs.ConfirmConfig();

            if (item.UserFavourite == false)
            {
                configAlert.Message = Resx.AppLang.CZY_DODAC_AGENDE_ULUBIONE;
            }
            else
            {
                configAlert.Message = Resx.AppLang.CZY_USUNAC_AGENDE_ULUBIONE;
            }
            configAlert.OkText = Resx.AppLang.TAK;
            configAlert.CancelText = Resx.AppLang.NIE;
           
            // Runs only after the user answers, and result is true for the OK button. Confirm is
            // not awaited, so AddToFavorite returns before any REST call is made.
            configAlert.OnAction = async (result) => 
            {
                if (result == true)
                {
                    Models.FavoriteREST favRest = new Models.FavoriteREST();

                    // UserFavourite is read again at answer time, and that value picks the REST
                    // call and the new flag value.
                    if (item.UserFavourite == false)
                    {
                        // If this REST call throws, the loop below is skipped and no flag changes.
                        await favRest.AddEventPointToFavorite(item);

                        // Flags are updated on the loaded copies, matched by Id, not only on item.
                        // break leaves just the inner loop, so the first match in each day is
                        // flipped, and an event listed under two days is updated in both.
                        foreach (Models.ProgrammeDay pd in ProgramDayList)
                        {
                            foreach (Models.EventPoint et in pd.Events)
                            {
                                if (et.Id == item.Id)
                                {
                                    et.UserFavourite = true;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        await favRest.RemoveEventPointFromFavorite(item);

                        foreach (Models.ProgrammeDay pd in ProgramDayList)
                        {
                            foreach (Models.EventPoint et in pd.Events)
                            {
                                if (et.Id == item.Id)
                                {
                                    et.UserFavourite = false;
                                    break;
                                }
                            }
                        }
                    }

                }
            };

            Acr.UserDialogs.UserDialogs.Instance.Confirm(configAlert);
        }



    }
}
