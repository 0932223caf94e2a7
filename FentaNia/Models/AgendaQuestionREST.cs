/*
 * Three HTTP calls for audience questions on one agenda item: loading the list as JSON, posting a
 * new question, and posting an upvote. Each call builds its own HttpClient, joins App.RestUrlBase
 * with an "/Agenda/..." path, and catches every exception. The loader returns null on an exception
 * but an empty collection on a non-success status. Both posts return the status's success flag, or
 * false on an exception. The posts read App.userinfo.ParticipantId, so the user info must be set
 * before they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace FentaNia.Models
{
    class AgendaQuestionREST
    {
        public async Task<ObservableCollection<AgendaQuestion>> LoadAgendaQuestionListAsync(int AgendaItemId)
        {
            ObservableCollection<AgendaQuestion> agendaQuestionList = new ObservableCollection<AgendaQuestion>();
            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient();

                // A response body larger than 256000 bytes makes the buffered read throw. The
                // catch below then turns that into a null result.
                httpClient.MaxResponseContentBufferSize = 256000;

                // string.Format has no placeholders to fill here, so it returns the text unchanged
                // unless the text contains braces. For example, an id of 7 requests RestUrlBase +
                // "/Agenda/GetAgendaQuestions/7".
                var uri = new Uri(string.Format(App.RestUrlBase + @"/Agenda/GetAgendaQuestions/" + AgendaItemId.ToString(), string.Empty));
                HttpResponseMessage response = await httpClient.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                    // Newtonsoft returns null for a JSON body of "null", so a success reply can
                    // still yield a null list.
                    agendaQuestionList = JsonConvert.DeserializeObject<ObservableCollection<AgendaQuestion>>(content);
                }
                // A non-success status falls through with the empty collection from the start,
                // which looks the same as an item with no questions.
                return agendaQuestionList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a form post with the current ParticipantId. Returns false when the request fails
        /// or the reply is not a success, so the caller can tell whether the save worked.
        /// </summary>
        public async Task<bool> SaveNewQuestion(int AgendaItemId, AgendaQuestion question)
        {
            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient();

                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format(App.RestUrlBase + @"/Agenda/SaveNewQuestion", string.Empty));

                // Sends the body as form fields named agendaItemId, personId and question. The
                // endpoint identifies the author by the participant id, not by anything in the
                // question object.
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("agendaItemId", AgendaItemId.ToString()),
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("question", question.Question),
                });

                HttpResponseMessage response = await httpClient.PostAsync(uri, postData);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                }
                // The result depends only on the HTTP status, so a false value does not tell a
                // server rejection apart from an exception.
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Upvotes by question Id for the current participant, posted as a form. Returns false on
        /// a failed request or reply, the same as SaveNewQuestion.
        /// </summary>
        public async Task<bool> PopulateQuestion(int AgendaItemId, AgendaQuestion question)
        {

            try
            {
                HttpClient httpClient;
                httpClient = new HttpClient();

                httpClient.MaxResponseContentBufferSize = 256000;

                var uri = new Uri(string.Format(App.RestUrlBase + @"/Agenda/PopulateQuestion", string.Empty));

                // Unlike SaveNewQuestion, this sends only the question's Id. The text is not sent.
                var postData = new FormUrlEncodedContent(new[]
                {
                    new KeyValuePair<string, string>("agendaItemId", AgendaItemId.ToString()),
                    new KeyValuePair<string, string>("personId", App.userinfo.ParticipantId.ToString()),
                    new KeyValuePair<string, string>("questionId", question.Id.ToString()),
                });

                HttpResponseMessage response = await httpClient.PostAsync(uri, postData);

                if (response.IsSuccessStatusCode)
                {
                    var content = await response.Content.ReadAsStringAsync();
                }
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
