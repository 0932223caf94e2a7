/*
 * Loads the sponsor groups once, when constructed, and publishes them through SponsorList. Each
 * favourite toggle asks for confirmation, and on yes it calls the add or remove request that
 * matches the sponsor's current Favorite flag, then inverts that flag.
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
    /// View model for the sponsor list grouped by sponsor level, with confirmed add or remove of a
    /// sponsor as a favourite.
    /// </summary>
    class SponsorViewModel : ViewModelBase
    {
        public ObservableCollection<CompanyGroup> sponsorList = new ObservableCollection<CompanyGroup>();
        public ICommand addToFavoriteCommand;

        public SponsorViewModel()
        {
            LoadSponsorList();
            AddToFavoriteCommand = new Command<Company>((sponsor) => AddToFavorite(sponsor));
        }

        /// <summary>
        /// A failed load is ignored, so the empty collection from the field initializer stays
        /// bound.
        /// </summary>
        private async void LoadSponsorList()
        {
            try
            {
                SponsorList = await new CompanyREST().LoadSponsorListAsync();
            }
            catch (Exception) { }
        }

        public ObservableCollection<CompanyGroup> SponsorList
        {
            get => sponsorList;
            set => SetProperty(ref sponsorList, value);
        }

        public ICommand AddToFavoriteCommand
        {
            get => addToFavoriteCommand;
            set => SetProperty(ref addToFavoriteCommand, value);
        }

        public void AddToFavorite(Company sponsor)
        {
            ConfirmConfig config = new ConfirmConfig();
            // The question is picked from the flag when the dialog opens, and OnAction reads the
            // flag again once the user answers.
            config.Message = sponsor.Favorite ? AppLang.CZY_USUNAC_SPONSORA_ULUBIONE : AppLang.CZY_DODAC_SPONSORA_ULUBIONE;
            config.OkText = AppLang.TAK;
            config.CancelText = AppLang.NIE;
            config.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favoriteREST = new FavoriteREST();
                    if (!sponsor.Favorite)
                        await favoriteREST.AddSponsorToFavorite(sponsor);
                    else
                        await favoriteREST.RemoveSponsorFromFavorite(sponsor);
                    // This runs only after the request completes; answering no leaves both the
                    // server and the flag unchanged.
                    sponsor.Favorite = !sponsor.Favorite;
                }
            };
            UserDialogs.Instance.Confirm(config);
        }
    }
}
