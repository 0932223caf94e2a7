/*
 * Lists participants fetched from a REST service, filtered by a search text, and registers a
 * tapped participant for the zone given at construction. The constructor loads the list with an
 * empty search; the search bar events set searchTxt and reload it. Tapping a row reads the
 * participant id from the tap parameter and asks for confirmation. It then posts the zone and id
 * and shows an alert when the reply grants access. Both requests share one HttpClient.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FentaNia.Models;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using FentaNia.Resx;

namespace FentaNia
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EntrySearchParticipant : ContentPage
    {
        /// <summary>
        /// Used by the participant query and the registration post; its 256000-byte buffer limit
        /// makes larger responses fail.
        /// </summary>
        private HttpClient client;
        private string searchTxt = string.Empty;
        private int zoneId;
        /// <summary>
        /// A successful load replaces this collection rather than filling it, so ItemsSource is
        /// reassigned after each load.
        /// </summary>
        public ObservableCollection<Participant> participantList = new ObservableCollection<Participant>();

        public EntrySearchParticipant(int zoneId)
        {
            this.zoneId = zoneId;

            client = new HttpClient();
            client.MaxResponseContentBufferSize = 256000;

            InitializeComponent();
            this.zoneId = zoneId;

            searchParticipant();
        }

        private async void searchParticipant()
        {
            try
            {
                // After the first load this is the collection bound to the list view, so clearing
                // it empties the view until new results arrive.
                participantList.Clear();

                // searchTxt becomes the query value, e.g. "Nowak" gives
                // /ReceptionNN/GetParticipants/?search=Nowak after the base URL.
                Uri uri = new Uri(string.Format(App.RestUrlBase + "/ReceptionNN/GetParticipants/?search=" + searchTxt, string.Empty));

                HttpResponseMessage response = await client.GetAsync(uri);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    participantList = JsonConvert.DeserializeObject<ObservableCollection<Participant>>(content);
                    participantListView.ItemsSource = participantList;
                }
            }
            catch (Exception)
            {
            }
        }

        private void searchBar_SearchButtonPressed(object sender, EventArgs e)
        {
            searchTxt = searchBar.Text;
            searchParticipant();
        }

        /// <summary>
        /// Only clearing the text reloads, which restores the unfiltered list; other typing waits
        /// for the search button.
        /// </summary>
        private void searchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (searchBar.Text == string.Empty)
            {
                searchTxt = string.Empty;
                searchParticipant();
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The tap's parameter must be the text of an integer participant id.
            int participantId = int.Parse(((TappedEventArgs)e).Parameter.ToString());

            FormUrlEncodedContent formContent = null;

            try
            {
                // Confirm returns at once; the post runs later in OnAction, and only when the user
                // picks the AppLang.TAK button.
                UserDialogs.Instance.Confirm(new ConfirmConfig
                {
                    Message = "Czy na pewno chcesz zarejestrować tego uczestnika ?",
                    OkText = AppLang.TAK,
                    CancelText = AppLang.NIE,
                    OnAction = async (result) =>
                    {
                        if (result)
                        {
                            formContent = new FormUrlEncodedContent(new[]
                            {
                                new KeyValuePair<string, string>("zoneId", zoneId.ToString()),
                                new KeyValuePair<string, string>("indeks_osoby", participantId.ToString()),
                            });

                            Uri uri = new Uri(string.Format(App.RestUrlBase + "/ReceptionNN/RegisterParticipant", string.Empty));

                            try
                            {
                                HttpResponseMessage response = await client.PostAsync(uri, formContent);
                                if (response.IsSuccessStatusCode)
                                {
                                    string content = await response.Content.ReadAsStringAsync();
                                    var checkResult = JsonConvert.DeserializeObject<EntryCheckResult>(content);
                                    // A reply whose Access is false shows no message.
                                    if (checkResult.Access)
                                    {
                                        UserDialogs.Instance.Alert(new AlertConfig
                                        {
                                            Message = "Uczestnik zarejestrowany",
                                        });
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                });
            }
            catch (Exception)
            {
            }
        }
    }
}
