/*
 * Loads the conference agenda, either the full one or only the favourites, and spreads its first
 * five days into Day1 to Day5 for binding. Its commands mark items as favourites, expand speaker
 * lists, rate an item through a popup, open the question list and open links. Setting
 * SelectedAgendaItem opens a detail page bound to this same view model and loads that item's links
 * into AgendaLinks. Navigation must be assigned before an item is selected or the question list is
 * opened. AddRating must run before SaveRating, because SaveRating reads the rating from the popup
 * that AddRating stores.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;


using SOLVEVAN.Xamarin.Toolkit;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;
using Acr.UserDialogs;

using FentaNia.Models;
using FentaNia.Resx;
using FentaNia.Utils;

namespace FentaNia.ViewModels
{
    class AgendaViewModel : ViewModelBase
    {

        /// <summary>
        /// Each field holds one day from AgendaList, by position. Only the first five days get a
        /// field, and a day with no data keeps its previous value, which is null at first.
        /// </summary>
        public AgendaDay day1;
        public AgendaDay day2;
        public AgendaDay day3;
        public AgendaDay day4;
        public AgendaDay day5;

        public ICommand addToFavoriteCommand;
        public ICommand showSpeakersCommand;

        public INavigation Navigation;

        /// <summary>
        /// ShowSpeakers sets this to false and then back to true on every toggle.
        /// </summary>
        public bool hasUnevenRowsFix = true;

        public AgendaSpeaker selectedAgendaSpeaker;

        public ICommand addRatingCommand;
        public ICommand saveRatingCommand;
        public ICommand cancelRatingCommand;
        public ICommand questionListCommand;
        public ICommand openLinkCommand;

        /// <summary>
        /// Set by AddRating and read by SaveRating to get the entered rating and comment.
        /// </summary>
        private AddRatingPopup ratingPopup;
        public Speaker selectedSpeaker = new Speaker();

        /// <summary>
        /// The loaders are async void, so the constructor returns before any data arrives, and the
        /// Day and list properties fill in later through change notifications.
        /// </summary>
        public AgendaViewModel(bool favouritesOnly)
        {
            if (favouritesOnly)
            {
                LoadFavouriteAgendaList();
            }
            else
            {
                LoadAgendaList();
            }

            AddToFavoriteCommand = new Command<AgendaItem>(item =>
            {
                AddToFavorite(item);
            });

            ShowSpeakersCommand = new Command<AgendaItem>(item =>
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

            OpenLinkCommand = new Command<AgendaLink>(item =>
            {
                OpenLink(item);
            });
        }


        // Load agendy
        private async void LoadAgendaList()
        {
            try
            {
                // Position i, counted from 1, goes to DayN as AgendaList[i-1]. For example, three
                // days set Day1 to Day3 and leave Day4 and Day5 untouched. A sixth day or later
                // matches no case and is skipped.
                AgendaList = await new AgendaREST().LoadAgendaItemsListAsync();
                for(int i = 1; i <= AgendaList.Count; i++)
                {
                    switch(i)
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
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        private async void LoadFavouriteAgendaList()
        {
            try
            {
                // The favourites list is mapped to Day1 to Day5 in the same way as the full
                // agenda.
                AgendaList = await new AgendaREST().LoadFavouriteAgendaItemsListAsync();
                for (int i = 1; i <= AgendaList.Count; i++)
                {
                    switch (i)
                    {
                        case 1:
                            Day1 = AgendaList[i - 1];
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
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// When the request finishes, the whole AgendaLinks collection is replaced. If it fails,
        /// the exception is swallowed and the links of the previously selected item stay shown.
        /// </summary>
        private async void LoadAgendaLinks(int agendaItemId)
        {
            try
            {
                AgendaLinks = await new AgendaREST().LoadAgendaLinksAsync(agendaItemId);
            }
            catch (Exception)
            {
               
            }
        }

        public AgendaItem selectedAgendaItem = new AgendaItem();
        /// <summary>
        /// A non-null value opens the detail page with this view model as its BindingContext, so
        /// the page shows this item and AgendaLinks. The links request starts before the push and
        /// fills in afterwards. Setting null only stores the value.
        /// </summary>
        public AgendaItem SelectedAgendaItem
        {
            set
            {
                SetProperty(ref selectedAgendaItem, value);
                if (selectedAgendaItem != null)
                {
                    AgendaItemView agendaItemView = new AgendaItemView();
                    agendaItemView.BindingContext = this;
                    LoadAgendaLinks(selectedAgendaItem.Id);
                    Navigation.PushAsync(agendaItemView);
                }
            }
            get
            {
                return selectedAgendaItem;
            }
        }

        public AgendaSpeaker SelectedAgendaSpeaker
        {
            set
            {
                SetProperty(ref selectedAgendaSpeaker, value);
            }
            get
            {
                return selectedAgendaSpeaker;
            }
        }

        /// <summary>
        /// Bindable flag raised and lowered around each speaker toggle in ShowSpeakers.
        /// </summary>
        public bool HasUnevenRowsFix
        {
            get { return hasUnevenRowsFix; }
            set { SetProperty(ref hasUnevenRowsFix, value); }
        }

        

        /// <summary>
        /// Source of Day1 to Day5, and the collection AddToFavorite searches to update favourite
        /// flags.
        /// </summary>
        public ObservableCollection<AgendaDay> agendaList = new ObservableCollection<AgendaDay>();
        public ObservableCollection<AgendaDay> AgendaList
        {
            get { return agendaList; }
            set { SetProperty(ref agendaList, value); }
        }

        public ObservableCollection<AgendaLink> agendaLinks = new ObservableCollection<AgendaLink>();
        public ObservableCollection<AgendaLink> AgendaLinks
        {
            get { return agendaLinks; }
            set { SetProperty(ref agendaLinks, value); }
        }

        public AgendaDay Day1
        {
            get { return day1; }
            set { SetProperty(ref day1, value); }
        }

        public AgendaDay Day2
        {
            get { return day2; }
            set { SetProperty(ref day2, value); }
        }

        public AgendaDay Day3
        {
            get { return day3; }
            set { SetProperty(ref day3, value); }
        }

        public AgendaDay Day4
        {
            get { return day4; }
            set { SetProperty(ref day4, value); }
        }

        public AgendaDay Day5
        {
            get { return day5; }
            set { SetProperty(ref day5, value); }
        }

        public ICommand AddToFavoriteCommand
        {
            get { return addToFavoriteCommand; }
            set { SetProperty(ref addToFavoriteCommand, value); }
        }

        public ICommand ShowSpeakersCommand
        {
            get { return showSpeakersCommand; }
            set { SetProperty(ref showSpeakersCommand, value); }
        }

        public ICommand AddRatingCommand
        {
            get { return addRatingCommand; }
            set { SetProperty(ref addRatingCommand, value); }
        }

        public ICommand SaveRatingCommand
        {
            get { return saveRatingCommand; }
            set { SetProperty(ref saveRatingCommand, value); }
        }

        public ICommand CancelRatingCommand
        {
            get { return cancelRatingCommand; }
            set { SetProperty(ref cancelRatingCommand, value); }
        }

        public ICommand QuestionListCommand
        {
            get { return questionListCommand; }
            set { SetProperty(ref questionListCommand, value); }
        }

        public ICommand OpenLinkCommand
        {
            get { return openLinkCommand; }
            set { SetProperty(ref openLinkCommand, value); }
        }
        

        /// <summary>
        /// Asks for confirmation first. The message is chosen by the item's current IsFavourite
        /// value. Confirm is not awaited, so the method returns at once, and the real work happens
        /// in OnAction only when the user picks OK.
        /// </summary>
        public void AddToFavorite(AgendaItem item)
        {
            ConfirmConfig confirm = new ConfirmConfig();
            if(!item.IsFavourite)
            {
                confirm.Message = AppLang.CZY_DODAC_AGENDE_ULUBIONE;
            }
            else
            {
                confirm.Message = AppLang.CZY_USUNAC_AGENDE_ULUBIONE;
            }
            confirm.OkText = AppLang.TAK;
            confirm.CancelText = AppLang.NIE;

            confirm.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favRest = new FavoriteREST();
                    // IsFavourite is read again when the user answers, so add or remove follows
                    // the item's state at that moment.
                    if (!item.IsFavourite)
                    {
                        await favRest.AddAgendaToFavorite(item);
                        // Every day is searched for items with the same Id. The break leaves only
                        // the inner loop, so the first match in each day is updated. IsFavourite
                        // and IsNotFavourite are always set as opposite values.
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
                        await favRest.RemoveAgendaFromFavorite(item);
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
            UserDialogs.Instance.Confirm(confirm);
            
        }

        /// <summary>
        /// Flips SpeakersVisible and sets CollapseIcon to the matching arrow name. The change sits
        /// between HasUnevenRowsFix going false and back to true, so bindings on that flag see both
        /// changes around every toggle.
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

        
        /// <summary>
        /// Closes the top popup with animation without awaiting it. The popup is the one opened by
        /// AddRating when it is on top.
        /// </summary>
        public void CancelRating()
        {
            PopupNavigation.Instance.PopAsync(true);
        }


        /// <summary>
        /// After confirmation, reads Rating and Comment from the RatingViewModel held by
        /// ratingPopup and posts them for SelectedAgendaItem. The popup closes only after the post
        /// completes, and declining leaves the popup open.
        /// </summary>
        public void SaveRating()
        {
            ConfirmConfig confirm = new ConfirmConfig();
            confirm.Message = AppLang.CZY_DODAC_OCENE_AGENDY;
            confirm.OkText = AppLang.TAK;
            confirm.CancelText = AppLang.NIE;

            confirm.OnAction = async (result) =>
            {
                if (result)
                {
                    RatingREST ratingRest = new RatingREST();
                    RatingViewModel viewModel = ratingPopup.BindingContext as RatingViewModel;
                    await ratingRest.AddAgendaRating(SelectedAgendaItem, viewModel.Rating, viewModel.Comment);
                    await PopupNavigation.Instance.PopAsync(true);
                 
                }
            };
            UserDialogs.Instance.Confirm(confirm);
        }

        /// <summary>
        /// Passes the link's HttpLink string to the browser launcher.
        /// </summary>
        public void OpenLink(AgendaLink link)
        {
            URLLauncher.OpenBrowser(link.HttpLink);
        }

        /// <summary>
        /// The popup receives this view model's Save and Cancel commands, so its buttons call back
        /// into SaveRating and CancelRating.
        /// </summary>
        public void AddRating()
        {
            ratingPopup = new AddRatingPopup(SaveRatingCommand, CancelRatingCommand);
            PopupNavigation.Instance.PushAsync(ratingPopup, true);
        }
       
        /// <summary>
        /// Opens the question list for the item currently held in SelectedAgendaItem, pushed on the
        /// same Navigation stack as the detail page.
        /// </summary>
        public void QuestionList()
        {
            QuestionList questionList = new QuestionList(SelectedAgendaItem.Id);
            Navigation.PushAsync(questionList);
        }

    }
}
