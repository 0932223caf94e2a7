/*
 * Registers attendees entering or leaving one conference zone by scanning their barcodes. The
 * constructor starts fetching the zone from the REST service. While the page is visible, each
 * scanned barcode is posted to the entrance or exit endpoint together with the zone id, the
 * signed-in participant's id and the barcode. A successful reply shows the scanned participant's
 * name, their registration count and the marker for the current direction. Scans can only register
 * once the zone has loaded.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FentaNia.Models;
using FentaNia.Services;
using Newtonsoft.Json;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntryRegistration : ContentPage
    {
        /// <summary>
        /// One client serves the zone fetch and every registration post for the life of the page.
        /// </summary>
        HttpClient client;
        ZoneData zoneData;
        bool IsEntrance;
        bool IsExit;
        EntryCheckResult checkResult;

        public EntryRegistration(int ZoneId, bool IsEntrance)
        {
            client = new HttpClient();
            // A response larger than this throws inside the awaited call, and the catch then shows
            // the connection error.
            client.MaxResponseContentBufferSize = 256000;
            this.IsEntrance = IsEntrance;
            // IsExit is always the inverse of IsEntrance, so exactly one branch in RegisterEntry
            // builds the request.
            IsExit = !IsEntrance;

            // Fire-and-forget async void; the constructor returns before the zone arrives, so
            // zoneData stays null until the response lands, and a scan before that only shows the
            // connection error.
            GetZoneDataAsync(ZoneId);
            InitializeComponent ();
        }

        private async void GetZoneDataAsync(int ZoneId)
        {
            Uri RequestUri = new Uri(string.Format(App.RestUrl + "/" + App.ConferenceId.ToString() + "/Reception/GetZone/" + ZoneId.ToString(), string.Empty));
            try
            {
                HttpResponseMessage response = await client.GetAsync(RequestUri);

                // A non-success status leaves zoneData null without changing the status text, so
                // every later scan reports a connection error.
                if (response.IsSuccessStatusCode)
                {
                    zoneData = JsonConvert.DeserializeObject<ZoneData>(await response.Content.ReadAsStringAsync());
                    this.ZoneNameLbl.Text = zoneData.Name;
                }
            }
            catch (Exception)
            {
                StatusLbl.Text = "Connection error. Please try again.";
            }
        }

        private async void RegisterEntry(string barcode)
        {
            StatusLbl.IsVisible = true;
            StatusLbl.Text = "Waiting for response";

            // The previous participant's details are hidden first so they are not shown while the
            // new scan is pending.
            ParticipantSL.IsVisible = false;
            RegisterEntrance.IsVisible = false;
            RegisterExit.IsVisible = false;

            string APIName = "";
            FormUrlEncodedContent content = null;

            // Without a loaded zone there is nothing to register in.
            if (zoneData == null)
            {
                StatusLbl.Text = "Connection error. Please try again.";
                return;
            }

            // Both branches send the same three fields; only the endpoint name differs.
            if (IsEntrance)
            {
                APIName = "RegisterEntrance";
                content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode)
                });
            }
            else if (IsExit)
            {
                APIName = "RegisterExit";
                content = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode)
                });
            }

            Uri RequestUri = new Uri(string.Format(App.RestUrl + "/" + App.ConferenceId.ToString() + "/Reception/" + APIName, string.Empty));

            try
            {
                HttpResponseMessage response = await client.PostAsync(RequestUri, content);

                // On a non-success status the "Waiting for response" text stays visible and the
                // details stay hidden.
                if (response.IsSuccessStatusCode)
                {
                    checkResult = JsonConvert.DeserializeObject<EntryCheckResult>(await response.Content.ReadAsStringAsync());
                    StatusLbl.IsVisible = false;
                    ParticipantSL.IsVisible = true;
                    ParticipantNameLbl.Text = checkResult.ParticipantName;
                    RegisteredEntriesLbl.Text = checkResult.RegistrationCount.ToString();

                    if (IsEntrance)
                        RegisterEntrance.IsVisible = true;
                    else
                        RegisterExit.IsVisible = true;
                }
            }
            catch
            {
                StatusLbl.Text = "Connection error. Please try again.";
            }
            
        }

        private void BarcodeScanner_OnBarcodeScann(object sender, BarcodeEventArgs e)
        {
            // Each scan starts its own request, so if scans overlap, the reply that arrives last
            // sets the labels.
            RegisterEntry(e.Barcode);
        }

        protected override void OnDisappearing()
        {
            BarcodeScanner.OnBarcodeScann -= BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Stop();
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            // Subscribing here and unsubscribing in OnDisappearing keeps exactly one handler
            // attached each time the page reappears.
            BarcodeScanner.OnBarcodeScann += BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Start();
            base.OnAppearing();
        }
    }
}
