/*
 * Backs the speaker list, the speaker detail page and the rating popup. The list is fetched at
 * construction unless loadData is false. Selecting a speaker pushes a SpeakerView bound to this
 * same instance, so the detail bindings read SelectedSpeaker. Favourite toggles and ratings each
 * ask a yes/no confirm before calling their REST service. AddRating must run before SaveRating,
 * because saving reads the rating and comment from the popup that AddRating created.
 */
using ISP.Xamarin.Toolkit;
using FentaNia.Models;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

using Acr.UserDialogs;

namespace FentaNia.ViewModels
{
    class SpeakerViewModel : ViewModelBase
    {
        public INavigation Navigation { get; set; }

        public ObservableCollection<Speaker> speakerList = new ObservableCollection<Speaker>();

        /// <summary>
        /// Starts as an empty Speaker; the field initializer bypasses the setter, so no page is
        /// pushed.
        /// </summary>
        public Speaker selectedSpeaker = new Speaker();

        public ICommand addToFavoriteCommand;
        public ICommand addRatingCommand;

        public ICommand saveRatingCommand;
        public ICommand cancelRatingCommand;

        /// <summary>
        /// Set by AddRating and read by SaveRating; each AddRating call replaces it with a new
        /// popup.
        /// </summary>
        private AddRatingPopup ratingPopup;

        public SpeakerViewModel(bool loadData = true)
        {
            AddToFavoriteCommand = new Command<Speaker>((Speaker speaker) => AddToFavorite(speaker));
            AddRatingCommand = new Command(() => AddRating());

            CancelRatingCommand = new Command(() => CancelRating());
            SaveRatingCommand = new Command(() => SaveRating());

            // With false, SpeakerList stays the empty initial collection and no request is made.
            if (loadData)
            {
                LoadSpeakersList();
            }
        }

        private async void LoadSpeakersList()
        {
            try
            {
                SpeakerList = await new SpeakerREST().LoadSpeakersListAsync();
                // A failed request gives null: the list stays empty and the user is told.
                if (SpeakerList == null)
                    UserDialogs.Instance.Alert(new AlertConfig() { Message = "Błąd połączenia. Spróbuj ponownie." });
            }
            catch (Exception ex)
            {
            }
        }

        public ObservableCollection<Speaker> SpeakerList
        {
            get { return this.speakerList; }
            set { SetProperty(ref this.speakerList, value); }
        }


        public Speaker SelectedSpeaker
        {
            get { return this.selectedSpeaker; }
            set
            {
                SetProperty(ref this.selectedSpeaker, value);
                // Every non-null assignment pushes a page, even for the same speaker again, so
                // Navigation must already be set.
                if (selectedSpeaker != null)
                {
                    var speakerView = new SpeakerView();
                    speakerView.BindingContext = this;
                    Navigation.PushAsync(speakerView);
                }
            }
        }

        public ICommand AddToFavoriteCommand
        {
            get { return addToFavoriteCommand; }
            set { SetProperty(ref addToFavoriteCommand, value); }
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

        public void AddToFavorite(Speaker speaker)
        {
            ConfirmConfig confirmConfig = new ConfirmConfig();

            // The message, and after a yes the REST call, both follow the speaker's IsFavorite
            // value at the time of the call.
            if (speaker.IsFavorite == false)
            {
                confirmConfig.Message = Resx.AppLang.CZY_DODAC_PRELEGENTA_ULUBIONE;
            }
            else
            {
                confirmConfig.Message = Resx.AppLang.CZY_USUNAC_PRELEGENTA_ULUBIONE;
            }

            confirmConfig.OkText = Resx.AppLang.TAK;
            confirmConfig.CancelText = Resx.AppLang.NIE;
            confirmConfig.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favoriteRest = new FavoriteREST();

                    if (speaker.IsFavorite == false)
                    {
                        await favoriteRest.AddSpeakerToFavorite(speaker);

                        // Once the awaited call returns, the flag is changed on the first list
                        // entry with the same Id. A speaker object that is not held in SpeakerList
                        // is not changed itself.
                        foreach (var sp in SpeakerList)
                        {
                            if (sp.Id == speaker.Id)
                            {
                                sp.IsFavorite = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        await favoriteRest.RemoveSpeakerFromFavorite(speaker);

                        foreach (var sp in SpeakerList)
                        {
                            if (sp.Id == speaker.Id)
                            {
                                sp.IsFavorite = false;
                                break;
                            }
                        }
                    }
                }
            };
            UserDialogs.Instance.Confirm(confirmConfig);
        }

        public void CancelRating()
        {
            // Pops the topmost Rg.Plugins popup with animation.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

        public void SaveRating()
        {
            ConfirmConfig confirmConfig = new ConfirmConfig();
            confirmConfig.Message = Resx.AppLang.CZY_OCENA_PRELEGENTA;                      
            confirmConfig.OkText = Resx.AppLang.TAK;
            confirmConfig.CancelText = Resx.AppLang.NIE;
            confirmConfig.OnAction = async (result) =>
            {
                if (result)
                {
                    RatingREST ratingRest = new RatingREST();

                    // The cast needs the popup's BindingContext to be a RatingViewModel, and
                    // ratingPopup is null unless AddRating ran first.
                    RatingViewModel rvm = (RatingViewModel)ratingPopup.BindingContext;

                    // The rating is sent for SelectedSpeaker, and the popup is closed only after
                    // this upload has been awaited.
                    await ratingRest.AddSpeakerRating(this.SelectedSpeaker, rvm.Rating, rvm.Comment);

                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            };
            UserDialogs.Instance.Confirm(confirmConfig);
        }

        public void AddRating()
        {
            // Passes this instance's save and cancel commands to the popup, so invoking them from
            // the popup runs SaveRating and CancelRating here.
            ratingPopup = new AddRatingPopup(SaveRatingCommand, CancelRatingCommand);
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(ratingPopup, true);
        }
    }
}
