/*
 * Signs a user in from a login page. The constructor prepares an HTTP client and fills the fields
 * from secure storage when a saved login and password both exist. The login button checks the
 * fields and builds a UserInfo holding the hashed password and device details. It posts that as
 * JSON in a form field named data and replaces App.userinfo with the server's reply. Depending on
 * that reply, the user sees an error, goes to password change, or has credentials saved or cleared
 * and then moves to conference selection or, after a conference login, the main menu. Changing the
 * language picker sets the culture, stores it and rebuilds the page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Coffee.Models;
using Newtonsoft.Json;
using System.Net.Http;
using System.Collections.Generic;
using Xamarin.Essentials;
using FentaNia.Utils;
using FentaNia.Resx;
using Plugin.Iconize;

using FontAwesome;
using Acr.UserDialogs;
using System.Net.NetworkInformation;
using System.Globalization;
using System.Threading;


namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// One client is created per page and reused for the login post. Its response buffer is
        /// capped at 256000 bytes, so a larger reply makes the post throw, and the catch in the
        /// login handler then shows the connection error.
        /// </summary>
        HttpClient client;

        public LoginPage()
        {
            InitializeComponent();
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;
            if (Device.RuntimePlatform == Device.iOS)
            {
                Padding = new Thickness(10, 20, 10, 10);

            }
            else
            {
                Padding = new Thickness(10, 20, 10, 10);
            }

            // Called without await from the constructor, so the fields may be filled after the
            // page is already on screen; any failure stays inside LoadCredentials.
            LoadCredentials();
        }

        async void LoadCredentials()
        {
            try
            {
                string login = await SecureStorage.GetAsync("login");
                string password = await SecureStorage.GetAsync("password");

                // Both values must be present and non-empty. A saved login without a password
                // leaves the form untouched.
                if (login != null && login != "" && password != null && password != "")
                {
                    RememberMe.IsChecked = true;
                    LoginField.Text = login;
                    PasswordField.Text = password;

                    
                }

            }
            catch (Exception)
            {
                // Possible that device doesn't support secure storage on device.
            }
        }


        async void Button_ClickedAsync(object sender, EventArgs e)
        {
            // Both empty and null text are rejected before any request is made; text made only of
            // spaces still passes.
            if (LoginField.Text == string.Empty || PasswordField.Text == string.Empty || LoginField.Text == null || PasswordField.Text == null)
            {
                await DisplayAlert(AppLang.BLAD_LOGOWANIA, AppLang.NAZWA_LUB_HASLO_PUSTE, "OK");
                return;
            }
            try
            {
                // The loading dialog is disposed when the using block ends, including on the early
                // returns and when an exception moves control to the catch below.
                using (UserDialogs.Instance.Loading(AppLang.TRWA_LOGOWANIE + "...", null, null, true))
                {

                    // A fresh UserInfo replaces any earlier one. The plain password never goes
                    // into it; only the hex_sha1 result of the field text does.
                    App.userinfo = new UserInfo();
                    App.userinfo.Login = LoginField.Text;
                    App.userinfo.Password = CoreFunctions.hex_sha1(PasswordField.Text);
                    App.userinfo.DeviceId = App.DeviceId.ToString();
                    App.userinfo.DevicePlatform = Device.RuntimePlatform;


                    string jsondata = JsonConvert.SerializeObject(App.userinfo);

                    var values = new Dictionary<string, string>
                {
                    { "data", jsondata }
                };

                    var content = new FormUrlEncodedContent(values);

                    // With ConferenceId 0, the post goes to RestUrl with the /0/Account/Login
                    // path; any other id switches to RestUrlBase. For example, ConferenceId 5
                    // posts to RestUrlBase followed by Account/Login.
                    var uri = new Uri(string.Format(App.RestUrl + $"/0/Account/Login", string.Empty));
                    if (App.ConferenceId != 0)
                        uri = new Uri(string.Format(App.RestUrlBase + $"Account/Login", string.Empty));


                    var response = await client.PostAsync(uri, content);
                    if (response.IsSuccessStatusCode)
                    {
                        // The server reply replaces the UserInfo that was sent, so every field
                        // checked next comes from the server.
                        App.userinfo = JsonConvert.DeserializeObject<UserInfo>(await response.Content.ReadAsStringAsync());

                        // A ParticipantId of 0 is treated as wrong credentials, and nothing is
                        // stored in that case.
                        if (App.userinfo.ParticipantId == 0)
                        {
                            await DisplayAlert(AppLang.BLAD_LOGOWANIA, AppLang.NAZWA_LUB_HASLO_ZLE, "OK");
                            return;
                        }

                        // A required password change replaces the main page before credentials are
                        // saved, so RememberMe has no effect on this path.
                        if (App.userinfo.PasswordChange)
                        {
                            Application.Current.MainPage = new IconNavigationPage(new PasswordChange());
                            return;
                        }

                        // Storing username and password if needed
                        try
                        {
                            // The plain text of the fields is stored, not the hash, so that
                            // LoadCredentials can put it straight back into the fields.
                            if (RememberMe.IsChecked)
                            {
                               
                                await SecureStorage.SetAsync("login", LoginField.Text);
                                await SecureStorage.SetAsync("password", PasswordField.Text);
                            }
                            else
                            {
                                SecureStorage.Remove("login");
                                SecureStorage.Remove("password");
                            }
                        }
                        catch (Exception)
                        {
                            // Possible that device doesn't support secure storage on device.
                        }

                        // To jest multiple conference app i trzeba pokazac strone wyboru konferencji
                        if (App.ConferenceId == 0)
                        {
                            Application.Current.MainPage = new IconNavigationPage(new ConferenceSelection());
                        }
                        else
                        {
                            ConferenceREST ConferenceData = new ConferenceREST();
                            // A false result keeps the user on this page with the connection
                            // message, and the main page is not replaced.
                            if (!await ConferenceData.LoginToConference(App.userinfo))
                            {
                                await DisplayAlert(AppLang.BLAD_LOGOWANIA, "Błąd połączenia. Spróbuj ponownie.", "OK");
                                return;
                            }

                            Application.Current.MainPage = new MainMenu();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // The request failed or its reply could not be read.
                await DisplayAlert(AppLang.BLAD_LOGOWANIA, "Błąd połączenia. Spróbuj ponownie.", "OK");
                return;
            }


        }

        void Test_Clicked(object sender, EventArgs e)
        {

        }

        async void Button_ResetPaswordAsync(object sender, EventArgs e)
        {
            // The login field text is what ResetPassword receives; when it is empty, no request is
            // made.
            if (string.IsNullOrEmpty(LoginField.Text))
            {
                await DisplayAlert("", AppLang.PROSZE_PODAC_EMAIL, "OK");
                return;
            }

            ConferenceREST ConferenceData = new ConferenceREST();
            // A reset the server did not take is reported, and the reset stays open for another try.
            if (!await ConferenceData.ResetPassword(LoginField.Text))
            {
                await DisplayAlert("", AppLang.BLAD_ZMIANY_HASLA, "OK");
                return;
            }
            await DisplayAlert("", AppLang.HASLO_ZRESETOWANE, "OK");
            // ForgetPassword is unchecked only after the server has accepted the reset.
            ForgetPassword.IsChecked = false;
        }

        async void Picker_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any item text other than Polski selects English.
            if (Language.SelectedItem.ToString() == "Polski")
            {
                var culture = new CultureInfo("pl");
                // Both the thread UI culture and AppLang.Culture are set, so resource lookups made
                // later use the new language.
                Thread.CurrentThread.CurrentUICulture = culture;
                AppLang.Culture = culture;
                App.CurrentLang = "pl";
            }
            else
            {
                var culture = new CultureInfo("en");
                Thread.CurrentThread.CurrentUICulture = culture;
                AppLang.Culture = culture;
                App.CurrentLang = "en";
            }

            try
            {
                // The choice is saved under lang. If saving fails, the page still switches
                // language for the current session.
                await SecureStorage.SetAsync("lang", App.CurrentLang);
            }
            catch (Exception)
            {
                // Possible that device doesn't support secure storage on device.
            }

            // A new LoginPage is built under the new culture. Text typed into the fields is lost,
            // but the constructor reloads any saved credentials.
            Application.Current.MainPage = new LoginPage();
        }
    }
}
