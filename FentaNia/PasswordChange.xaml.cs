/*
 * Checks that the new password and its confirmation are non-empty and equal, then posts the
 * participant id with a SHA-1 hex digest of the new password as form data to the account endpoint.
 * On a success status it confirms the change and replaces the app's root page with a login page.
 * Every failure path shows an alert and leaves the user on this page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using FentaNia.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PasswordChange : ContentPage
    {
        /// <summary>
        /// Created once per page and reused for each tap.
        /// </summary>
        private HttpClient client;

        public PasswordChange()
        {
            client = new HttpClient();
            // A response body over 256000 bytes makes the request throw, which the catch reports
            // as a connection error.
            client.MaxResponseContentBufferSize = 256000;
            InitializeComponent();

        }

        async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {

            try
            {
                // Null and empty text are rejected, but whitespace-only text passes.
                if (NewPassword.Text == string.Empty || NewPassword.Text == null)
                {
                    await DisplayAlert(Resx.AppLang.BLAD_ZMIANY_HASLA, Resx.AppLang.HASLO_PUSTE, "OK");
                    return;
                }
                if (ConfirmNewPassword.Text == string.Empty || ConfirmNewPassword.Text == null)
                {
                    await DisplayAlert(Resx.AppLang.BLAD_ZMIANY_HASLA, Resx.AppLang.HASLO_PUSTE, "OK");
                    return;
                }

                // String != is an ordinal, case-sensitive comparison.
                if (NewPassword.Text != ConfirmNewPassword.Text)
                {
                    await DisplayAlert(Resx.AppLang.BLAD_ZMIANY_HASLA, Resx.AppLang.HASLA_SIE_ROZNIA, "OK");
                    return;
                }

                var values = new List<KeyValuePair<string, string>>
                {
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("passSHA", CoreFunctions.hex_sha1(NewPassword.Text)),
                };

                FormUrlEncodedContent content = new FormUrlEncodedContent(values);

                var uri = new Uri(string.Format(App.RestUrlBase + "Account/SetNewPassword", string.Empty));

                var response = await client.PostAsync(uri, content);

                // Any non-2xx status shows the error title with an empty message.
                if (response.IsSuccessStatusCode)
                {
                    await DisplayAlert("", Resx.AppLang.HASLO_ZMIENIONE, "OK");
                    // Replacing MainPage discards this page, so the user has to log in again.
                    Application.Current.MainPage = new LoginPage();

                }
                else
                    await DisplayAlert(Resx.AppLang.BLAD_ZMIANY_HASLA, "", "OK");

            }
            catch (Exception) { await DisplayAlert(Resx.AppLang.BLAD_ZMIANY_HASLA, "Błąd połączenia. Spróbuj ponownie.", "OK"); }

        }
    }
}
