// Stand-in for the conference REST server: Speaker controller (speakers, flat and grouped by category).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Speaker
    {
        // The seed speakers, when a name is given only those whose full name contains it, each with IsFavorite for `who`
        // and its agenda: the items of "agendaDays" that name the speaker, as AgendaSpeaker{SpeakerCategory, AgendaItem}.
        static IEnumerable<JObject> Speakers(Store store, string who, string name) =>
            store["speakers"].Children<JObject>()
                .Where(s => string.IsNullOrEmpty(name) || $"{s["FirstName"]} {s["LastName"]}".Contains(name, StringComparison.OrdinalIgnoreCase))
                .Select(s =>
                {
                    var sp = (JObject)s.DeepClone();
                    sp["IsFavorite"] = Favorite.Is(store, who, "SpeakerId", s["Id"]);
                    sp["AgendaItemsList"] = new JArray(store["agendaDays"].SelectMany(d => d["AgendaItems"]).SelectMany(i => i["SpeakersList"]
                        .Where(a => (string)a["Speaker"]["Id"] == (string)s["Id"]).Select(a => new JObject { ["SpeakerCategory"] = a["SpeakerCategory"], ["AgendaItem"] = i })));
                    return sp;
                });

        public static void Map(WebApplication app, Store store)
        {
            // SP1: ?ParticipantId=[&Params=] -> [Speaker].
            app.MapGet("/Speaker/GetSpeakers", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Speakers(store, Favorite.Who(req, "ParticipantId"), null));
            });
            // SP2: ?PersonId=[&Params=][&name=] -> array of arrays of Speaker, one per Group (category).
            app.MapGet("/Speaker/GetSpeakersWithCategory", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Speakers(store, Favorite.Who(req), req.Query["name"]).GroupBy(s => (string)s["Group"]));
            });
        }
    }
}
