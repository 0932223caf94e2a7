// Stand-in for the conference REST server: Speaker controller (speakers, flat and grouped by category).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Speaker
    {
        // The seed speakers, each with IsFavorite for the asking participant and, when a name is given,
        // only those whose full name contains it.
        static IEnumerable<JObject> Speakers(Store store, string pid, string name) =>
            store["speakers"].Children<JObject>()
                .Where(s => string.IsNullOrEmpty(name) || $"{s["FirstName"]} {s["LastName"]}".Contains(name, StringComparison.OrdinalIgnoreCase))
                .Select(s => { var sp = (JObject)s.DeepClone(); sp["IsFavorite"] = Company.IsFavourite(store, pid, "SpeakerId", s["Id"]); return sp; });

        public static void Map(WebApplication app, Store store)
        {
            // SP1: ?ParticipantId=[&Params=] -> [Speaker].
            app.MapGet("/Speaker/GetSpeakers", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Speakers(store, req.Query["ParticipantId"], null));
            });
            // SP2: ?PersonId=[&Params=][&name=] -> array of arrays of Speaker, one per Group (category).
            app.MapGet("/Speaker/GetSpeakersWithCategory", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Speakers(store, req.Query["PersonId"], req.Query["name"]).GroupBy(s => (string)s["Group"]));
            });
        }
    }
}
