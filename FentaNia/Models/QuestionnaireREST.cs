/*
 * Fetches questionnaire or poll lists and their questions from the REST service, and posts a
 * user's answers back. Each call builds its own HttpClient, identifies the user by ParticipantId
 * when it is non-zero and by the device otherwise, and turns the JSON replies into model lists.
 * The load methods return an empty list on a non-success status and null when anything throws, so
 * callers must handle both.
 */
using FentaNia.Utils;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Threading.Tasks;


namespace FentaNia.Models
{
    #region Rest
    public class QuestionnaireREST
    {
        public async Task<ObservableCollection<Questionnaire>> LoadQuestionnaireListAsync(string Module)
        {
            ObservableCollection<Questionnaire> questionnaireList = new ObservableCollection<Questionnaire>();

            try
            {
                HttpClient rest = new HttpClient();
                // A response bigger than 256000 bytes makes the request throw, and the catch turns
                // that into null.
                rest.MaxResponseContentBufferSize = 256000;
                Uri uri = null;

                string parameter;
                // A signed-in participant, for example ParticipantId 42, gives "PersonId=42"; with
                // 0 the device id is sent instead.
                if (App.userinfo.ParticipantId != 0)
                    parameter = "PersonId=" + App.userinfo.ParticipantId;
                else
                    parameter = "DeviceId=" + App.DeviceId;

                // Module must be exactly "Questionnaire" or "Poll"; any other value leaves uri
                // null, the request throws and the method returns null.
                if (Module == "Questionnaire")
                    uri = new Uri(string.Format(App.RestUrlBase + "/Questionnaire/GetQuestionnaireList/?" + parameter, string.Empty));
                else
                if (Module == "Poll")
                    uri = new Uri(string.Format(App.RestUrlBase + "/Questionnaire/GetPollList/?" + parameter, string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    questionnaireList = JsonConvert.DeserializeObject<ObservableCollection<Questionnaire>>(await response.Content.ReadAsStringAsync());

                return questionnaireList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public async Task<List<QuestionnaireQuestion>> LoadQuestionnaireQuestionsAsync(int QuestionnaireId)
        {
            List<QuestionnaireQuestion> questionnaireQuestions = new List<QuestionnaireQuestion>();

            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                // string.Format gets no placeholders here, so the URL passes through unchanged;
                // the id goes in the path, e.g. 7 gives .../GetQuestionnaireQuestions/7.
                var uri = new Uri(string.Format(App.RestUrlBase + "/Questionnaire/GetQuestionnaireQuestions/" + QuestionnaireId.ToString(), string.Empty));

                var response = await rest.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                    questionnaireQuestions = JsonConvert.DeserializeObject<List<QuestionnaireQuestion>>(await response.Content.ReadAsStringAsync());

                return questionnaireQuestions;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false when the request fails or the reply is not a success, so callers learn
        /// whether the save succeeded.
        /// </summary>
        public async Task<bool> SaveQuestionnaireResult(int QuestionnaireId, string answers)
        {
            try
            {
                HttpClient rest = new HttpClient();
                rest.MaxResponseContentBufferSize = 256000;
                Uri uri = new Uri(string.Format(App.RestUrlBase + "/Questionnaire/SaveQuestionnaireResult", string.Empty));

                // Both personId and deviceId are always sent, whichever one identifies the user;
                // personId is 0 when nobody is signed in.
                FormUrlEncodedContent encodedData = new FormUrlEncodedContent(new[] {
                            new KeyValuePair<string, string> ("questionnaireId", QuestionnaireId.ToString()),
                            new KeyValuePair<string, string> ("personId", App.userinfo.ParticipantId.ToString()),
                            new KeyValuePair<string, string> ("deviceId", App.DeviceId.ToString()),
                            new KeyValuePair<string, string> ("answers", answers)
                        });

                var response = await rest.PostAsync(uri, encodedData);
                // The reply body is read but not used; only the status code decides the returned
                // value.
                if (response.IsSuccessStatusCode)
                    await response.Content.ReadAsStringAsync();
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
    #endregion
}
