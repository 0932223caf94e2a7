/*
 * Loads the list of conferences for a selection screen and logs the current user in to a
 * conference. The list load starts from the constructor as a fire-and-forget call that swallows
 * failures, leaving the initial empty collection in place. LoginToConference is awaited by callers
 * instead and reports a failure as false.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Xml.Serialization;

namespace FentaNia.ViewModels
{

    public class ConferenceSelectionViewModel: ViewModelBase
    {
        /// <summary>
        /// Starts empty, so bindings have a collection before the load replaces it.
        /// </summary>
        private ObservableCollection<Conference> conferenceList = new ObservableCollection<Conference>();

        public ConferenceSelectionViewModel()
        {

            LoadConferenceList();
        }

        private async void LoadConferenceList()
        {
            try
            {
                ConferenceREST conferenceRest = new ConferenceREST();

                ConferenceList = await conferenceRest.LoadConferenceListAsync();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns false when the login failed, so callers awaiting this can tell whether it
        /// succeeded.
        /// </summary>
        public async Task<bool> LoginToConference()
        {
            try
            {
                ConferenceREST conferenceRest = new ConferenceREST();

                // Sends the app-wide App.userinfo, so a user must be stored there before this is
                // called. The REST result is returned unchanged.
                return await conferenceRest.LoginToConference(App.userinfo);

            }
            catch (Exception ex)
            {
                return false;
            }
        }
        public ObservableCollection<Conference> ConferenceList
        {
            get
            {
                return this.conferenceList;
            }
            set
            {
                SetProperty(ref this.conferenceList, value);
            }
        }

        [XmlIgnore]
        public ICommand ConferenceSelectCommand
        {
            get;
            private set;
        }

        public void ConferenceSelect(Conference conf)
        {
           
        }

    }
}
