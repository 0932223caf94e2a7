/*
 * Checks whether a scanned participant tag may enter one conference zone, and records approved
 * entries, using a REST service and a Xamarin.Forms page. The constructor starts loading the zone
 * by id. While the page is shown, each scanned tag goes to CheckEntry, which asks the server and
 * paints the screen green or red. A green result reveals a confirm button whose handler posts the
 * zone, person and user ids. Cancel, or a successful post, returns the screen to its prompt.
 * zoneData and entryData carry state between these steps, so a confirmation uses whatever the last
 * successful check stored.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

using FentaNia.Models;
using FentaNia.Services;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntryControl : ContentPage
    {
        HttpClient client = new HttpClient();
       
        private ZoneData zoneData;
        private EntryData entryData;

        public EntryControl(int ZoneId)
        {
            InitializeComponent();
            // Fire-and-forget: the constructor returns before the zone arrives, and zoneData stays
            // null until the request succeeds. If it fails, it stays null for good and scans only
            // show the connection error.
            GetZoneDataAsync(ZoneId);            
        }

        /// <summary>
        /// Being async void, any exception here cannot be awaited or caught by the constructor, so
        /// it is caught here.
        /// </summary>
        private async void GetZoneDataAsync(int ZoneId)
        {
            // The address joins App.RestUrl, the conference id and the zone id; zone 5 gives
            // ".../Reception/GetZone/5".
            Uri uri = new Uri(string.Format($"{App.RestUrl}/{App.ConferenceId.ToString()}/Reception/GetZone/{ZoneId.ToString()}", string.Empty));

            try
            {
                var response = await client.GetAsync(uri);
                // A non-success status leaves zoneData null without any message, unlike a thrown
                // exception, which shows the connection error.
                if (response.IsSuccessStatusCode)
                {
                    zoneData = JsonConvert.DeserializeObject<ZoneData>(await response.Content.ReadAsStringAsync());
                    ZoneName.Text = zoneData.Name;
                }
            }
            catch (Exception)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }

        }

        private async void CheckEntry(string NFCTag)
        {
            if (zoneData == null)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
                return;
            }

            // Zone id, tag and user id share one path segment, joined by "<::>". Zone 3, tag ABC
            // and user 7 give ".../CheckEntry/3<::>ABC<::>7". The tag is inserted exactly as
            // scanned.
            Uri uri = new Uri(string.Format($"{App.RestUrl}/{App.ConferenceId.ToString()}/Reception/CheckEntry/{zoneData.Id.ToString()}<::>{NFCTag}<::>{App.userinfo.ParticipantId.ToString()}", string.Empty));

            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    entryData = JsonConvert.DeserializeObject<EntryData>(await response.Content.ReadAsStringAsync());
                    // Nothing of the previous scan stays on screen, such as its confirm button.
                    CleanNextScan();

                    // PassValid says whether the tag is recognised at all. Only then does Access
                    // say whether that person may enter this zone.
                    if (entryData.PassValid == true)
                    {
                        IconImage.IsVisible = true;
                        if (entryData.Access == true)
                        {
                            BoxViewControl.BackgroundColor = Color.Green;
                            IconImage.Source = "checked_symbol.png";
                            // A green result shows confirm but not cancel. The screen stays that
                            // way until confirm succeeds or the next scan's result clears it.
                            ConfirmEntry.IsVisible = true;
                        }
                        else
                        {
                            BoxViewControl.BackgroundColor = Color.Red;
                            IconImage.Source = "cross_sign.png";
                            CheckControl.Text = "Uczestnik: " + entryData.Name + " NIE ma prawa dostępu ";
                            Cancel.IsVisible = true;
                        }
                    }
                    else
                    {
                        BoxViewControl.BackgroundColor = Color.Red;
                        IconImage.Source = "error.png";
                        IconImage.IsVisible = true;
                        CheckControl.Text = "Nieprawidłowy identyfikator";
                        CheckControl2.Text = "";
                        Cancel.IsVisible = true;
                    }
                }
            }
            catch (Exception)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }

        }

        /// <summary>
        /// ConfirmEntry is made visible only on a green check, so this normally follows one. It
        /// sends the ids held in zoneData and entryData from the most recent successful check.
        /// </summary>
        async void ConfirmEntryClickedAsync(object sender, EventArgs e)
        {
            Uri uri = new Uri(string.Format($"{App.RestUrl}/{App.ConferenceId.ToString()}/Reception/RegisterEntry", string.Empty));

            // The three ids go as form fields in the POST body rather than in the path.
            var values = new FormUrlEncodedContent(new[]
            {
                new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                new KeyValuePair<string, string>("personId", entryData.PersonId.ToString()),
                new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
            });

            try
            {
                var response = await client.PostAsync(uri, values);
                // The reply body is read but not used. On a failure status the screen is left as
                // it was, so confirm can be pressed again.
                if (response.IsSuccessStatusCode)
                {
                    await response.Content.ReadAsStringAsync();
                    CleanNextScan();
                }
            }
            catch (Exception)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }
        }


        void CancelClicked(object sender, EventArgs e)
        {
            CleanNextScan();
        }


        /// <summary>
        /// Returns the page to its waiting prompt by hiding both buttons, the icon and the second
        /// line, and resetting the colour. It runs when a check result arrives, on cancel, and
        /// after a successful registration.
        /// </summary>
        void CleanNextScan()
        {
            ConfirmEntry.IsVisible = false;
            Cancel.IsVisible = false;
            BoxViewControl.BackgroundColor = Color.White;
            CheckControl.Text = "Zeskanuj identyfikator uczestnika";
            CheckControl2.Text = "";
            CheckControl2.IsVisible = false;
            IconImage.IsVisible = false;
        }


        void ZoneHistoryClicked(object sender, EventArgs e)
        {
            // No history without a loaded zone.
            if (zoneData != null)
                Navigation.PushModalAsync(new ZoneHistory(zoneData.Id));
        }

        // The phone's reader hands each tag it reads to the scanner service; read only while this
        // page is shown.
        private void BarcodeScanner_OnBarcodeScann(object sender, BarcodeEventArgs e)
        {
            CheckEntry(e.Barcode);
        }

        /// <summary>
        /// Subscribing here and unsubscribing in OnDisappearing pairs each handler addition with a
        /// removal. Scanning therefore only reaches CheckEntry while the page is showing.
        /// </summary>
        protected override void OnAppearing()
        {
            BarcodeScanner.OnBarcodeScann += BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Start();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            BarcodeScanner.OnBarcodeScann -= BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Stop();
            base.OnDisappearing();
        }

    }

    /// <summary>
    /// Newtonsoft fills these public fields from the JSON returned by CheckEntry.
    /// </summary>
    public class EntryData
    {
        public bool PassValid;
        public int PersonId;
        public bool Access;
        public string Name;
        public string LastEntry;
    }
}
