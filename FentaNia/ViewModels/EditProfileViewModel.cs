/*
 * Backs the profile editing page: picking and uploading an avatar, saving the profile, cancelling
 * back, and toggling interest tags. User data is read from App.userinfo, the same object the
 * dashboard shows. Save and Cancel both pop the page through the Navigation passed in by the
 * creator. Save pops only after its confirmation alert is dismissed.
 */
using Coffee.Models;
using FentaNia.Services;
using FentaNia.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class EditProfileViewModel: ViewModelBase
    {
        protected INavigation Navigation
        {
            get;
            set;
        }

        public EditProfileViewModel(INavigation navigation)
        {
            // Must be the navigation stack that pushed the edit page, since Cancel and Save pop
            // from it.
            Navigation = navigation;

            EditAvatarCommand = new Xamarin.Forms.Command(() => { this.EditAvatar();  });

            SaveChangesCommand = new Xamarin.Forms.Command(() => { this.SaveChanges();  });

            CancelChangesCommand = new Xamarin.Forms.Command(() => { this.CancelChanges(); });

            SelectTagCommand = new Xamarin.Forms.Command<Coffee.Models.UserTags>((tag) => { this.SelectTag(tag); });
        }

        Coffee.Models.UserInfo userInfo;
        public Coffee.Models.UserInfo UserInfo
        {
            get
            {
                return App.userinfo;
            }
            set
            {
                SetProperty(ref this.userInfo, value);
            }
        }

        public bool TagsVisible
        {
            get
            {
                // Recomputed on every read from the current tag count: at least one tag shows the
                // tag area, and zero hides it.
                if (UserInfo.UserTags.Count>0)
                {
                    return true;
                }
                return false;
            }
        }

        ICommand editAvatarCommand;
        /// <summary>
        /// Select avatar image
        /// </summary>
        public ICommand EditAvatarCommand
        {
            get
            {
                return editAvatarCommand;
            }
            set
            {
                SetProperty(ref editAvatarCommand, value);
            }
        }

        ICommand saveChangesCommand;
        /// <summary>
        /// save info to API
        /// </summary>
        public ICommand SaveChangesCommand
        {
            get
            {
                return saveChangesCommand;
            }
            set
            {
                SetProperty(ref saveChangesCommand, value);
            }
        }

        ICommand cancelChangesCommand;
        /// <summary>
        /// cancel edit form
        /// </summary>
        public ICommand CancelChangesCommand
        {
            get
            {
                return cancelChangesCommand;
            }
            set
            {
                SetProperty(ref cancelChangesCommand, value);
            }
        }

        ICommand selectTagCommand;
        /// <summary>
        /// select tag
        /// </summary>
        public ICommand SelectTagCommand
        {
            get
            {
                return selectTagCommand;
            }
            set
            {
                SetProperty(ref selectTagCommand, value);
            }
        }

        /// <summary>
        /// Method for selecting user's avatar
        /// </summary>
        async void EditAvatar()
        {
            // The picker is whatever platform implementation is registered with DependencyService.
            // A null stream, when no image is returned, skips the upload.
            var imageStream = await DependencyService.Get<IPhotoPickerService>().GetImageStreamAsync();

            if (imageStream != null)
            {
                AccountRest accountRest = new AccountRest();

               // The stream is handed to UpdateUserInfo as is, with no resizing or checks here.
               await accountRest.UpdateUserInfo(imageStream);
            }
        }

        /// <summary>
        /// Method for cancelling changes to the account details
        /// </summary>
        void CancelChanges()
        {
            Navigation.PopAsync();
        }

        /// <summary>
        /// Method for saving the user's changes to the acccount form.
        /// </summary>
        async void SaveChanges()
        {
            AccountRest accountRest = new AccountRest();

            // Saving takes no arguments, so it works from state held outside this view model. If
            // it throws, the alert and the pop are both skipped.
            await accountRest.SaveUserInfoChanges();

            var configAlert = new Acr.UserDialogs.AlertConfig();
            configAlert.Message = Resx.AppLang.ZMIANY_PROFIL_ZAPISANE;
            configAlert.OkText = "OK";
            // The page closes only when the user taps OK on the confirmation.
            configAlert.OnAction = () => { Navigation.PopAsync(); };
            Acr.UserDialogs.UserDialogs.Instance.Alert(configAlert);

        }

        /// <summary>
        /// tag selection event
        /// </summary>
        void SelectTag(UserTags tag)
        {
            // Toggles the tag and colours it by the new state: an unselected tag becomes selected
            // and red, and a selected one becomes unselected and blue. The change stays on the tag
            // object and is not saved here.
            tag.Selected =! tag.Selected;
            if (tag.Selected==true)
            {
                tag.BackgroundColor = Color.Red;
            }
            else
            {
                tag.BackgroundColor = Color.Blue;
            }
        }

    }
}
