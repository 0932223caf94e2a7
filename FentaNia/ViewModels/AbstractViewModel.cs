/*
 * Backs a list of abstracts with name search, detail navigation and favourite toggling.
 * AbstractREST fills AbstractList, optionally at construction and again on each search or cancel,
 * with the stored search name as the filter. Setting SelectedAbstract loads the full item and
 * pushes an AbstractView bound to this same view model, so Navigation must be set before a
 * selection is made. Favourite changes go through a yes/no dialog and FavoriteREST, and then
 * update the matching entry in AbstractList.
 */
using FentaNia.Models;
using FentaNia.Utils;
using Acr.UserDialogs;
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class AbstractViewModel : ViewModelBase
    {
        public INavigation Navigation { get; set; }

        private string searchName;

        public ICommand SearchByName;
        public ICommand CancelSearchByName;
        public ICommand addToFavoriteCommand;

        public ObservableCollection<Abstract> abstractList = new ObservableCollection<Abstract>();
        public Abstract selectedAbstract = new Abstract();

        public ICommand URLClick
        {
            get
            {
                return new Command<string>(URLLauncher.OpenBrowser);
            }
        }

        #region initialization
        /// <summary>
        /// With loadData false, AbstractList stays empty until a search or cancel runs. The first
        /// load passes a null searchName.
        /// </summary>
        public AbstractViewModel(bool loadData = true)
        {
            if (loadData)
            {
                LoadAbstractList();
            }

            SearchByName = new Command<string>((name) => SearchName(name));
            CancelSearchByName = new Command(() => CancelName());
            AddToFavoriteCommand = new Command<Abstract>((item) => AddToFavorite(item));

        }
        #endregion
        #region methods
        private async void LoadAbstractList()
        {
            try
            {
                // Replaces the whole collection. On any exception the previous list stays.
                AbstractList = await new AbstractREST().LoadAbstractListAsync(searchName);
            }
            catch (Exception) { }
        }

        private async void LoadOneAbstract(int AbstractId)
        {
            try
            {
                // Assigns the field directly rather than through SelectedAbstract, whose setter
                // would start another load and push.
                selectedAbstract = await new AbstractREST().LoadOneAbstractAsync(AbstractId);

                var view = new AbstractView();
                // The detail view shares this instance, so it sees the same list, commands and
                // loaded abstract.
                view.BindingContext = this;
                // Not awaited. A null Navigation throws inside the try and is swallowed, so no
                // page is shown.
                Navigation.PushAsync(view);
            }
            catch (Exception) { }
        }

        public ICommand AddToFavoriteCommand
        {
            get
            {
                return this.addToFavoriteCommand;
            }
            set { SetProperty(ref this.addToFavoriteCommand, value, "AddToFavoriteCommand"); }
        }
        public void SearchName(string name)
        {
            // Stored so that later loads reuse this filter until CancelName clears it.
            searchName = name;
            LoadAbstractList();
        }

        public void CancelName()
        {
            // After a cancel the filter is an empty string, while the initial load used null.
            searchName = "";
            LoadAbstractList();
        }

        #endregion

        #region public propert
        public ObservableCollection<Abstract> AbstractList
        {
            get
            {
                return this.abstractList;
            }
            set { SetProperty(ref this.abstractList, value, "AbstractList"); }
        }

        public Abstract SelectedAbstract
        {
            get
            {
                return this.selectedAbstract;
            }
            set
            {
                SetProperty(ref this.selectedAbstract, value, "SelectedAbstract");

                // A null selection does not start a load.
                if (selectedAbstract != null)
                    LoadOneAbstract(selectedAbstract.Id);
            }
        }
        #endregion

        public void AddToFavorite(Abstract item)
        {
            ConfirmConfig confirmConfig = new ConfirmConfig();

            // Both the dialog text and the later REST call depend on the item's favourite state.
            if (!item.IsFavourite)
            {
                confirmConfig.Message = Resx.AppLang.CZY_DODAC_ABSTRAKT_ULUBIONE;
            }
            else
            {
                confirmConfig.Message = Resx.AppLang.CZY_USUNAC_ABSTRAKT_ULUBIONE;
            }
            confirmConfig.OkText = Resx.AppLang.TAK;
            confirmConfig.CancelText = Resx.AppLang.NIE;
            // On confirm, IsFavourite is read again when the answer arrives, and that value picks
            // between add and remove.
            confirmConfig.OnAction = async (result) => {
                if (result)
                {
                    var favoriteRest = new FavoriteREST();
                    if (!item.IsFavourite)
                    {
                        await favoriteRest.AddAbstractToFavorite(item);
                        // Matches by Id, so the list entry is updated even when item is a
                        // different instance with the same Id. Only the first match is changed.
                        foreach (Abstract abstractItem in this.AbstractList)
                        {
                            if (abstractItem.Id == item.Id)
                            {
                                abstractItem.IsFavourite = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        await favoriteRest.RemoveAbstractFromFavorite(item);
                        foreach (Abstract abstractItem in this.AbstractList)
                        {
                            if (abstractItem.Id == item.Id)
                            {
                                abstractItem.IsFavourite = false;
                                break;
                            }
                        }
                    }
                }
            };
            // Shows the dialog and returns at once; the work happens in OnAction.
            UserDialogs.Instance.Confirm(confirmConfig);
        }
    }
}
