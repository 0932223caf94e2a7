/*
 * Registers a participant's entrance to or exit from one zone by scanning a barcode. The
 * constructor fixes the direction and starts loading the zone by id from the REST service. The
 * scanner is hooked up only while the page is visible. Each scan posts the zone id, the user id
 * and the barcode to the endpoint for that direction. The reply shows the participant's name and
 * registration count and, when access is granted, reveals the matching entrance or exit indicator.
 * The toolbar opens the participant search for the zone once it has loaded.
 */
using FentaNia.Models;
using FentaNia.Services;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EntryRegistrationNN : ContentPage
	{
        /// <summary>
        /// One client is shared by the zone lookup and every registration post.
        /// </summary>
        private HttpClient client;
        private ZoneData zoneData;

        /// <summary>
        /// The constructor sets IsExit to the negation of IsEntrance, so exactly one is true and
        /// the direction stays fixed for the page's life.
        /// </summary>
        private bool IsEntrance;
        private bool IsExit;

        /// <summary>
        /// Holds only the latest successful reply and is overwritten on each scan.
        /// </summary>
        private EntryCheckResult checkResult;

        public EntryRegistrationNN (int ZoneId, bool IsEntrance)
		{
            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;

            this.IsEntrance = IsEntrance;
            this.IsExit = !IsEntrance;
            
            // The first await inside yields, so InitializeComponent runs before ZoneNameLbl is
            // set. zoneData stays null until the zone response arrives; until then scanning shows
            // the connection error and the toolbar does nothing.
            GetZoneDataAsync(ZoneId);

            InitializeComponent();
        }
        //pobieranie danych strefy po ID
        private async void GetZoneDataAsync(int ZoneId)
        {
            // For ZoneId 5 this requests RestUrlBase + "/ReceptionNN/GetZone/5".
            var uri = new Uri(string.Format(App.RestUrlBase + "/ReceptionNN/GetZone/"+ ZoneId.ToString(), string.Empty));

            try
            {
                var response = await client.GetAsync(uri);
                // On a non-success status nothing is assigned, so zoneData stays null and the zone
                // name label is left unchanged.
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    zoneData = JsonConvert.DeserializeObject<ZoneData>(content);
                    ZoneNameLbl.Text = zoneData.Name;
                }
            }
            catch (Exception)
            {
                // Any exception, whether from the request, deserialization or setting the label,
                // ends here, and zoneData may remain null.
                StatusLbl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }
        }
        //rejestracja wejścia/wyjścia na terenie
        private async void RegisterEntry(string barcode)
        {
            // Resetting the view first hides the previous participant and indicator while this
            // request is pending.
            StatusLbl.IsVisible = true;
            StatusLbl.Text = "Czekam na odpowiedź serwera";
            ParticipantSL.IsVisible = false;
            RegisterEntrance.IsVisible = false;
            RegisterExit.IsVisible = false;

            string URLpath = "";
            FormUrlEncodedContent formData =null;

            // Without a loaded zone there is nothing to register in.
            if (zoneData == null)
            {
                StatusLbl.Text = "Błąd połączenia. Spróbuj ponownie.";
                return;
            }

            // Both branches send the same three fields and differ only in the endpoint name.
            if (IsEntrance)
            {
                URLpath = "RegisterEntrance";
                formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode)
                });
            }
            else if (IsExit)
            {
                URLpath = "RegisterExit";
                formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode)
                });
            }

            // For an exit page this resolves to RestUrlBase + "/ReceptionNN/RegisterExit".
            var uri = new Uri(string.Format(App.RestUrlBase + "/ReceptionNN/" + URLpath, string.Empty));

            try
            {
                var response = await client.PostAsync(uri, formData);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    checkResult = JsonConvert.DeserializeObject<EntryCheckResult>(content);

                    // The participant panel is shown whether or not access was granted.
                    StatusLbl.IsVisible = false;
                    ParticipantSL.IsVisible = true;
                    ParticipantNameLbl.Text = checkResult.ParticipantName;
                    RegisteredEntriesLbl.Text = checkResult.RegistrationCount.ToString();
                    // A granted scan reveals the indicator for this page's direction. A refused
                    // scan leaves both indicators hidden and raises an alert dialog instead.
                    if (checkResult.Access)
                    {
                        if (IsEntrance)
                            RegisterEntrance.IsVisible = true;
                        else
                            RegisterExit.IsVisible = true;
                    }
                    else
                    {
                        var config = new Acr.UserDialogs.AlertConfig();
                        config.Message = "Nieprawidłowy kod kreskowy";
                        Acr.UserDialogs.UserDialogs.Instance.Alert(config);
                    }
                }
            }
            catch (Exception)
            {
                // The participant panel stays hidden, and the status label replaces the waiting
                // message.
                StatusLbl.Text = "Błąd połączenia. Spróbuj ponownie.";
            }
        }

        private void BarcodeScanner_OnBarcodeScann(object sender, BarcodeEventArgs e)
        {
            // RegisterEntry is async void, so overlapping scans each send their own request and
            // update the same labels in the order their replies arrive.
            RegisterEntry(e.Barcode);
        }

        protected override void OnDisappearing()
        {
            // Unhooking here pairs with the subscription in OnAppearing, so the handler is
            // attached only once each time the page reappears.
            BarcodeScanner.OnBarcodeScann -= BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Stop();
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            BarcodeScanner.OnBarcodeScann += BarcodeScanner_OnBarcodeScann;
            BarcodeScanner.Start();
            base.OnAppearing();
        }

        /// <summary>
        /// Przejście do strony wyszukiwania uczestników
        /// </summary>
        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // Clicks are ignored until the zone data has loaded.
            if (zoneData != null)
                Navigation.PushAsync(new EntrySearchParticipant(zoneData.Id));
        }
    }
}
