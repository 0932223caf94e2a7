// Stand-in for the conference REST server: Rating controller (ratings of agenda items and speakers).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Rating
    {
        public static void Map(WebApplication app, Store store)
        {
            // R1: form ratingObj = {PersonId or DeviceId, SpeakerId or AgendaId, RatingValue, Comment}; kept in "ratings".
            app.MapPost("/Rating/AddRating", async (HttpRequest req) =>
            {
                var rating = JObject.Parse((await req.ReadFormAsync())["ratingObj"]);
                lock (store.Gate) store["ratings"].Add(rating);
                return Store.Json("OK");
            });
        }
    }
}
