// Stand-in for the conference REST server: Agenda controller (days with items, links, questions and their upvotes).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Agenda
    {
        // The grids of speakers and moderators are two to a row, about 175 high, under a 40 high header.
        static int Height(int count) => count == 0 ? 0 : 40 + (count + 1) / 2 * 175;

        // One seed item as the app reads it: IsFavourite for `who`, the speakers of SpeakerCategory "moderator" moved
        // from SpeakersList to ModeratorsList (the favourites loader does not move them itself), and the heights of both grids.
        static JObject Item(Store store, JToken seed, string who)
        {
            var item = (JObject)seed.DeepClone();
            var moderators = item["SpeakersList"].Where(s => (string)s["SpeakerCategory"] == "moderator").ToList();
            item["IsFavourite"] = Favorite.Is(store, who, "AgendaId", item["Id"]);
            item["ModeratorsList"] = new JArray(moderators);
            moderators.ForEach(m => m.Remove());
            item["SpeakersHeight"] = Height(item["SpeakersList"].Count());
            item["ModeratorHeight"] = Height(moderators.Count);
            return item;
        }

        public static IEnumerable<JObject> Items(Store store, string who) =>
            store["agendaDays"].SelectMany(d => d["AgendaItems"]).Select(i => Item(store, i, who));

        // [AgendaDay{DateUTC, AgendaItems}]: every day, with the items `keep` lets through.
        static JArray Days(Store store, string who, Func<JObject, bool> keep) => new JArray(store["agendaDays"].Select(d =>
            new JObject { ["DateUTC"] = d["DateUTC"], ["AgendaItems"] = new JArray(d["AgendaItems"].Select(i => Item(store, i, who)).Where(keep)) }));

        static IEnumerable<JToken> Questions(Store store, string itemId) =>
            store["agendaQuestions"].Where(q => (string)q["AgendaItemId"] == itemId);

        public static void Map(WebApplication app, Store store)
        {
            // AG1: ?PersonId= (or ?DeviceId=) -> the whole agenda by day.
            app.MapGet("/Agenda/GetAgendaItems", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Days(store, Favorite.Who(req), i => true));
            });
            // AG2: /{pid} -> the participant's favourite items by day.
            app.MapGet("/Agenda/GetFavouriteAgendaItems/{pid}", (string pid) =>
            {
                lock (store.Gate) return Store.Json(Days(store, pid, i => (bool)i["IsFavourite"]));
            });
            // AG3: ?PersonId= -> the items open for questions, as one list.
            app.MapGet("/Agenda/GetQuestionAgendaItems", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Items(store, Favorite.Who(req)).Where(i => (bool?)i["IsAskingQuestion"] == true));
            });
            // AG4: the item's links.
            app.MapGet("/Agenda/GetAgendaLinks/{id}", (string id) =>
            {
                lock (store.Gate) return Store.Json(Items(store, null).FirstOrDefault(i => (string)i["Id"] == id)?["Links"] ?? new JArray());
            });
            // AG5: the item's questions, most supported first.
            app.MapGet("/Agenda/GetAgendaQuestions/{id}", (string id) =>
            {
                lock (store.Gate)
                    return Store.Json(Questions(store, id).OrderByDescending(q => (int)q["Popularity"]).Select(q => new JObject
                    {
                        ["Id"] = q["Id"], ["PersonId"] = q["PersonId"], ["Question"] = q["Question"], ["QuestionDateTime"] = q["QuestionDateTime"], ["Popularity"] = q["Popularity"]
                    }));
            });
            // AG6: form agendaItemId, personId, question -> a new question with no support yet.
            app.MapPost("/Agenda/SaveNewQuestion", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var all = store["agendaQuestions"];
                    all.Add(new JObject
                    {
                        ["Id"] = Chat.NextId(all), ["AgendaItemId"] = int.Parse(form["agendaItemId"]),
                        ["PersonId"] = int.Parse(form["personId"]), ["Question"] = (string)form["question"],
                        ["QuestionDateTime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), ["Popularity"] = 0, ["Voters"] = new JArray()
                    });
                    return Store.Json("OK");
                }
            });
            // AG7: form agendaItemId, personId, questionId -> one more supporter, once per person.
            app.MapPost("/Agenda/PopulateQuestion", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var question = Questions(store, form["agendaItemId"]).FirstOrDefault(q => (string)q["Id"] == form["questionId"]);
                    if (question == null) return Results.NotFound();
                    var voters = (JArray)question["Voters"];
                    if (!voters.Any(v => (string)v == form["personId"]))
                    {
                        voters.Add(int.Parse(form["personId"]));
                        question["Popularity"] = (int)question["Popularity"] + 1;
                    }
                    return Store.Json("OK");
                }
            });
        }
    }
}
