/*
 * Exposes a page title and three visibility flags, each chosen from App.ConferenceId and
 * App.CurrentLang. Conference 1325 selects one about section, and conference 1322 selects a Polish
 * or an English one by language.
 */
using FentaNia.Models;
using Acr.UserDialogs;
using ISP.Xamarin.Toolkit;
using Xamarin.Forms;

namespace FentaNia.ViewModels
{
    class AboutPageViewModel : ViewModelBase
    {
        public string Title
        {
            get
            {
                if (App.ConferenceId == 1325)
                    return "About SELLEREX";
                else if (App.ConferenceId == 1322 && App.CurrentLang == "pl")
                    return "O QUARALOR";
                else if (App.ConferenceId == 1322 && App.CurrentLang == "en")
                    return "About QUARALOR";

                // Any other conference, or 1322 with a language other than "pl" or "en", gives an
                // empty title.
                return "";
            }
        }

        /// <summary>
        /// Each flag mirrors one branch of Title, so at most one of the three is true at a time.
        /// </summary>
        public bool SELLEREXAboutPage
        {
            get
            {
                if (App.ConferenceId == 1325)
                    return true;

                return false;
            }
        }

        public bool QUARALOR_PL
        {
            get
            {
                if (App.ConferenceId == 1322 && App.CurrentLang == "pl")
                    return true;

                return false;
            }
        }

        public bool QUARALOR_EN
        {
            get
            {
                if (App.ConferenceId == 1322 && App.CurrentLang == "en")
                    return true;

                return false;
            }
        }
    }
}
