/*
 * Loads the speaker groups when constructed, and again after each search or cancelled search,
 * replacing SpeakerList so bindings refresh. Picking a speaker hands it to a private
 * SpeakerViewModel, whose rating command is exposed here, and pushes the speaker page bound to
 * this same object. Favourite changes go through a yes/no dialog and flip the speaker's flag only
 * after the server call finishes.
 */
using Acr.UserDialogs;
using FentaNia.Models;
using FentaNia.Resx;
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    /// <summary>
    /// View model for speakers grouped by category, with a name search, favourites, SpeakerViewModel's
    /// rating and the speaker page (SpeakerView binds SelectedSpeaker of this same view model).
    /// </summary>
    class SpeakerWithCategoryViewModel : ViewModelBase
    {
        public INavigation Navigation { get; set; }

        private string searchName;

        public ObservableCollection<SpeakerGroup> speakerList = new ObservableCollection<SpeakerGroup>();
        public Speaker selectedSpeaker;
        public ICommand addToFavoriteCommand;
        private readonly SpeakerViewModel speakerRating = new SpeakerViewModel(false);

        public ICommand SearchByName;
        public ICommand CancelSearchByName;

        public SpeakerWithCategoryViewModel()
        {
            // searchName is still null here, so the first load sends null as the search text; the
            // cancel command later sends an empty string instead.
            LoadSpeakersList();

            SearchByName = new Command<string>((name) => { searchName = name; LoadSpeakersList(); });
            CancelSearchByName = new Command(() => { searchName = ""; LoadSpeakersList(); });
            AddToFavoriteCommand = new Command<Speaker>((speaker) => AddToFavorite(speaker));
        }

        /// <summary>
        /// Any failure of the request is swallowed and SpeakerList keeps its previous value, so a
        /// failed search leaves the last results on screen.
        /// </summary>
        private async void LoadSpeakersList()
        {
            try
            {
                SpeakerList = await new SpeakerREST().LoadSpeakersWithCategoryListAsync(searchName);
            }
            catch (Exception) { }
        }

        public ObservableCollection<SpeakerGroup> SpeakerList
        {
            get => speakerList;
            set => SetProperty(ref speakerList, value);
        }

        public Speaker SelectedSpeaker
        {
            get => selectedSpeaker;
            set
            {
                SetProperty(ref selectedSpeaker, value);
                // This is set even when the value is null, so clearing the selection also clears
                // the speaker held by speakerRating.
                speakerRating.selectedSpeaker = selectedSpeaker;
                // Navigation must be set before a speaker is selected, or this line throws.
                if (selectedSpeaker != null)
                    Navigation.PushAsync(new SpeakerView { BindingContext = this });
            }
        }

        public ICommand AddToFavoriteCommand
        {
            get => addToFavoriteCommand;
            set => SetProperty(ref addToFavoriteCommand, value);
        }

        public ICommand AddRatingCommand => speakerRating.AddRatingCommand;

        public void AddToFavorite(Speaker speaker)
        {
            ConfirmConfig config = new ConfirmConfig();
            config.Message = speaker.IsFavorite ? AppLang.CZY_USUNAC_PRELEGENTA_ULUBIONE : AppLang.CZY_DODAC_PRELEGENTA_ULUBIONE;
            config.OkText = AppLang.TAK;
            config.CancelText = AppLang.NIE;
            config.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favoriteREST = new FavoriteREST();
                    if (!speaker.IsFavorite)
                        await favoriteREST.AddSpeakerToFavorite(speaker);
                    else
                        await favoriteREST.RemoveSpeakerFromFavorite(speaker);
                    // The flag is inverted only after the awaited request completes, so the star
                    // changes after the server call rather than before it.
                    speaker.IsFavorite = !speaker.IsFavorite;
                }
            };
            UserDialogs.Instance.Confirm(config);
        }
    }
}
