/*
 * Builds the menu items: entries are fetched from MenuItemREST, a logout entry built in code is
 * appended last, and the finished list is published through MenuItems.
 */
using System;
using System.Collections.ObjectModel;
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;

namespace FentaNia.ViewModels
{
    public class MainMenuMasterViewModel : ViewModelBase
    {
        public ObservableCollection<Coffee.Models.MenuItem> menuItems = new ObservableCollection<Coffee.Models.MenuItem>();

        public MainMenuMasterViewModel()
        {
            LoadMenuItemList();
        }

        private async void LoadMenuItemList()
        {
            try
            {
                MenuItemREST menuItemREST = new MenuItemREST();
                // A failed load gives null; the menu then holds the logout entry alone.
                ObservableCollection<Coffee.Models.MenuItem> menu = await menuItemREST.LoadMenuItemsListAsync() ?? new ObservableCollection<Coffee.Models.MenuItem>();

                //Menu wyloguj
                Coffee.Models.MenuItem logoutMenu = new Coffee.Models.MenuItem();
                // Built locally instead of fetched, so it is present even when the fetched list is
                // empty, and it always comes after every fetched item.
                logoutMenu.Name = Resx.AppLang.WYLOGUJ;
                logoutMenu.ClassName = "LogOut";
                logoutMenu.Icon = "UserTimes";
                menu.Add(logoutMenu);

                // Assigned only after the logout entry is added, so the published collection is
                // already complete. If anything above throws, MenuItems keeps its earlier value.
                MenuItems = menu;

            }
            catch (Exception e)
            {
            }
        }

        public ObservableCollection<Coffee.Models.MenuItem> MenuItems

        {
            get { return menuItems; }
            set { SetProperty(ref menuItems, value, "MenuItems"); }
        }
    }
}
