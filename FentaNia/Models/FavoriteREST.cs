/*
 * Adds and removes favourites on the REST server and fetches the user's favourite lists. Each
 * public Add or Remove method builds a fresh Favorite, sets its owner from
 * App.userinfo.ParticipantId when nonzero or from App.DeviceId otherwise, copies one target id and
 * hands the object to AddToFavorite or RemoveFromFavorite. Those two methods serialize the
 * Favorite to JSON, post it as one form field and swallow every failure. As a result, the returned
 * Task completes normally whether or not the server stored anything. GetFavouriteList reads the
 * lists back by participant id only.
 */
using Coffee.Models;
using SOLVEVAN.Xamarin.Toolkit;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace FentaNia.Models
{
    public class FavoriteREST
    {
        /// <summary>
        /// This owner rule is shared by every builder below. Participant 42 gives PersonId=42 with
        /// DeviceId null, while participant 0 leaves PersonId at 0 and sends the device id as text.
        /// The speaker's id goes to SpeakerId. A null speaker throws here, synchronously, before
        /// any request is sent.
        /// </summary>
        public Task AddSpeakerToFavorite(Speaker speaker)
        {
            // A new Favorite is made per call, so no state carries over between requests, and
            // every field not set below stays 0 or null.
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.SpeakerId = speaker.Id;

            return AddToFavorite(data);
        }

        /// <summary>
        /// Organizers, exhibitors, sponsors and partners all arrive as Company, so only the chosen
        /// target field tells the server which kind the id belongs to.
        /// </summary>
        public Task AddOrganizerToFavorite(Company organizer)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.OrganizerId = organizer.Id;

            return AddToFavorite(data);
        }

        public Task AddExhibitorToFavorite(Company exhibitor)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.ExhibitorId = exhibitor.Id;

            return AddToFavorite(data);
        }
        public Task AddSponsorToFavorite(Company sponsor)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.SponsorId = sponsor.Id;

            return AddToFavorite(data);
        }
        /// <summary>
        /// Targets another participant. The target id is that user's ParticipantId, while the owner
        /// still comes from the current App.userinfo.
        /// </summary>
        public Task AddParticipantToFavorite(UserInfo user)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.ParticipantId = user.ParticipantId;

            return AddToFavorite(data);
        }
        public Task AddPartnerToFavorite(Company partner)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.PartnerId = partner.Id;

            return AddToFavorite(data);
        }

        public Task AddAgendaToFavorite(AgendaItem item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AgendaId = item.Id;

            return AddToFavorite(data);
        }
        /// <summary>
        /// Event points share the AgendaId field with agenda items, so an event point and an agenda
        /// item with the same id produce identical requests.
        /// </summary>
        public Task AddEventPointToFavorite(EventPoint item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AgendaId = item.Id;

            return AddToFavorite(data);
        }


        public Task AddAbstractToFavorite(Abstract item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AbstractId = item.Id;

            return AddToFavorite(data);
        }

        /// <summary>
        /// Removal builds exactly the Favorite that the matching add sent, with the same owner rule
        /// and target field, and posts it to RemoveFromFavorite.
        /// </summary>
        public Task RemoveSpeakerFromFavorite(Speaker speaker)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.SpeakerId = speaker.Id;

            return RemoveFromFavorite(data);
        }


        public Task RemoveOrganizerFromFavorite(Company organizer)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.OrganizerId = organizer.Id;

            return RemoveFromFavorite(data);
        }

        public Task RemoveExhibitorFromFavorite(Company exhibitor)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.ExhibitorId = exhibitor.Id;

            return RemoveFromFavorite(data);
        }
        public Task RemoveSponsorFromFavorite(Company sponsor)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.SponsorId = sponsor.Id;

            return RemoveFromFavorite(data);
        }
        /// <summary>
        /// The target is the other user's ParticipantId and the owner is the current user's,
        /// mirroring AddParticipantToFavorite.
        /// </summary>
        public Task RemoveParticipantFromFavorite(UserInfo user)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.ParticipantId = user.ParticipantId;

            return RemoveFromFavorite(data);
        }

        public Task RemovePartnerFromFavorite(Company partner)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.PartnerId = partner.Id;

            return RemoveFromFavorite(data);
        }

        public Task RemoveAgendaFromFavorite(AgendaItem item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AgendaId = item.Id;

            return RemoveFromFavorite(data);
        }

        /// <summary>
        /// As when adding, the event point id goes into AgendaId, so this request matches
        /// RemoveAgendaFromFavorite for the same id.
        /// </summary>
        public Task RemoveEventPointFromFavorite(EventPoint item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AgendaId = item.Id;

            return RemoveFromFavorite(data);
        }

        public Task RemoveAbstractFromFavorite(Abstract item)
        {
            Favorite data = new Favorite();

            if (App.userinfo.ParticipantId != 0)
            {
                data.PersonId = App.userinfo.ParticipantId;
            }
            else
            {
                data.DeviceId = App.DeviceId.ToString();
            }
            data.AbstractId = item.Id;

            return RemoveFromFavorite(data);
        }

        /// <summary>
        /// Exceptions, such as a network failure, are caught and dropped, and a non-success status
        /// is ignored as well, so the caller never learns that the call failed.
        /// </summary>
        public async Task AddToFavorite(Favorite favorite)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                // Caps the reply at 256000 bytes. An oversize reply throws and is swallowed like
                // any other error.
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "Favorite/AddToFavorite", string.Empty));

                

                // The whole Favorite travels as the JSON value of the form field favoriteObj, for
                // example {"Id":0,"PersonId":42,"DeviceId":null,"SpeakerId":5,...}, with every
                // other id at 0.
                var formContent = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("favoriteObj", JsonConvert.SerializeObject(favorite)),
                    });

                // Awaited, so a caller that awaits the returned Task waits for the full round trip
                // even though the outcome is not reported.
                var response = await httpClient.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();

                }

            }
            catch (Exception ex)
            {

            }


        }


        /// <summary>
        /// Uses the same request shape and silent failure handling as AddToFavorite, posted to
        /// RemoveFromFavorite. Handling a removal of an entry that does not exist is left to the
        /// server.
        /// </summary>
        public async Task RemoveFromFavorite(Favorite favorite)
        {
            try
            {
                HttpClient httpClient = new HttpClient();

                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "Favorite/RemoveFromFavorite", string.Empty));



                var formContent = new FormUrlEncodedContent(new[]
                {
                        new KeyValuePair<string, string>("favoriteObj", JsonConvert.SerializeObject(favorite)),
                    });

                var response = await httpClient.PostAsync(uri, formContent);

                if (response.IsSuccessStatusCode)
                {
                    var responseString = await response.Content.ReadAsStringAsync();

                }

            }
            catch (Exception ex)
            {

            }


        }

        /// <summary>
        /// Identifies the user by ParticipantId alone, so a device-only user with id 0 requests
        /// ".../GetFavourites/0". Returns null on a bad status or any exception. On success, any of
        /// the four lists inside may still be null where the JSON omits them.
        /// </summary>
        public async Task<FavouriteListModel> GetFavouriteList()
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format
                    (App.RestUrlBase + "Favorite/GetFavourites/" + App.userinfo.ParticipantId.ToString(), string.Empty));
                var response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // Deserializes one object that holds the agenda, speaker, exhibitor and
                    // participant lists.
                    return JsonConvert.DeserializeObject<FavouriteListModel>(content);
                }

                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
