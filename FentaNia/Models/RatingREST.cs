/*
 * Builds Rating objects for a speaker or an agenda item and posts them to the REST service. The
 * two Add*Rating helpers fill the identity and target fields and hand off to AddRating, which
 * sends the object as JSON inside a form field.
 */
using FentaNia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;


namespace FentaNia.Models
{
    #region Rest
    public class RatingREST
    {
        public Task AddSpeakerRating(Speaker speaker, int RatingValue, string Comment)
        {
            Rating currentRating = new Rating();
            currentRating.RatingValue = RatingValue;
            currentRating.Comment = Comment;

            // A non-zero ParticipantId identifies the user; otherwise the device id string is used
            // and PersonId stays 0.
            if (App.userinfo.ParticipantId != 0)
                currentRating.PersonId = App.userinfo.ParticipantId;
            else
                currentRating.DeviceId = App.DeviceId.ToString();

            currentRating.SpeakerId = speaker.Id;

            return AddRating(currentRating);
        }

        public Task AddAgendaRating(AgendaItem agendaItem, int RatingValue, string Comment)
        {
            Rating currentRating = new Rating();
            currentRating.RatingValue = RatingValue;
            currentRating.Comment = Comment;

            if (App.userinfo.ParticipantId != 0)
                currentRating.PersonId = App.userinfo.ParticipantId;
            else
                currentRating.DeviceId = App.DeviceId.ToString();

            currentRating.AgendaId = agendaItem.Id;

            return AddRating(currentRating);
        }

        public async Task AddRating(Rating rating)
        {
            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Rating/AddRating", string.Empty));

                // The whole Rating, including unused ids left at 0, travels as one JSON string in
                // the form field ratingObj.
                FormUrlEncodedContent encodedData = new FormUrlEncodedContent(new[] {
                     new KeyValuePair<string, string>("ratingObj", JsonConvert.SerializeObject(rating))
                });

                // Any failure, including a non-success status, is swallowed; the returned task
                // completes either way, so callers cannot tell whether the rating was stored.
                var response = await rest.PostAsync(uri, encodedData);
                if (response.IsSuccessStatusCode)
                    await response.Content.ReadAsStringAsync();
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
}
