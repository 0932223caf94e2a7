/*
 * Builds a page with one button per zone fetched for the current participant and opens a
 * zone-specific page on tap. LoadZonesAsync reads the zone list as JSON from the reception
 * endpoint and adds buttons to ZoneList. Each button carries the zone Id as CommandParameter and a
 * type key as AutomationId. ZoneButton_Clicked reads that key back to pick the page to push. Any
 * exception shows an alert, while a non-success status adds no buttons and shows nothing.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ZoneChooser : ContentPage
    {
        HttpClient client;
        List<Zone> zoneList;
        public ZoneChooser()
        {
            InitializeComponent();

            client = new HttpClient();
            // A response body larger than this limit makes the read throw, which lands in the
            // catch and shows the connection alert.
            client.MaxResponseContentBufferSize = 256000;

            // Not awaited: buttons appear after the constructor returns; a failed load is reported
            // by LoadZonesAsync itself.
            LoadZonesAsync();
        }

        private async Task LoadZonesAsync()
        {
            // string.Format has no placeholder to fill here, so the URL is the concatenation
            // alone; participant 42 gives RestUrlBase + "/Reception/GetZones/42".
            var uri = new Uri(string.Format(App.RestUrlBase + "/Reception/GetZones/" + App.userinfo.ParticipantId.ToString(), string.Empty));

            try
            {
                var response = await client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    zoneList = JsonConvert.DeserializeObject<List<Zone>>(content);

                    // A body of JSON null deserializes to null, so Count throws and the catch
                    // shows the alert.
                    if (zoneList.Count > 0)
                    {
                        foreach (Zone zone in zoneList)
                        {
                            // A "rej_we_wy" zone gets "_entrance" appended so ZoneButton_Clicked opens entry
                            // registration; every other zone keeps its raw type as AutomationId.
                            if (zone.ZoneType == "rej_we_wy")
                            {
                                var button = new Button();

                                // Only this branch turns a null name into empty text.
                                button.Text = zone.Name ?? "";
                                // Boxed int; ZoneButton_Clicked unboxes it with a cast to int.
                                button.CommandParameter = zone.Id;
                                button.StyleClass = new List<string>();
                                button.StyleClass.Add("small");
                                button.AutomationId = zone.ZoneType + "_entrance";
                                button.Clicked += ZoneButton_Clicked;

                                ZoneList.Children.Add(button);
                            }
                            else
                            {
                                var button = new Button();

                                // Name is used as is here and may be null.
                                button.Text = zone.Name;
                                button.CommandParameter = zone.Id;
                                button.StyleClass = new List<string>();
                                button.StyleClass.Add("small");
                                // The raw type is matched directly in ZoneButton_Clicked, for
                                // example "kontrola_dostepu".
                                button.AutomationId = zone.ZoneType;
                                button.Clicked += ZoneButton_Clicked;

                                ZoneList.Children.Add(button);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Shown for any exception, including malformed JSON, not only for network errors.
                await DisplayAlert("", "Błąd połączenia. Spróbuj ponownie.", "OK");
            }
        }

        /// <summary>
        /// Dispatches on AutomationId set in LoadZonesAsync. A zone type not named below gives a
        /// button that does nothing.
        /// </summary>
        private void ZoneButton_Clicked(object sender, EventArgs e)
        {
            // Every subscribed button is created in LoadZonesAsync, so sender is always a Button
            // carrying a boxed int.
            Button button = (Button)sender;
            // Each branch passes the zone Id. The two registration pages also take a flag, true
            // for the entrance branch and false for the exit branch.
            if (button.AutomationId == "kontrola_dostepu")
                Navigation.PushAsync(new EntryCheck((int)button.CommandParameter));
            else if (button.AutomationId == "rej_we_wy_entrance")
                Navigation.PushAsync(new EntryRegistrationNN((int)button.CommandParameter, true));
            else if (button.AutomationId == "rej_we_wy_exit")
                Navigation.PushAsync(new EntryRegistration((int)button.CommandParameter, false));
            else if (button.AutomationId == "kontrola_wejscia")
                Navigation.PushAsync(new EntryControl((int)button.CommandParameter));
            else if (button.AutomationId == "kontrola_kamera")
                Navigation.PushAsync(new EntryControlBarcode((int)button.CommandParameter));
        }
    }

    /// <summary>
    /// Shape of one zone in the GetZones JSON, filled by Newtonsoft through the property setters.
    /// </summary>
    public class Zone
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string ZoneType { get; set; }

        public bool AutoRegistration { get; set; }
        public bool MultipleEntry { get; set; }

        public Zone()
        {
        }
    }
}
