/*
 * Backs a list of collapsible information entries: the list is fetched from
 * InformationCollapsableREST at construction. ToggleCollapsedCommand flips an entry's Expanded
 * flag and sets its arrow icon to match. HasUnevenRowsFix is set to false and back to true around
 * each toggle, so it passes through SetProperty twice every time an entry opens or closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using FentaNia.Models;
using SOLVEVAN.Xamarin.Toolkit;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class InformationCollapsableViewModel : ViewModelBase
    {
        private ICommand toggleCollapsedCommand;

        public bool hasUnevenRowsFix = true;
        public ObservableCollection<InformationCollapsable> informationList = new ObservableCollection<InformationCollapsable>();

        public InformationCollapsableViewModel()
        {
            LoadInformationList();

            // The command parameter is the entry to toggle; a null parameter makes ToggleCollapsed
            // throw at its first member access.
            ToggleCollapsedCommand = new Command<InformationCollapsable>((information) => ToggleCollapsed(information));
           

        }

        private async void LoadInformationList()
        {
            try
            {
                InformationList = await new InformationCollapsableREST().LoadInformationListAsync();
            }
            catch (Exception e)
            {
            }
        }

        public bool HasUnevenRowsFix
        {
            get { return hasUnevenRowsFix; }
            set { SetProperty(ref hasUnevenRowsFix, value, "HasUnevenRowsFix"); }
        }

        public ObservableCollection<InformationCollapsable> InformationList
        {
            get { return informationList; }
            set { SetProperty(ref informationList, value, "InformationList"); }
        }

        public ICommand ToggleCollapsedCommand
        {
            get { return toggleCollapsedCommand; }
            set { SetProperty(ref toggleCollapsedCommand, value, "ToggleCollapsedCommand"); }
        }

        public void ToggleCollapsed(InformationCollapsable information)
        {
            // Set false before the change and true after it, so the value ends true as it started;
            // only the two SetProperty calls around the change differ.
            HasUnevenRowsFix = false;

            information.Expanded = !information.Expanded;
            // The icon follows the new state: a collapsed entry toggled once becomes Expanded with
            // ArrowDown, and toggled again it returns to ArrowRight.
            if(information.Expanded)
            {
                information.Icon = "ArrowDown";
            }
            else
            {
                information.Icon = "ArrowRight";
            }

            HasUnevenRowsFix = true;
        }
    }
}
