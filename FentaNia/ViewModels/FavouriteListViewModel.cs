/*
 * Holds a FavouriteListModel for binding. It starts empty and is replaced by the object
 * FavoriteREST returns, assigned through the FavouriteListObj property.
 */
using FentaNia.Models;
using FentaNia.Services;
using SOLVEVAN.Xamarin.Toolkit;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class FavouriteListViewModel : ViewModelBase
    {
        public FavouriteListModel favouriteListObj = new FavouriteListModel();

        public FavouriteListViewModel()
        {
            // Not awaited; an exception from the fetch is caught and ignored, which keeps the
            // empty model.
            LoadFavouriteList();

        }

        private async void LoadFavouriteList()
        {
            try
            {
                FavouriteListObj = await new FavoriteREST().GetFavouriteList();
            }
            catch (Exception e)
            {
            }
        }

        public FavouriteListModel FavouriteListObj
        {
            get { return favouriteListObj; }
            set { SetProperty(ref favouriteListObj, value, "FavouriteListObj"); }
        }
    }
}
