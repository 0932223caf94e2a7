/*
 * Loads the organizer companies once at construction and lets the user mark or unmark each one as
 * a favourite after a yes/no confirmation. The confirmation callback calls FavoriteREST and then
 * sets Favorite on the first list entry with the same Id, so the list shows the change without a
 * reload.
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
    class OrganizersViewModel : ViewModelBase
    {
        #region fields
        public ICommand addToFavoriteCommand;

        public ObservableCollection<FentaNia.Models.Company> organizerList = new ObservableCollection<FentaNia.Models.Company>();
        #endregion

        #region constructors
        public OrganizersViewModel()
        {
            LoadOrganizersList();

            AddToFavoriteCommand = new Command<FentaNia.Models.Company>((organizer) =>
            {
                AddToFavorite(organizer);
            });
        }
        #endregion

        #region functions
        /// <summary>
        /// Exceptions are swallowed, and OrganizerList is assigned only after a successful request,
        /// so a failed load leaves the empty collection it started with.
        /// </summary>
        private async void LoadOrganizersList()
        {
            try
            {
                CompanyREST companyREST = new CompanyREST();
                OrganizerList = await companyREST.LoadOrganizersListAsync();
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region properties      

        public ObservableCollection<FentaNia.Models.Company> OrganizerList
        {
            get => organizerList;
            set => SetProperty(ref organizerList, value);
        }

        public ICommand AddToFavoriteCommand
        {
            get => addToFavoriteCommand;
            set => SetProperty(ref addToFavoriteCommand, value);
        }
        #endregion

        /// <summary>
        /// The message reflects the current Favorite flag, which is read again after the user
        /// answers to choose between adding and removing. Declining changes nothing.
        /// </summary>
        public void AddToFavorite(Company organizer)
        {
            ConfirmConfig config = new ConfirmConfig();
            if (!organizer.Favorite)
            {
                config.Message = AppLang.ORG_DODAC_ULUBIONE;
            }
            else
            {
                config.Message = AppLang.ORG_USUNAC_ULUBIONE;
            }
            config.OkText = AppLang.TAK;
            config.CancelText = AppLang.NIE;

            config.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favoriteREST = new FavoriteREST();
                    if (!organizer.Favorite)
                    {
                        await favoriteREST.AddOrganizerToFavorite(organizer);
                        // The entry is matched by Id, so the list entry is updated even if it is
                        // not the same object that was passed in.
                        foreach (var item in OrganizerList)
                        {
                            if (item.Id == organizer.Id)
                            {
                                item.Favorite = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        await favoriteREST.RemoveOrganizerFromFavorite(organizer);
                        foreach (var item in OrganizerList)
                        {
                            if (item.Id == organizer.Id)
                            {
                                item.Favorite = false;
                                break;
                            }
                        }
                    }
                }
            };
            UserDialogs.Instance.Confirm(config);
        }
    }
}
