/*
 * Backs exhibitor screens in two modes chosen by the constructor. The parameterless one loads the
 * exhibitor list into ExhibitorList, and the one taking an id loads a single record into
 * ExhibitorObject. Both start the load fire-and-forget and swallow failures. Favourite toggling
 * asks for confirmation, calls the REST service, then flips the flag on the matching entry of
 * ExhibitorList; the link commands pass bound strings to URLLauncher.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class ExhibitorViewModel : SOLVEVAN.Xamarin.Toolkit.ViewModelBase
    {
        /// <summary>
        /// Set only in the single-exhibitor mode; it stays null in list mode.
        /// </summary>
        public  Models.Exhibitor exhibitorObject;
        public Models.Exhibitor ExhibitorObject
        {
            get
            {
                return this.exhibitorObject;
            }
            set
            {
                SetProperty(ref this.exhibitorObject, value);
            }
        }

        /// <summary>
        /// Holds Company entries, not Exhibitor. It starts empty and stays empty in the
        /// single-exhibitor mode, where AddToFavorite finds no entry to update.
        /// </summary>
        public ObservableCollection<Models.Company> exhibitorList = new ObservableCollection<Models.Company>();

        public ExhibitorViewModel()
        {
            // The load is async void, so the command below is assigned before the list arrives. A
            // failed load leaves the empty list.
            LoadExhibitorList();

            AddToFavoriteCommand = new Xamarin.Forms.Command<Models.Company>(exhibitor =>
            {
                AddToFavorite(exhibitor);
            });
        }

        public ExhibitorViewModel(int ExhibitorId)
        {
            // Uses a different REST client from the list load and is keyed by the given id.
            LoadExhibitor(ExhibitorId);

            AddToFavoriteCommand = new Xamarin.Forms.Command<Models.Company>(exhibitor =>
            {
                AddToFavorite(exhibitor);
            });
        }

        private async void LoadExhibitorList()
        {
            try
            {
                Models.CompanyREST companyRest = new Models.CompanyREST();

                ExhibitorList = await companyRest.LoadExhibitorListAsync();
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// load one exhibitor
        /// </summary>
        private async void LoadExhibitor(int ExhibitorId)
        {
            try
            {
                Models.ExhibitorREST exhibitorRest = new Models.ExhibitorREST();

                ExhibitorObject = await exhibitorRest.LoadOneExhibitorAsync(ExhibitorId);
            }
            catch (Exception ex)
            {
            }
        }

        public ObservableCollection<Models.Company> ExhibitorList
        {
            get
            {
                return this.exhibitorList;
            }
            set
            {
                SetProperty(ref this.exhibitorList, value);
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

        public void AddToFavorite(Models.Company exhibitor)
        {

            var configAlert = new Acr.UserDialogs.ConfirmConfig();

            // One command serves both add and remove; the prompt follows the current Favorite
            // flag.
            if (exhibitor.Favorite == false)
            {
                configAlert.Message = Resx.AppLang.CZY_DODAC_WYSTAWCE_ULUBIONE;
            }
            else
            {
                configAlert.Message = Resx.AppLang.CZY_USUNAC_WYSTAWCE_ULUBIONE;
            }
            configAlert.OkText = Resx.AppLang.TAK;
            configAlert.CancelText = Resx.AppLang.NIE;

            // Runs after the user answers. Confirm is not awaited, so AddToFavorite returns first.
            // Favorite is read again at answer time to pick the REST call.
            configAlert.OnAction = async (result) => 
            {
                if (result == true)
                {
                    Models.FavoriteREST favRest = new Models.FavoriteREST();

                    if (exhibitor.Favorite == false)
                    {
                        // If this call throws, the list loop is skipped and no flag changes.
                        await favRest.AddExhibitorToFavorite(exhibitor);

                        // Matches by Id and flips only the first match. The passed exhibitor
                        // object itself changes only if it is that list entry.
                        foreach (Models.Company exhibitorItem in ExhibitorList)
                        {
                            if (exhibitorItem.Id == exhibitor.Id)
                            {
                                exhibitorItem.Favorite = true;
                                break;
                            }
                        }

                    }
                    else
                    {
                        await favRest.RemoveExhibitorFromFavorite(exhibitor);

                        foreach (Models.Company exhibitorItem in ExhibitorList)
                        {
                            if (exhibitorItem.Id == exhibitor.Id)
                            {
                                exhibitorItem.Favorite = false;
                                break;
                            }
                        }
                        
                    }
            }
            };

            Acr.UserDialogs.UserDialogs.Instance.Confirm(configAlert);
        }

        //links to
        public ICommand URLClick => new Command<string>(Utils.URLLauncher.OpenBrowser);

        /// <summary>
        /// Each link getter creates a new Command on every read and passes the bound string
        /// straight to the matching URLLauncher method.
        /// </summary>
        public ICommand EmailClick => new Command<string>(Utils.URLLauncher.OpenEmail);

        public ICommand FacebookClick => new Command<string>(Utils.URLLauncher.OpenFacebook);

        public ICommand TwitterClick => new Command<string>(Utils.URLLauncher.OpenTwitter);

        public ICommand InstagramClick => new Command<string>(Utils.URLLauncher.OpenInstagram);

        public ICommand LinkedInClick => new Command<string>(Utils.URLLauncher.OpenLinkedIn);
        public ICommand YoutubeClick => new Command<string>(Utils.URLLauncher.OpenYoutube); 

    }
}
