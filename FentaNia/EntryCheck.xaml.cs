/*
 * Shows a scanning page for one zone: the constructor loads the zone's settings by id, and each
 * scanned barcode is then posted to the reception service as a role or fee entry check. The page
 * shows the participant's details and whether access is granted or denied. The zone data and the
 * last scanned barcode are kept in fields and reused by later requests. When access is denied in a
 * zone that allows conditional entrance, a tap registers the entrance for that last barcode. The
 * scanner is subscribed in OnAppearing and unsubscribed in OnDisappearing.
 */
using FentaNia.Models;
using FentaNia.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntryCheck : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and shared by every request the page makes.
        /// </summary>
        HttpClient client;
        /// <summary>
        /// Stays null until the GetZone request succeeds, and GetEntryCheck refuses to check while
        /// it is null.
        /// </summary>
        ZoneData zoneData;
        EntryCheckResult checkResult;
        /// <summary>
        /// Lets the conditional entrance tap register the same participant that was last checked.
        /// </summary>
        string barcodeScanned;

        /// <summary>
        /// Runs from the constructor without being awaited, so a scan can arrive before zoneData is
        /// set. A non-success status leaves zoneData null and shows no message, while an exception
        /// shows the connection error.
        /// </summary>
        private async void GetZoneDataAsync(int ZoneId)
        {
            try
            {
                // For zone id 7 this gives the base URL followed by "/Reception/GetZone/7".
                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Reception/GetZone/" + ZoneId.ToString(), string.Empty));
                HttpResponseMessage response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    zoneData = Newtonsoft.Json.JsonConvert.DeserializeObject<ZoneData>(await response.Content.ReadAsStringAsync());
                    ZoneNameLbl.Text = zoneData.Name;
                }
            }
            catch (Exception ex)
            {
                StatusLbl.Text = "Connection error. Please try again.";
            }
        }

        private async void GetEntryCheck(string barcode)
        {
            barcodeScanned = barcode;
            // Clears the previous scan's result panels so they are not shown while the new request
            // is pending.
            StatusLbl.IsVisible = true;
            StatusLbl.Text = "Waiting for response";
            ParticipantSL.IsVisible = false;
            AccessGrantedSL.IsVisible = false;
            AccessDeniedSL.IsVisible = false;
            ConditionEntrance.IsVisible = false;
            LiczbaWejsc.IsVisible = false;
            OstatnieWejscie.IsVisible = false;
            string action = "";
            FormUrlEncodedContent formData = null;


            // Without a loaded zone there is nothing to check against.
            if (zoneData == null)
            {
                StatusLbl.Text = "Connection error. Please try again.";
                return;
            }

            // If a zone has both flags set, the role check wins. Role ids are sent as one comma
            // list, so RoleTab {2, 5} becomes "2,5".
            if (zoneData.IsRoleCheck)
            {
                action = "CheckEntryRole";
                formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode),
                    new KeyValuePair<string, string>("roleList", string.Join(",", zoneData.RoleTab)),
                });
            }
            else if (zoneData.IsFeeCheck)
            {
                action = "CheckEntryFee";
                formData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
                    new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("barcode", barcode),
                    new KeyValuePair<string, string>("feeList", string.Join(",", zoneData.FeeTab)),
                });
            }

            // The endpoint is the action name chosen above, appended to "/Reception/".
            Uri uri = new Uri(string.Format(App.RestUrlBase + "/Reception/" + action, string.Empty));
            try
            {
                HttpResponseMessage response = await client.PostAsync(uri, formData);
                // On a non-success status, "Waiting for response" stays visible and every result
                // panel stays hidden.
                if (response.IsSuccessStatusCode)
                {
                    checkResult = Newtonsoft.Json.JsonConvert.DeserializeObject<EntryCheckResult>(await response.Content.ReadAsStringAsync());
                    StatusLbl.IsVisible = false;
                    ParticipantSL.IsVisible = true;
                    ParticipantNameLbl.Text = checkResult.ParticipantName;
                    RegisteredEntriesLbl.Text = checkResult.RegistrationCount.ToString();
                    LiczbaWejsc.IsVisible = true;
                    OstatnieWejscie.IsVisible = true;
                    LiczbaWejscLbl.Text = checkResult.EntranceCount.ToString();
                    OstatnieWejscieLbl.Text = checkResult.LastEntrance;
                    // The conditional entrance option appears only when access is denied and the
                    // zone has IsEntranceCondition set.
                    if (checkResult.Access)
                    {
                        ConditionEntrance.IsVisible = false;
                        AccessGrantedSL.IsVisible = true;                       
                    }
                    else
                    {
                        if(zoneData.IsEntranceCondition)
                        {
                            ConditionEntrance.IsVisible = true;
                        }
                        AccessDeniedSL.IsVisible = true;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                StatusLbl.Text = "Connection error. Please try again.";
            }

            
        }

        /// <summary>
        /// Posts RegisterEntrance with the zone, the current user and the barcode kept by
        /// GetEntryCheck. It shows an alert on success, and any failure produces no message.
        /// </summary>
        private async void ConditionEntrance_Tapped(object sender, EventArgs e)
        {
	        string action = "";
	        FormUrlEncodedContent formData = null;
	        try
	        {
	            action = "RegisterEntrance";
	            formData = new FormUrlEncodedContent(new[]
	            {
	                new KeyValuePair<string, string>("zoneId", zoneData.Id.ToString()),
	                new KeyValuePair<string, string>("userId", App.userinfo.ParticipantId.ToString()),
	                new KeyValuePair<string, string>("barcode", barcodeScanned)
	            });
	
	
	            Uri uri = new Uri(string.Format(App.RestUrlBase + "/Reception/" + action, string.Empty));
	          
	                HttpResponseMessage response = await client.PostAsync(uri, formData);
	                if (response.IsSuccessStatusCode)
	                {
	                    Acr.UserDialogs.AlertConfig alertConfig = new Acr.UserDialogs.AlertConfig();
	                    alertConfig.Message ="Zarejestrowano wejście";
	                    Acr.UserDialogs.UserDialogs.Instance.Alert(alertConfig);
	                }
	            }            
	            catch (Exception ex)
	            {
	                
	            }
        }

        /// <summary>
        /// Because GetEntryCheck is async void, only exceptions thrown before its first await reach
        /// this catch.
        /// </summary>
        private void BarcodeScanner_OnBarcodeScann(object sender, BarcodeEventArgs e)
        {
            try
            {
                GetEntryCheck(e.Barcode);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Detaches the handler and stops the scanner, so scans made while the page is hidden
        /// trigger no checks.
        /// </summary>
        protected override void OnDisappearing()
        {
            try
            {
                BarcodeScanner.OnBarcodeScann -= BarcodeScanner_OnBarcodeScann;
                BarcodeScanner.Stop();
                base.OnDisappearing();
            }
           catch(Exception ex)
            {}
        }
        protected override void OnAppearing()
        {
            try
            {
                // The handler is attached on each appearance and removed on each disappearance, so
                // it is attached once while the page is visible.
                BarcodeScanner.OnBarcodeScann += BarcodeScanner_OnBarcodeScann;
                BarcodeScanner.Start();
                base.OnAppearing();
            }
            catch (Exception ex)
            { }
        }
        public EntryCheck(int ZoneId)
        {
            InitializeComponent();
            client = new HttpClient();
            // Responses over 256000 bytes make the request throw, which the callers' catch blocks
            // treat like a connection error.
            client.MaxResponseContentBufferSize = 256000;
            GetZoneDataAsync(ZoneId);
        }
    }
}
