// Stand-in for the conference REST server: Form controller (the registration form, its terms and new registrations).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Form
    {
        public static void Map(WebApplication app, Store store)
        {
            // FO1: Form{Id, Name, QuestionList:[FormQuestion]}; "Field" names the account field a question fills.
            app.MapGet("/Form/GetRegistrationForm", () => { lock (store.Gate) return Store.Json(store.Data["registrationForm"]); });
            // FO2: [RegistrationTerm{Id, Type ("checkbox"/"info"), Content, IsObligatory 1/0}].
            app.MapGet("/Form/GetRegistrationTerms", () => { lock (store.Gate) return Store.Json(store["registrationTerms"]); });
            // FO3: form questionnaireId (= Form.Id), answers ("qid<::>value" joined by <&>; password = SHA-1 hex), termsSelected
            // (term ids joined by <&>). An e-mail outside the form's Domain answers "NOT_AUTHORIZED", a known login
            // "DUPLICATE_EMAIL"; otherwise a new account (which can then sign in) and the registration are kept: "OK".
            app.MapPost("/Form/SaveFormResult", async (HttpRequest req) =>
            {
                var post = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var form = store.Data["registrationForm"];
                    if ((string)form["Id"] != post["questionnaireId"]) return Results.NotFound();
                    var answers = new JObject();
                    foreach (var pair in ((string)post["answers"] ?? "").Split("<&>", StringSplitOptions.RemoveEmptyEntries).Select(a => a.Split("<::>")))
                        answers[pair[0]] = pair.Length > 1 ? pair[1] : "";
                    var acc = (JObject)form["NewAccount"].DeepClone();
                    foreach (var q in form["QuestionList"].Where(q => q["Field"] != null))
                        acc[(string)q["Field"]] = answers[(string)q["Id"]] ?? "";
                    var login = (string)acc["Login"];
                    if (!login.EndsWith("@" + form["Domain"], StringComparison.OrdinalIgnoreCase)) return Store.Json("NOT_AUTHORIZED");
                    if (Account.ByLogin(store, login) != null)
                        return Store.Json("DUPLICATE_EMAIL");
                    var pid = store["accounts"].Max(a => (int)a["ParticipantId"]) + 1;
                    acc["ParticipantId"] = pid;
                    acc["BarcodeId"] = $"1611{pid:D6}";
                    store["accounts"].Add(acc);
                    store["registrations"].Add(new JObject { ["ParticipantId"] = pid, ["Answers"] = answers,
                        ["Terms"] = new JArray(((string)post["termsSelected"] ?? "").Split("<&>", StringSplitOptions.RemoveEmptyEntries)) });
                    return Store.Json("OK");
                }
            });
        }
    }
}
