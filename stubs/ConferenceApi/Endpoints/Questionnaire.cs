// Stand-in for the conference REST server: Questionnaire controller (polls and questionnaires, their questions and answers).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Questionnaire
    {
        // Who answers: the participant when signed in (PersonId/personId not 0), else the device.
        static bool Answered(Store store, JToken q, string pid, string deviceId) =>
            store["questionnaireResults"].Any(r => (int)r["QuestionnaireId"] == (int)q["QuestionnaireId"]
                && (pid is null or "" or "0" ? (string)r["PersonId"] == "0" && (string)r["DeviceId"] == deviceId : (string)r["PersonId"] == pid));

        // Q1/Q2: ?PersonId= (else ?DeviceId=) -> [Questionnaire] of one kind, IsCompleted for that participant or device.
        static IResult List(Store store, HttpRequest req, string kind)
        {
            lock (store.Gate)
                return Store.Json(new JArray(store["questionnaires"].Where(q => (string)q["Kind"] == kind).Select(q =>
                {
                    var item = (JObject)q.DeepClone();
                    item.Remove("Kind");
                    item.Remove("Questions");
                    item["IsCompleted"] = Answered(store, q, req.Query["PersonId"], req.Query["DeviceId"]);
                    return item;
                })));
        }

        public static void Map(WebApplication app, Store store)
        {
            app.MapGet("/Questionnaire/GetQuestionnaireList", (HttpRequest req) => List(store, req, "Questionnaire"));
            app.MapGet("/Questionnaire/GetPollList", (HttpRequest req) => List(store, req, "Poll"));
            // Q3: the questions of the list item's QuestionnaireId (Polish field names, obowiazkowe as 1/0).
            app.MapGet("/Questionnaire/GetQuestionnaireQuestions/{id:int}", (int id) =>
            {
                lock (store.Gate)
                    return store["questionnaires"].FirstOrDefault(q => (int)q["QuestionnaireId"] == id) is JToken q
                        ? Store.Json(q["Questions"]) : Results.NotFound();
            });
            // Q4: form questionnaireId, personId, deviceId, answers = "qid<::>value" joined by <&> (checkbox values joined by <||>);
            // keeps the answers by question id, which marks the questionnaire completed for that participant or device.
            app.MapPost("/Questionnaire/SaveQuestionnaireResult", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    if (!store["questionnaires"].Any(q => (string)q["QuestionnaireId"] == form["questionnaireId"])) return Results.NotFound();
                    var answers = new JObject();
                    foreach (var pair in ((string)form["answers"] ?? "").Split("<&>", StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split("<::>")))
                        answers[pair[0]] = pair.Length > 1 ? pair[1] : "";
                    store["questionnaireResults"].Add(new JObject { ["QuestionnaireId"] = int.Parse(form["questionnaireId"]),
                        ["PersonId"] = (string)form["personId"], ["DeviceId"] = (string)form["deviceId"], ["Answers"] = answers });
                    return Store.Json("OK");
                }
            });
        }
    }
}
