/*
 * Lists site plans and opens a detail page for the one picked. The constructor starts the fetch
 * without waiting. Setting SelectedSitePlan to a non-null value pushes a SitePlanView bound to
 * this same view model.
 */
using ISP.Xamarin.Toolkit;
using FentaNia.Models;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class SitePlanViewModel : ViewModelBase
    {
        /// <summary>
        /// Must be assigned before any selection is made, because the SelectedSitePlan setter
        /// pushes through it.
        /// </summary>
        public INavigation Navigation { get; set; }

        public SitePlan selectedSitePlan = new SitePlan();
        public ObservableCollection<SitePlan> sitePlanItems = new ObservableCollection<SitePlan>();

        public SitePlanViewModel()
        {
            LoadSitePlanList();
        }

        private async void LoadSitePlanList()
        {
            try
            {
                SitePlanItems = await new SitePlanREST().LoadSitePlansAsync();
            }
            catch (Exception ex)
            {
            }
        }

        public SitePlan SelectedSitePlan
        {
            get { return this.selectedSitePlan; }
            set 
            { 
                SetProperty(ref this.selectedSitePlan, value);
                // Every non-null assignment pushes a page, even when the same plan is chosen
                // again; null clears the selection without navigating.
                if (selectedSitePlan != null)
                {
                    var sitePlanView = new SitePlanView();
                    sitePlanView.BindingContext = this;
                    Navigation.PushAsync(sitePlanView);
                }
            }
        }

        public ObservableCollection<SitePlan> SitePlanItems
        {
            get { return this.sitePlanItems; }
            set { SetProperty(ref this.sitePlanItems, value); }
        }
    }
}
