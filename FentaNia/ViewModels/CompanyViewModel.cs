/*
 * Loads one company by id for display and offers commands that open its website, email and social
 * profiles through URLLauncher. Each command getter builds a new Command on every read. The bound
 * string parameter is passed straight to the launcher method.
 */
using System;
using System.Windows.Input;
using SOLVEVAN.Xamarin.Toolkit;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using FentaNia.Models;
using System.Net.Http;
using Acr.UserDialogs;
using FentaNia.Resx;
using FentaNia.Utils;

namespace FentaNia.ViewModels
{
    class CompanyViewModel: ViewModelBase
    {
        public Company companyObject;
        public Company CompanyObject
        {
            get { return companyObject; }
            set { SetProperty(ref companyObject, value); }
        }

        public CompanyViewModel(int CompanyId)
        {
            LoadOneCompany(CompanyId);
        }

        /// <summary>
        /// Async void, so the constructor does not wait. If the request fails, CompanyObject stays
        /// null and bindings to it show nothing.
        /// </summary>
        private async void LoadOneCompany(int CompanyId)
        {
            try
            {
                CompanyObject = await new CompanyREST().LoadOneCompanyAsync(CompanyId);
            }
            catch(Exception)
            {
            }
        }

        public ICommand URLClick { get { return new Command<string>(URLLauncher.OpenBrowser); } }
        public ICommand EmailClick { get { return new Command<string>(URLLauncher.OpenEmail); } }

        public ICommand FacebookClick{ get { return new Command<string>(URLLauncher.OpenFacebook); } }
        public ICommand TwitterClick { get { return new Command<string>(URLLauncher.OpenTwitter); } }
        public ICommand InstagramClick { get { return new Command<string>(URLLauncher.OpenTwitter); } }
        public ICommand YoutubeClick { get { return new Command<string>(URLLauncher.OpenYoutube); } }
    }
}
