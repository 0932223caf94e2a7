/*
 * Sets up the Xamarin.Forms application: it loads a saved language, registers the icon fonts,
 * applies the UI culture, subscribes to Firebase push events and picks the first page from the
 * network state and the remembered session. Static fields hold the shared session (user,
 * conference, language and current page). Other code reads these fields, and OnSleep copies them
 * into Application.Current.Properties. RestUrl and RestUrlBase build the REST address from an
 * environment variable or Installation, plus ConferenceId and CurrentLang. After OnStart,
 * connectivity changes swap MainPage between the offline page, the menu and the login page.
 */
using Coffee.Models;
using FentaNia.Resx;
using ImageCircle.Forms.Plugin;
using Plugin.FirebasePushNotification;
using Plugin.Iconize;
using Plugin.Iconize.Fonts;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	public partial class App : Application
	{
        /// <summary>
        /// A non-empty FENTANIA_REST_URL environment variable comes first. Otherwise Installation
        /// picks the address, and any other value, null included, gets the same address as
        /// "coffee".
        /// </summary>
        public static string RestUrl 
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("FENTANIA_REST_URL");
                if (!string.IsNullOrEmpty(url))
                {
                    return url;
                }
                if (Installation == "coffee")
                {
                    return "https://conference-api.example/mobileapp/restapi/v2.0/";
                }
                else if (Installation == "uj")
                {
                    return "https://university-conference.example/mobileapp/restapi/v1.1/";
                }
                return "https://conference-api.example/mobileapp/restapi/v2.0/";
            }
        }
        public static string RestUrlBase
        {
            get
            {
                // Appends the conference and language segments to RestUrl, so with ConferenceId
                // 1611 and CurrentLang "pl" the result ends in "1611/pl/".
                return RestUrl + "/" + ConferenceId + "/" + App.CurrentLang + "/";
            }
        }

        public static UserInfo userinfo;
        /// <summary>
        /// The constructor opens the menu only when this is non-zero, along with a set user and
        /// page.
        /// </summary>
        public static int ConferenceId = 1611;
        /// <summary>
        /// Stays empty until the token-refresh handler registered in the constructor receives a
        /// token.
        /// </summary>
        public static string DeviceId = string.Empty;
        public static string Installation;
        public static string LangDefault = "pl";
        /// <summary>
        /// LoadLanguage replaces this with a non-empty stored "lang". The constructor uses
        /// LangDefault only when this is empty.
        /// </summary>
        public static string CurrentLang = "pl";
        public static Page CurrentPage;
        public static Coffee.Models.MenuItem CurrentMenuItem;

        public App()
        {
            try { 
                LoadLanguage();
                InitializeComponent();
                Iconize.With(new FontAwesomeSolidModule()).With(new FontAwesomeRegularModule()).With(new FontAwesomeBrandsModule());

                //Check for internet connectivity
                var networkAccess = Xamarin.Essentials.Connectivity.NetworkAccess;
                //Set current language
                var culture = new CultureInfo(CurrentLang != "" ? CurrentLang : LangDefault);
                Thread.CurrentThread.CurrentUICulture = culture;
                // Setting both the thread UI culture and AppLang.Culture makes resource lookups
                // through AppLang return the chosen language.
                AppLang.Culture = culture;
                //Set token on refresh
                CrossFirebasePushNotification.Current.OnTokenRefresh += (s, p) =>
                {
                    // Only the latest token is kept, because each refresh overwrites the previous
                    // one.
                    DeviceId = p.Token;
                };

                // Handle Notification when app is running
                CrossFirebasePushNotification.Current.OnNotificationReceived += (s, p) =>
                {
                    ProcessPushNotification(p.Data);
                };

                // Handle Notification when app is in background
                CrossFirebasePushNotification.Current.OnNotificationOpened += (s, p) =>
                {
                    // Opened notifications go through the same handler as received ones, so
                    // tapping a notification shows the same pop-up.
                    ProcessPushNotification(p.Data);
                };

                // Only full Internet access counts here. Local, ConstrainedInternet, None and
                // Unknown all show the offline page at start-up.
                if (networkAccess == NetworkAccess.Internet)
                {
                    //userinfo is set then try to open current page
                    //userinfo is null then opens login page
                    //in any other case opens login page
                    if (userinfo != null && CurrentPage != null && ConferenceId !=0)
                    {
                        // Strips everything up to the first dot of the full type name, e.g.
                        // "FentaNia.Views.Agenda" gives "Views.Agenda". With no dot,
                        // IndexOf returns -1 and the whole name is kept.
                        string typeName = CurrentPage.GetType().ToString();
                        int index = typeName.IndexOf('.');
                        string currentpage = typeName.Substring(index + 1);
                        MainPage = new MainMenu(currentpage);
                    }
                    else
                    {
                        LoginPage login = new LoginPage();
                        MainPage = new NavigationPage(login);
                    }
                } else
                {
                    MainPage = new NoInternetConnection();
                }
            } catch (Exception e)
            {
                // Without a main page the app cannot run; the start-up error is passed on, so the
                // platform reports it.
                throw;
            }
        }

        protected override void OnStart()
        {
            // The handler is attached in OnStart rather than the constructor, so connectivity
            // changes switch pages only once the app has started.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected async void LoadLanguage()
        {
            // A missing key gives null, which leaves CurrentLang at its default.
            string lang = await SecureStorage.GetAsync("lang");
            if (lang != null && lang != "")
            {
                App.CurrentLang = lang;
            }
        }

        protected async void LoginToConference()
        {
            ConferenceREST cr = new ConferenceREST();
            await cr.LoginToConference(App.userinfo);
        }

        protected override void OnSleep()
        {
            // Stores the session in the application property dictionary when the app goes to
            // sleep. OnResume restores nothing here.
            Application.Current.Properties["userInfo"] = userinfo;
            Application.Current.Properties["conferenceId"] = ConferenceId;
            Application.Current.Properties["currentPage"] = CurrentPage;
        }

        protected override void OnResume()
        {
        }

        //Handle notification when app is running
        void ProcessPushNotification(IDictionary<string, object> data)
        {
            // Each value stays empty when its key is absent, so a pop-up can appear with a blank
            // title or body.
            string action = string.Empty;
            string title = string.Empty;
            string msg = string.Empty;
            foreach (var x in data)
            {
                if (x.Key == "action")
                {
                    action = x.Value.ToString();
                }
                if (x.Key == "popUpTitle")
                {
                    title = x.Value.ToString();
                }
                if (x.Key == "popUpBody")
                {
                    msg = x.Value.ToString();
                }
            }
            // Only the "popUp" action is acted on. Any other action, or none, has no visible
            // effect here.
            if (action == "popUp")
            {
                PushPopUp pop = new PushPopUp(title, msg);
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pop, true);
            }
        }

        void Connectivity_ConnectivityChanged(object sender, Xamarin.Essentials.ConnectivityChangedEventArgs e)
        {
            var networkAccess = e.NetworkAccess;
            // Unknown is treated like no network. Local and ConstrainedInternet match neither
            // branch and leave MainPage as it is.
            if (networkAccess == NetworkAccess.Unknown || networkAccess == NetworkAccess.None)
            {
                MainPage = new NoInternetConnection();
            } else if (networkAccess == NetworkAccess.Internet)
            {
                // A signed-in user gets the menu back on the page they were on, as at start-up.
                if (userinfo != null && CurrentPage!= null) { 
                    string typeName = CurrentPage.GetType().ToString();
                    MainPage = new MainMenu(typeName.Substring(typeName.IndexOf('.') + 1));
                } else
                {
                    MainPage = new LoginPage();
                }

            }
        }

    }
}
