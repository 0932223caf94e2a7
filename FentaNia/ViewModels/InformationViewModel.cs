/*
 * Supplies HTML information entries for binding, loaded once from InformationREST when the view
 * model is constructed. Until the call finishes, or if it throws, InformationList stays the empty
 * collection it starts with.
 */
using FentaNia.Models;
using FentaNia.Services;
using SOLVEVAN.Xamarin.Toolkit;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class InformationViewModel : ViewModelBase
    {
        public ObservableCollection<InformationHTMLList> informationList = new ObservableCollection<InformationHTMLList>();

        public InformationViewModel()
        {
            LoadInformationList();
        }

        private async void LoadInformationList()
        {
            try
            {
                InformationList = await new InformationREST().LoadInformationListAsync();
            }
            catch (Exception e)
            {
            }
        }

        public ObservableCollection<InformationHTMLList> InformationList
        {
            get { return informationList; }
            set { SetProperty(ref informationList, value, "InformationList"); }
        }
    }
}
