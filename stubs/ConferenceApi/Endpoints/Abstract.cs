// Stand-in for the conference REST server: Abstract controller (abstracts of the scientific programme, search and favourites).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Abstract
    {
        // A seed abstract as the app reads it, with IsFavourite for `who`.
        static JObject Item(Store store, JToken seed, string who)
        {
            var item = (JObject)seed.DeepClone();
            item["IsFavourite"] = Favorite.Is(store, who, "AbstractId", seed["Id"]);
            return item;
        }

        public static void Map(WebApplication app, Store store)
        {
            // ?PersonId= (or ?DeviceId=) [&name=] -> every abstract whose title holds the name (any case).
            app.MapGet("/Abstract/GetAbstractList", (HttpRequest req) =>
            {
                string name = req.Query["name"];
                lock (store.Gate)
                    return Store.Json(store["abstracts"].Where(a => string.IsNullOrEmpty(name) || ((string)a["Title"]).Contains(name, StringComparison.OrdinalIgnoreCase))
                        .Select(a => Item(store, a, Favorite.Who(req))));
            });
            // The abstracts presented in the event point {eventId}.
            app.MapGet("/Abstract/GetAbstractsFromSession/{eventId}", (string eventId) =>
            {
                lock (store.Gate) return Store.Json(store["abstracts"].Where(a => (string)a["EventId"] == eventId));
            });
            app.MapGet("/Abstract/GetOneAbstract/{id}", (string id) =>
            {
                lock (store.Gate)
                    return store["abstracts"].FirstOrDefault(a => (string)a["Id"] == id) is JToken a ? Store.Json(a) : Results.NotFound();
            });
        }
    }
}
