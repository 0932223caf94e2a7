/*
 * Serves two screens. The parameterless constructor loads the grouped partner list and wires the
 * favourite toggle, while the id constructor loads a single Company into CompanyObject. Both loads
 * are fire-and-forget calls to CompanyREST that replace a bound property and swallow errors.
 * Toggling a favourite asks for confirmation through UserDialogs, calls FavoriteREST, and then
 * flips the Favorite flag on the matching entries in PartnerList. The link commands pass a bound
 * string to URLLauncher.
 */
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using FentaNia.Resx;
using FentaNia.Models;
using Xamarin.Forms;
using Acr.UserDialogs;
using FentaNia.Utils;

namespace FentaNia.ViewModels
{
    class PartnerViewModel : ViewModelBase
    {
        /// <summary>
        /// Groups of companies; AddToFavorite enumerates each CompanyGroup as a sequence of Company
        /// objects.
        /// </summary>
        public ObservableCollection<CompanyGroup> partnerList = new ObservableCollection<CompanyGroup>();

        public Company companyObject;


        public PartnerViewModel()
        {
            // Do ładowania wszystkich partnerów
            LoadPartnerList();
            // AddToFavorite polecenie
            AddToFavoriteCommand = new Command<Company>((partner) => AddToFavorite(partner));
        }

        /// <summary>
        /// Single-partner mode: AddToFavoriteCommand is not assigned here, so the toggle is only
        /// wired on the list screen.
        /// </summary>
        public PartnerViewModel(int PartnerId)
        {
            // Do ładania pojedynczego partnera
            LoadOnePartner(PartnerId);
        }

        //---ladowanie listy partnerów----
        private async void LoadPartnerList()
        {
            try
            {
                CompanyREST companyRest = new CompanyREST();
                // A failed request leaves PartnerList as it was, initially an empty collection.
                PartnerList = await companyRest.LoadPartnerListAsync();
            }
            catch (Exception) { }
        }

        //---ladowanie jednego partnera----
        private async void LoadOnePartner(int PartnerId)
        {
            try
            {
                CompanyREST companyRest = new CompanyREST();
                // A failed request leaves CompanyObject null.
                CompanyObject = await companyRest.LoadOnePartnerAsync(PartnerId);
            }
            catch (Exception) { }
        }

        public Company CompanyObject
        {
            get
            {
                return companyObject;
            }
            set
            {
                SetProperty(ref companyObject, value);
            }
        }

        public ObservableCollection<CompanyGroup> PartnerList
        {
            get
            {
                return partnerList;
            }

            set
            {
                SetProperty(ref partnerList, value);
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

        //---dodawanie partnera do ULUBIONYCH-----
        public void AddToFavorite(Company partner)
        {

            ConfirmConfig confirmConfig = new ConfirmConfig();
            // The prompt is chosen from the partner's current state: a partner that is not a
            // favourite gets the add question, and a favourite gets the remove question.
            if (!partner.Favorite)
            {
                confirmConfig.Message = AppLang.CZY_DODAC_PARTNERA_ULUBIONE;
            }
            else
            {

                confirmConfig.Message = AppLang.CZY_USUNAC_PARTNERA_ULUBIONE;
            }
            confirmConfig.OkText = AppLang.TAK;
            confirmConfig.CancelText = AppLang.NIE;


            // This runs after the user answers. Confirm at the end of the method returns before
            // that, so AddToFavorite itself finishes without waiting.
            confirmConfig.OnAction = async (result) =>
            {
                if (result)
                {
                    FavoriteREST favoriteRest = new FavoriteREST();
                    if (!partner.Favorite)
                    {
                        // The flags in the list change only after the REST call completes; an
                        // exception there skips the loop, so Favorite stays as it was.
                        await favoriteRest.AddPartnerToFavorite(partner);

                        // break leaves only the inner loop, so a partner whose Id appears in
                        // several groups is updated in each; for example, Id 7 listed under two
                        // groups gets Favorite = true in both.
                        foreach (var partnerGroup in PartnerList)
                            foreach (var partnerInPartnerList in partnerGroup)
                                if (partnerInPartnerList.Id == partner.Id)
                                {
                                    partnerInPartnerList.Favorite = true;
                                    break;
                                }
                    }
                    else
                    {
                        // Same walk as above, with Favorite reset to false.
                        await favoriteRest.RemovePartnerFromFavorite(partner);

                        foreach (var partnerGroup in PartnerList)
                            foreach (var partnerInPartnerList in partnerGroup)
                                if (partnerInPartnerList.Id == partner.Id)
                                {
                                    partnerInPartnerList.Favorite = false;
                                    break;
                                }
                    }
                }
            };


            UserDialogs.Instance.Confirm(confirmConfig);
        }

        /// <summary>
        /// Each read builds a fresh command that forwards its string parameter to URLLauncher; the
        /// link properties below do the same.
        /// </summary>
        public System.Windows.Input.ICommand URLClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenBrowser);
            }
        }


        public System.Windows.Input.ICommand EmailClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenEmail);
            }
        }


        public System.Windows.Input.ICommand FacebookClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenFacebook);
            }
        }


        public System.Windows.Input.ICommand TwitterClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenTwitter);
            }
        }


        public System.Windows.Input.ICommand InstagramClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenInstagram);
            }
        }


        public System.Windows.Input.ICommand LinkedInClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenLinkedIn);
            }
        }


        public System.Windows.Input.ICommand YoutubeClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenYoutube);
            }
        }

    }
}
