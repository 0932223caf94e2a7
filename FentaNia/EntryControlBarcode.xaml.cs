/*
 * Entry checkpoint page that loads one zone when it is created, scans a participant's barcode with
 * the camera and asks the server whether that pass may enter the zone. It then colours the screen
 * by the answer and, when access is granted, lets the operator post the entry. GetZoneDataAsync
 * fills zoneData, CheckEntry fills entryData, and ConfirmEntryClickedAsync reads both, so a scan
 * only works once the zone has loaded. CleanNextScan returns the screen to its waiting state after
 * every check, confirm or cancel.
 */
using FentaNia.Models;

using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using ZXing.Mobile;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntryControlBarcode : ContentPage
    {
        /// <summary>
        /// One client shared by every request on this page.
        /// </summary>
        HttpClient client;

        /// <summary>
        /// Stays null until the zone request succeeds, and CheckEntry refuses to run while it is
        /// null.
        /// </summary>
        ZoneData zoneData;
        /// <summary>
        /// Result of the most recent check, whose PersonId is later used when the entry is
        /// confirmed.
        /// </summary>
        EntryData entryData;


        /// <summary>
        /// The zone load is started but not awaited, so the page can show before the zone name
        /// arrives.
        /// </summary>
        public EntryControlBarcode(int ZoneId)
        {
            InitializeComponent();

            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;
            GetZoneDataAsync(ZoneId);   
        }

        /// <summary>
        /// A non-success status leaves zoneData null and shows nothing, while only a thrown
        /// exception shows the error text.
        /// </summary>
        private async void GetZoneDataAsync(int ZoneId)
        {
            // With conference 3 and zone 7 the path ends in "/3/Reception/GetZone/7".
            var uriZoneData = new Uri(string.Format(App.RestUrl + "/" + App.ConferenceId.ToString() + "/Reception/GetZone/" + ZoneId.ToString(), string.Empty));
            try
            {
                var response = await client.GetAsync(uriZoneData);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    zoneData = JsonConvert.DeserializeObject<ZoneData>(content);
                    ZoneName.Text = zoneData.Name;
                }
            }
            catch (Exception)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }
        }

        private async void CheckEntry(string barcode)
        {
            if (zoneData == null)
            {
                CheckControl.Text = "Błąd połączenia. Spróbuj ponownie.";
                return;
            }

            // Zone id, barcode and operator id are joined with "<::>" into one path segment, so
            // zone 7, barcode ABC and participant 12 give "CheckEntryBarcode/7<::>ABC<::>12".
            var uriCheckBarcode = new Uri(string.Format(App.RestUrl + "/" + App.ConferenceId.ToString() + "/Reception/" + "CheckEntryBarcode/" + zoneData.Id.ToString() + "<::>" + barcode + "<::>" + App.userinfo.ParticipantId.ToString(), string.Empty));
            try
            {
                var response = await client.GetAsync(uriCheckBarcode);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    entryData = JsonConvert.DeserializeObject<EntryData>(content);
                    // Nothing of the previous scan stays on screen, such as its confirm button.
                    CleanNextScan();

                    // There are three outcomes: an invalid pass, a valid pass with access, or a
                    // valid pass without access.
                    if (entryData.PassValid)
                    {
                        IconImage.IsVisible = true;

                        if (entryData.Access)
                        {
                            BoxViewControl.BackgroundColor = Color.Green;
                            IconImage.Source = "checked_symbol.png";
                            // Only this branch shows the confirm button, so confirming always
                            // follows a granted check.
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
        /// Posts the zone, the scanned person and the operator, relying on zoneData and entryData
        /// from the preceding check.
        /// </summary>
        async void ConfirmEntryClickedAsync(object sender, EventArgs e)
        {
            var uriConfirmEntry = new Uri(string.Format(App.RestUrl + "/" + App.ConferenceId.ToString() + "/Reception/RegisterEntry", string.Empty));
            var keyValues = new List<KeyValuePair<string, string>>() {
                new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                new KeyValuePair<string, string>("personId", entryData.PersonId.ToString()),
                new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
            };
            // The fields are sent as a form-encoded body rather than in the URL.
            var content = new FormUrlEncodedContent(keyValues);
            try
            {
                var response = await client.PostAsync(uriConfirmEntry, content);
                if (response.IsSuccessStatusCode)
                {
                    // The body is read but ignored, and success only clears the screen, so after a
                    // failed status the result stays up for another try.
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
        /// Restores the waiting state by hiding the buttons and icon, using a white background and
        /// putting the scan prompt back.
        /// </summary>
        private void CleanNextScan()
        {
            ConfirmEntry.IsVisible = false;
            Cancel.IsVisible = false;
            BoxViewControl.BackgroundColor = Color.White;
            CheckControl.Text = "Zeskanuj identyfikator uczestnika";
            CheckControl2.Text = "";
            CheckControl2.IsVisible = false;
            IconImage.IsVisible = false;
        }

        async void btnScan_Clicked(object sender, EventArgs e)
        {
            try
            {
                var scanner = new MobileBarcodeScanner();
                scanner.TopText = "Zeskanuj kod kreskowy lub kod QR ";
                scanner.BottomText = "Najedź czerwoną kreską na kod ";
                var result = await scanner.Scan();
                // A null result skips the check, and CheckEntry is not awaited, so its errors are
                // handled inside it.
                if (result != null)
                    CheckEntry(result.Text);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
