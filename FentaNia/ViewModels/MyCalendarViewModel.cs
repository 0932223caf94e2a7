/*
 * Loads agenda days through AgendaREST, places the first five into the Day1 to Day5 slots, and
 * runs a three-tab day switcher whose visibility and colors are computed from ActiveTab. Favourite
 * toggles and ratings wait for a yes/no answer before any REST call, and after a favourite change
 * the matching items in the loaded days are updated in place. SaveRating reads the popup that
 * AddRating created, so AddRating must come first. Rating and the question list both act on
 * SelectedAgendaItem, and Navigation must be assigned before an item is selected or questions are
 * opened.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using ISP.Xamarin.Toolkit;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    /// <summary>
    /// View model for the visitor's own agenda: loads favourite sessions into up to five day slots,
    /// switches day tabs, and confirms every favourite or rating change before sending it.
    /// With wholeAgenda (the tabbed agenda pages) it loads the whole agenda instead; RefreshCommand loads again.
    /// </summary>
    class MyCalendarViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Index of the selected day tab, expected to be 0 to 2; the Day*Visible, Day*BgColor and
        /// Day*TextColor getters all derive from it.
        /// </summary>
        private int activeTab;

        private Color day1BgColor;

        private Color day1TextColor;

        private Color day2BgColor;

        private Color day2TextColor;

        private bool day2Visible;

        private Color day3BgColor;

        private Color day3TextColor;

        private bool day3Visible;

        private bool day1Visible = true;

        public AgendaDay day1;

        public AgendaDay day2;

        public AgendaDay day3;

        public AgendaDay day4;

        public AgendaDay day5;

        public ICommand addToFavoriteCommand;

        public ICommand showSpeakersCommand;

        /// <summary>
        /// Assigned from outside; SelectedAgendaItem and QuestionList push their pages through it.
        /// </summary>
        public INavigation Navigation;

        /// <summary>
        /// ShowSpeakers turns this off and back on around each expand or collapse.
        /// </summary>
        public bool hasUnevenRowsFix = true;

        /// <summary>
        /// Replaced as a whole on every successful load; AddToFavorite searches every day in it.
        /// </summary>
        public ObservableCollection<AgendaDay> agendaList = new ObservableCollection<AgendaDay>();

        public AgendaItem selectedAgendaItem = new AgendaItem();

        public ICommand addRatingCommand;

        public ICommand saveRatingCommand;

        public ICommand cancelRatingCommand;

        public ICommand questionListCommand;
        /// <summary>
        /// Holds the popup from the latest AddRating call; SaveRating takes the score and comment
        /// from its binding context.
        /// </summary>
        private AddRatingPopup ratingPopup;

        public ICommand changeTab;
        /// <summary>
        /// Set once in the constructor and reused by every load, including those started by
        /// RefreshCommand.
        /// </summary>
        private bool wholeAgenda;
        private bool isRefreshing;
        /// <summary>
        /// True only while ActiveTab is 2.
        /// </summary>
        public bool Day3Visible { get => ActiveTab == 2; set => SetProperty(ref day3Visible, value); }
        public ICommand ChangeTab { get => changeTab; set => SetProperty(ref changeTab, value); }
        #endregion

        #region constructors
        public MyCalendarViewModel(bool wholeAgenda = false)
        {
            this.wholeAgenda = wholeAgenda;
            // The load is not awaited: it returns at its first unfinished await, so the commands
            // below are assigned while the request is still pending.
            LoadFavouriteAgendaList();
            // A refresh repeats the same load in the same mode and ends with IsRefreshing set to
            // false.
            RefreshCommand = new Command(() => LoadFavouriteAgendaList());

            // The command parameter is the tab index as text, for example "1" selects the second
            // day.
            ChangeTab = new Command<string>((activeTab) =>
            {
                ChangeTabFunction(activeTab);
            });

            AddToFavoriteCommand = new Command<AgendaItem>((item) =>
            {
                AddToFavorite(item);
            });

            ShowSpeakersCommand = new Command<AgendaItem>((item) =>
            {
                ShowSpeakers(item);
            });

            AddRatingCommand = new Command(() =>
            {
                AddRating();
            });

            CancelRatingCommand = new Command(() =>
            {
                CancelRating();
            });

            SaveRatingCommand = new Command(() =>
            {
                SaveRating();
            });

            QuestionListCommand = new Command(() =>
            {
                QuestionList();
            });
        }
        #endregion

        #region functions
        /// <summary>
        /// Any exception from the request or from filling the slots is swallowed, so on failure
        /// AgendaList and the slots keep their last assigned values and only IsRefreshing is reset.
        /// </summary>
        private async void LoadFavouriteAgendaList()
        {
            try
            {
                AgendaREST agendaREST = new AgendaREST();
                // wholeAgenda picks the full agenda or only the visitor's favourites, and the
                // result replaces AgendaList before the slots are filled.
                AgendaList = await (wholeAgenda ? agendaREST.LoadAgendaItemsListAsync() : agendaREST.LoadFavouriteAgendaItemsListAsync());

                // Day i goes to slot i. With seven days, days 6 and 7 reach the default branch and
                // get no slot. With two days, Day3 to Day5 keep whatever they held before.
                for (int i = 1; i <= AgendaList.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            Day1 = AgendaList[i-1];
                            break;
                        case 2:
                            Day2 = AgendaList[i - 1];
                            break;
                        case 3:
                            Day3 = AgendaList[i - 1];
                            break;
                        case 4:
                            Day4 = AgendaList[i - 1];
                            break;
                        case 5:
                            Day5 = AgendaList[i - 1];
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {

            }
            // Reached after both success and failure, so a refresh started by RefreshCommand
            // always ends with IsRefreshing false.
            IsRefreshing = false;
        }
        #endregion

        #region properties        
        /// <summary>
        /// Assigning a non-null item opens AgendaItemView bound to this same view model, so the
        /// detail page shares its commands and selection. Assigning null only clears the selection.
        /// The push is not awaited.
        /// </summary>
        public AgendaItem SelectedAgendaItem
        {
            get => selectedAgendaItem;
            set
            {
                SetProperty(ref selectedAgendaItem, value);
                if (selectedAgendaItem != null)
                {
                    AgendaItemView agendaItemView = new AgendaItemView();
                    agendaItemView.BindingContext = this;
                    Navigation.PushAsync(agendaItemView);
                }
            }
        }

        public bool HasUnevenRowsFix
        {
            get => hasUnevenRowsFix;
            set => SetProperty(ref hasUnevenRowsFix, value);
        }

        public ObservableCollection<Models.AgendaDay> AgendaList
        {
            get => agendaList;
            set => SetProperty(ref agendaList, value);
        }

        public AgendaDay Day1
        {
            get => day1;
            set => SetProperty(ref day1, value);
        }

        public AgendaDay Day2
        {
            get => day2;
            set => SetProperty(ref day2, value);
        }

        public AgendaDay Day3
        {
            get => day3;
            set => SetProperty(ref day3, value);
        }

        public AgendaDay Day4
        {
            get => day4;
            set => SetProperty(ref day4, value);
        }

        public AgendaDay Day5
        {
            get => day5;
            set => SetProperty(ref day5, value);
        }

        public ICommand AddToFavoriteCommand
        {
            get => addToFavoriteCommand;
            set => SetProperty(ref addToFavoriteCommand, value);
        }

        public ICommand ShowSpeakersCommand
        {
            get => showSpeakersCommand;
            set => SetProperty(ref showSpeakersCommand, value);
        }
        #endregion

        public ICommand AddRatingCommand { get => addRatingCommand; set => SetProperty(ref addRatingCommand, value); }

        public ICommand SaveRatingCommand { get => saveRatingCommand; set => SetProperty(ref saveRatingCommand, value); }

        public ICommand CancelRatingCommand { get => cancelRatingCommand; set => SetProperty(ref cancelRatingCommand, value); }
        public int ActiveTab
        {
            get => activeTab;
            set => SetProperty(ref activeTab, value);
        }        
        
        public ICommand QuestionListCommand { get => questionListCommand; set => SetProperty(ref questionListCommand, value); }
        public ICommand RefreshCommand { get; }
        public bool IsRefreshing { get => isRefreshing; set => SetProperty(ref isRefreshing, value); }
        /// <summary>
        /// Returns white text on the active tab and the highlight color otherwise. The Day1BgColor
        /// getter is the inverse of this, and the Day2 and Day3 pairs follow the same pattern for
        /// tabs 1 and 2.
        /// </summary>
        public Color Day1TextColor
        {
            get
            {
                if(activeTab == 0)
                {
                    return Color.FromHex("#FFFFFF");
                }
                return Color.FromHex("#1e5684"); ;
            }
            set => SetProperty(ref day1TextColor, value);
        }

        public Color Day1BgColor
        {
            get
            {
                if (activeTab == 0)
                {
                    return Color.FromHex("#1e5684");
                }
                return Color.FromHex("#f6f6f8"); ;
            }
            set => SetProperty(ref day1BgColor, value);
        }

        public Color Day2TextColor
        {
            get
            {
                if (activeTab == 1)
                {
                    return Color.FromHex("#FFFFFF");
                }
                return Color.FromHex("#1e5684"); ;
            }
            set => SetProperty(ref day2TextColor, value);
        }

        public Color Day2BgColor
        {
            get
            {
                if (activeTab == 1)
                {
                    return Color.FromHex("#1e5684");
                }
                return Color.FromHex("#f6f6f8"); ;
            }
            set => SetProperty(ref day2BgColor, value);
        }

        public Color Day3TextColor
        {
            get
            {
                if (activeTab == 2)
                {
                    return Color.FromHex("#FFFFFF");
                }
                return Color.FromHex("#1e5684"); ;
            }
            set => SetProperty(ref day3TextColor, value);
        }

        public Color Day3BgColor
        {
            get
            {
                if (activeTab == 2)
                {
                    return Color.FromHex("#1e5684");
                }
                return Color.FromHex("#f6f6f8"); ;
            }
            set => SetProperty(ref day3BgColor, value);
        }

        /// <summary>
        /// Computed from ActiveTab alone, like Day2Visible and Day3Visible.
        /// </summary>
        public bool Day1Visible
        {
            get
            {
                if (ActiveTab == 0)
                    return true;
                return false;
            }
            set => SetProperty(ref day1Visible, value);
        }

        public bool Day2Visible
        {
            get
            {
                if (ActiveTab == 1)
                    return true;
                return false;
            }
            set => SetProperty(ref day2Visible, value);
        }

        /// <summary>
        /// Int32.Parse throws on null or non-numeric text. An index outside 0 to 2 sets ActiveTab
        /// but matches none of the branches.
        /// </summary>
        public void ChangeTabFunction(string active)
        {
            ActiveTab = Int32.Parse(active);

            if (ActiveTab == 0)
            {
                Day2Visible = false;
                Day3Visible = false;
                Day1Visible = true;

                Day1BgColor = Color.Red;
                Day1TextColor = Color.Green;

                Day2BgColor = Color.Red;
                Day2TextColor = Color.Green;

                Day3BgColor = Color.Red;
                Day3TextColor = Color.Green;
            }
            else if (ActiveTab == 1)
            {
                Day1Visible = false;
                Day3Visible = false;
                Day2Visible = true;

                Day1BgColor = Color.Black;
                Day1TextColor = Color.Blue;

                Day2BgColor = Color.Black;
                Day2TextColor = Color.Blue;

                Day3BgColor = Color.Black;
                Day3TextColor = Color.Blue;
            }
            else if (ActiveTab == 2)
            {
                Day1Visible = false;
                Day2Visible = false;
                Day3Visible = true;

                Day1BgColor = Color.Orange;
                Day1TextColor = Color.OrangeRed;

                Day2BgColor = Color.Orange;
                Day2TextColor = Color.OrangeRed;

                Day3BgColor = Color.Orange;
                Day3TextColor = Color.OrangeRed;
            }
        }

        /// <summary>
        /// The dialog text is chosen from the item's state at call time. The same flag is read
        /// again inside the callback, after the user answers, to choose between adding and
        /// removing.
        /// </summary>
        public void AddToFavorite(AgendaItem item)
        {
            ConfirmConfig config = new ConfirmConfig();

            if (!item.IsFavourite)
            {
                config.Message = AppLang.CZY_DODAC_AGENDE_ULUBIONE;
            }
            else
            {
                config.Message = AppLang.CZY_USUNAC_AGENDE_ULUBIONE;
            }
            config.OkText = AppLang.TAK;
            config.CancelText = AppLang.NIE;

            config.OnAction = async (result) =>
            {
                // Declining leaves the item and the server untouched.
                if (result)
                {
                    FavoriteREST favoriteREST = new FavoriteREST();
                    if (!item.IsFavourite)
                    {
                        await favoriteREST.AddAgendaToFavorite(item);

                        // The break leaves only the inner loop, so the first item with this Id in
                        // each day is updated. IsNotFavourite is kept as the inverse of
                        // IsFavourite.
                        foreach (AgendaDay day in AgendaList)
                        {
                            foreach (AgendaItem agendaItem in day.AgendaItems)
                            {
                                if (agendaItem.Id == item.Id)
                                {
                                    agendaItem.IsFavourite = true;
                                    agendaItem.IsNotFavourite = false;
                                    break;
                                }
                            }

                        }
                    }
                    else
                    {
                        await favoriteREST.RemoveAgendaFromFavorite(item);

                        foreach (AgendaDay day in AgendaList)
                        {
                            foreach (AgendaItem agendaItem in day.AgendaItems)
                            {
                                if (agendaItem.Id == item.Id)
                                {
                                    agendaItem.IsFavourite = false;
                                    agendaItem.IsNotFavourite = true;
                                    break;
                                }
                            }

                        }
                    }
                }
            };
            // Confirm returns without waiting for the answer; the REST call happens later inside
            // OnAction.
            UserDialogs.Instance.Confirm(config);

        }

        /// <summary>
        /// Toggles one item's speaker list and sets the arrow icon to match, so a hidden list
        /// becomes visible with ArrowUp. HasUnevenRowsFix goes false and then true around the
        /// change.
        /// </summary>
        public void ShowSpeakers(AgendaItem item)
        {
            HasUnevenRowsFix = false;
            item.SpeakersVisible = !item.SpeakersVisible;

            if (item.SpeakersVisible)
            {
                item.CollapseIcon = "ArrowUp";
            }
            else
            {
                item.CollapseIcon = "ArrowDown";
            }
            HasUnevenRowsFix = true;
        }

        public void CancelRating()
        {
            // Pops the top popup without awaiting; after AddRating that is the rating popup.
            PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Sends the score and comment for SelectedAgendaItem only after the user confirms. The
        /// popup closes only after the rating request has finished.
        /// </summary>
        public void SaveRating()
        {
            ConfirmConfig config = new ConfirmConfig();

            config.Message = AppLang.CZY_DODAC_OCENE_AGENDY;
            config.OkText = AppLang.TAK;
            config.CancelText = AppLang.NIE;

            config.OnAction = async (result) =>
            {
                if (result)
                {
                    RatingREST ratingREST = new RatingREST();

                    // This cast needs ratingPopup from an earlier AddRating call, with a
                    // RatingViewModel as its binding context.
                    RatingViewModel viewModel = (RatingViewModel)ratingPopup.BindingContext;

                    await ratingREST.AddAgendaRating(this.SelectedAgendaItem, viewModel.Rating, viewModel.Comment);
                    await PopupNavigation.Instance.PopAsync(true);
                }
            };
            UserDialogs.Instance.Confirm(config);
        }

        public void AddRating()
        {
            // Hands this view model's save and cancel commands to the popup and keeps the popup
            // for SaveRating.
            ratingPopup = new AddRatingPopup(SaveRatingCommand, CancelRatingCommand);
            PopupNavigation.Instance.PushAsync(ratingPopup, true);
        }

        public void QuestionList()
        {
            // Opens the questions for the currently selected agenda item by its Id; the push is
            // not awaited.
            QuestionList questionList = new QuestionList(this.SelectedAgendaItem.Id);
            Navigation.PushAsync(questionList);
        }
    }
}
