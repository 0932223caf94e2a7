// Stand-in for the conference REST server: AccompanyingEvents controller (events in groups by category, sign-ups).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class AccompanyingEvents
    {
        static IEnumerable<JToken> SignUps(Store store, JToken eventId) => store["accompanyingSignUps"].Where(s => (string)s["EventId"] == (string)eventId);

        // The form fields eventId and personId.
        static async Task<(string eventId, string personId)> Read(HttpRequest req)
        {
            var form = await req.ReadFormAsync();
            return (form["eventId"], form["personId"]);
        }

        public static void Map(WebApplication app, Store store)
        {
            // ?PersonId= (or ?DeviceId=) -> [[AccompanyingEvent]] by category, each with CurrentPerson (sign-ups so far)
            // and PersonSelection (the caller signed up).
            app.MapGet("/AccompanyingEvents/GetAccompanyingEvents", (HttpRequest req) =>
            {
                lock (store.Gate)
                    return Store.Json(store["accompanyingEvents"].Select(g => new JArray(g.Select(e =>
                    {
                        var ev = (JObject)e.DeepClone();
                        ev["CurrentPerson"] = SignUps(store, e["Id"]).Count();
                        ev["PersonSelection"] = SignUps(store, e["Id"]).Any(s => (string)s["PersonId"] == Favorite.Who(req));
                        return ev;
                    }))));
            });
            // Form eventId, personId: signs the person up (once).
            app.MapPost("/AccompanyingEvents/SelectEvent", async (HttpRequest req) =>
            {
                var (eventId, personId) = await Read(req);
                lock (store.Gate)
                    if (!SignUps(store, eventId).Any(s => (string)s["PersonId"] == personId))
                        store["accompanyingSignUps"].Add(new JObject { ["EventId"] = int.Parse(eventId), ["PersonId"] = int.Parse(personId) });
                return Store.Json("OK");
            });
            // Form eventId, personId: signs the person off.
            app.MapPost("/AccompanyingEvents/UnSelectEvent", async (HttpRequest req) =>
            {
                var (eventId, personId) = await Read(req);
                lock (store.Gate)
                    foreach (var s in SignUps(store, eventId).Where(s => (string)s["PersonId"] == personId).ToList())
                        s.Remove();
                return Store.Json("OK");
            });
        }
    }
}
