/*
 * Backs a participant directory. On construction it fetches the tag, category and country filter
 * lists and the participant list from ParticipantRest, each as a fire-and-forget call whose result
 * replaces a bound collection. Changing any of the three picker selections, or running or
 * cancelling the name search, re-queries the list with the current filter values, so those
 * selections and the search text are shared state read by every reload. Selecting a participant
 * pushes a detail page that binds to this same instance. The link commands hand a bound string to
 * URLLauncher.
 */
using ISP.Xamarin.Toolkit;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Xamarin.Forms;
using FentaNia.Models;
using FentaNia.Resx;
using Coffee.Models;
using Acr.UserDialogs;
using FentaNia.Utils;

namespace FentaNia.ViewModels
{
    class ParticipantViewModel : ViewModelBase
    {
        /// <summary>
        /// Must be assigned by the hosting page before a participant is selected, because the
        /// SelectedParticipant setter pushes the detail page through it.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Name filter sent with each list request; it is null until the first search and an empty
        /// string after a cancel.
        /// </summary>
        private string searchName;

        private ObservableCollection<UserInfo> participantList = new ObservableCollection<UserInfo>();

        /// <summary>
        /// Holds the participant shown on the detail page, which reuses this instance as its
        /// binding context.
        /// </summary>
        public UserInfo selectedParticipant = new UserInfo();

        /// <summary>
        /// These start as non-null empty objects, so the first list request already takes the
        /// Id/Name branch of the null checks rather than the 0 and empty-string fallbacks.
        /// </summary>
        private PickerDictionary selectedTag = new PickerDictionary();
        private PickerDictionary selectedCategory = new PickerDictionary();
        private PickerDictionary selectedCountry = new PickerDictionary();

        public ObservableCollection<PickerDictionary> tags = new ObservableCollection<PickerDictionary>();
        public ObservableCollection<PickerDictionary> categories = new ObservableCollection<PickerDictionary>();
        public ObservableCollection<PickerDictionary> countries = new ObservableCollection<PickerDictionary>();

        public ParticipantViewModel()
        {
            // None of these calls is awaited, so the constructor returns at once and the four
            // collections fill in whatever order the responses arrive; the first list request uses
            // the initial picker objects.
            LoadParticipantTags();
            LoadParticipantCategory();
            LoadParticipantCountry();

            LoadParticipantList();

            //searchByName polecenie
            SearchByName = new Command<string>((name) => SearchName(name));
            CancelSearchByName = new Command(() => CancelName());

        }
        //------wypełnianie filtra tagowego---
        private async void LoadParticipantTags()
        {
            // Any failure is swallowed and Tags keeps its current collection, which is initially
            // empty; the two loaders below behave the same way for their lists.
            try
            {
                ParticipantRest participantRest = new ParticipantRest();
                Tags = await participantRest.LoadParticipantTagsListAsync();
            }
            catch (Exception) { }
        }
        //------wypełnianie filtra kategorii--------
        private async void LoadParticipantCategory()
        {
            try
            {
                ParticipantRest participantRest = new ParticipantRest();
                Categories = await participantRest.LoadParticipantCategoryListAsync();
            }
            catch (Exception) { }
        }
        //------wypełnianie filtra kraju----
        private async void LoadParticipantCountry()
        {
            try
            {
                ParticipantRest participantRest = new ParticipantRest();
                Countries = await participantRest.LoadParticipantCountryListAsync();
            }
            catch (Exception) { }
        }
        //=============================ładowanie listy uczestników==================================

        private async void LoadParticipantList()
        {
            try
            {
                ParticipantRest participantRest = new ParticipantRest();
                // Each filter falls back when its picker is null: 0 for the category and tag ids
                // and an empty string for the country name. searchName is passed as it is,
                // including null.
                ParticipantList = await participantRest.LoadParticipantListAsync(SelectedCategory != null ? SelectedCategory.Id : 0, SelectedTag != null ? SelectedTag.Id : 0, SelectedCountry != null ? SelectedCountry.Name : "", searchName);
            }
            catch (Exception) { }
        }

        public UserInfo SelectedParticipant
        {
            get { return selectedParticipant; }

            set
            {
                // The field is updated and the change notified before navigating, so the detail
                // page sees the new participant; assigning null clears the selection without
                // navigating.
                SetProperty(ref selectedParticipant, value);
                if (selectedParticipant != null)
                {
                    ParticipantView participantView = new ParticipantView();

                    participantView.BindingContext = this;

                    // The push is not awaited, so the setter returns before the page appears.
                    Navigation.PushAsync(participantView);
                }
            }
        }

        public PickerDictionary SelectedTag
        {
            get { return selectedTag; }

            set
            {
                SetProperty(ref selectedTag, value);
                // A null selection updates the field but skips the reload; the next reload
                // triggered elsewhere then sends 0 for the tag.
                if (selectedTag != null)
                {
                    LoadParticipantList();
                }
            }
        }

        public PickerDictionary SelectedCategory
        {
            get { return selectedCategory; }

            set
            {
                SetProperty(ref selectedCategory, value);
                if (selectedCategory != null)
                {
                    LoadParticipantList();
                }
            }
        }

        public PickerDictionary SelectedCountry
        {
            get { return selectedCountry; }

            set
            {
                SetProperty(ref selectedCountry, value);
                if (selectedCountry != null)
                {
                    LoadParticipantList();
                }
            }
        }



        /// <summary>
        /// Both are assigned in the constructor: SearchByName passes its string parameter to
        /// SearchName, and CancelSearchByName calls CancelName.
        /// </summary>
        public ICommand SearchByName;
        public ICommand CancelSearchByName;

        public void SearchName(string name)
        {
            // Stored before reloading because LoadParticipantList reads the field, not a
            // parameter.
            searchName = name;
            LoadParticipantList();
        }

        public void CancelName()
        {
            // Set to an empty string rather than null, so the request after a cancel carries an
            // empty name.
            searchName = "";
            LoadParticipantList();
        }

        public ObservableCollection<UserInfo> ParticipantList
        {
            get
            {
                return participantList;
            }

            set
            {
                SetProperty(ref participantList, value);
            }
        }

        public ObservableCollection<PickerDictionary> Tags
        {
            get
            {
                return tags;
            }

            set
            {
                SetProperty(ref tags, value);
            }
        }

        public ObservableCollection<PickerDictionary> Categories
        {
            get
            {
                return categories;
            }

            set
            {
                SetProperty(ref categories, value);
            }
        }

        public ObservableCollection<PickerDictionary> Countries
        {
            get
            {
                return countries;
            }

            set
            {
                SetProperty(ref countries, value);
            }
        }

        /// <summary>
        /// A new command is created on every read, and its string parameter goes straight to the
        /// matching URLLauncher method; the six link properties below follow the same pattern.
        /// </summary>
        public System.Windows.Input.ICommand URLClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenBrowser);
            }
        }

        public System.Windows.Input.ICommand EmailClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenEmail);
            }
        }


        public System.Windows.Input.ICommand FacebookClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenFacebook);
            }
        }


        public System.Windows.Input.ICommand TwitterClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenTwitter);
            }
        }


        public System.Windows.Input.ICommand InstagramClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenInstagram);
            }
        }


        public System.Windows.Input.ICommand LinkedInClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenLinkedIn);
            }
        }


        public System.Windows.Input.ICommand YoutubeClick
        {
            get
            {
                return new Xamarin.Forms.Command<string>(URLLauncher.OpenYoutube);
            }
        }
    }
}
