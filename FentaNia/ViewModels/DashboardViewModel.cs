/*
 * Drives the dashboard. Its commands open the profile editor, show the user's ID popup, jump to a
 * page named by the tapped tile, or ask to cancel the registration. The Navigation given to the
 * constructor is used for every page push, and user data is read from App.userinfo on each access.
 * GoToView resolves pages by type name and can pass them a parameter string through
 * App.CurrentMenuItem.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using Rg.Plugins.Popup.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class DashboardViewModel: ViewModelBase
    {
        protected INavigation Navigation
        {
            get;
            set;
        }

        UserInfo userInfo;

        public DashboardViewModel(INavigation navigation)
        {
            // Kept for EditProfileView and GoToView; it must be the navigation of the page that
            // hosts the dashboard.
            Navigation = navigation;

            EditProfileCommand = new Xamarin.Forms.Command(() => { this.EditProfileView();  });

            ShowIdCommand = new Xamarin.Forms.Command(() => { this.ShowIdPopUp(); });

            GoToViewCommand = new Xamarin.Forms.Command<string>((viewName) => { this.GoToView(viewName); });

            CancelRegistrationCommand = new Xamarin.Forms.Command(() => { this.CancelRegistration();  });

        }

        /// <summary>
        /// edit profile command
        /// </summary>
        void EditProfileView()
        {
            var view = new EditProfile();
            // The editor gets its own view model sharing the same Navigation, so its Save and
            // Cancel pop back to this page.
            view.BindingContext = new EditProfileViewModel(Navigation);
            Navigation.PushAsync(view);
        }

        /// <summary>
        /// show ID at popup
        /// </summary>
        void ShowIdPopUp()
        {
            // Reads BarcodeId from App.userinfo. The popup goes through the Rg.Plugins popup
            // stack, not through Navigation.
            PopupNavigation.Instance.PushAsync(new ShowIdPopUp(this.UserInfo.BarcodeId));
        }

        /// <summary>
        /// go to view by clicking the box
        /// </summary>
        /// <param name="viewName"></param>
        void GoToView(string viewName)
        {
            string parameters = string.Empty;

            // A tile name with an underscore carries a parameter: "ExhibitionMap_{'HallIndex':0}"
            // gives the page "ExhibitionMap" and the parameters "{'HallIndex':0}". Split cuts at
            // every underscore and only the first two parts are used, so a parameter that contains
            // '_' is truncated.
            if(viewName.Contains("_"))                // ExhibitionMap_{'HallIndex':0} - page_page's param
            {
                string[] names = viewName.Split('_');

                viewName = names[0];
                parameters = names[1];

                // A fresh MenuItem replaces the previous one. A name without an underscore leaves
                // App.CurrentMenuItem as an earlier call set it.
                App.CurrentMenuItem = new Coffee.Models.MenuItem();
                App.CurrentMenuItem.Parameters = parameters;
            }

             // The page type is resolved by name in the FentaNia namespace and must have a
             // parameterless constructor. An unknown name makes GetType return null, and
             // CreateInstance then throws.
             var destinationPage = (Page)Activator.CreateInstance(Type.GetType("FentaNia."+ viewName));
             Navigation.PushAsync(destinationPage);
        }

        /// <summary>
        /// Cancel conference registration
        /// </summary>
        void CancelRegistration()
        {
            var configAlert = new Acr.UserDialogs.ConfirmConfig();
            configAlert.Message = "Czy na pewno chcesz anulować swoją rejestrację ?";
            configAlert.OkText = Resx.AppLang.TAK;
            configAlert.CancelText = Resx.AppLang.NIE;
            // Only the OK answer does anything, and it shows a second, informational alert.
            // Cancelling closes the dialog with no further effect.
            configAlert.OnAction = async (result) => 
            {
                if (result == true)
                {
                    var sentAlert = new Acr.UserDialogs.AlertConfig();
                    sentAlert.Message = "Twoja prośba anulacji rejestracji została przesłana do Organizatora";
                    sentAlert.OkText = "OK";
                    Acr.UserDialogs.UserDialogs.Instance.Alert(sentAlert);
                }
            };
            Acr.UserDialogs.UserDialogs.Instance.Confirm(configAlert);
        }


        public UserInfo UserInfo
        {
            get
            {
                // Returns App.userinfo, not the userInfo field, so the dashboard always reflects
                // the app-wide user.
                return App.userinfo;
            }
            set
            {
                SetProperty(ref this.userInfo, value);
            }
        }


        public ICommand editProfileCommand;
        public ICommand EditProfileCommand
        {
            get
            {
                return editProfileCommand;
            }
            set
            {
                SetProperty(ref editProfileCommand, value);
            }
        }

        public ICommand showIdCommand;
        public ICommand ShowIdCommand
        {
            get
            {
                return showIdCommand;
            }
            set
            {
                SetProperty(ref showIdCommand, value);
            }
        }

        public ICommand goToViewCommand;
        public ICommand GoToViewCommand
        {
            get
            {
                return goToViewCommand;
            }
            set
            {
                SetProperty(ref goToViewCommand, value);
            }
        }

        public ICommand cancelRegistrationCommand;
        public ICommand CancelRegistrationCommand
        {
            get
            {
                return cancelRegistrationCommand;
            }
            set
            {
                SetProperty(ref cancelRegistrationCommand, value);
            }
        }
    }
}
