// Stand-in for the conference REST server: Conference controller (the conferences a participant can enter).
namespace ConferenceApi.Endpoints
{
    public static class Conference
    {
        public static void Map(WebApplication app, Store store)
        {
            // C1: V//0/Conference/GetConferences/{pid}; an unknown participant gets none.
            app.MapGet("/Conference/GetConferences/{pid}", (string pid) =>
            {
                lock (store.Gate) return Store.Json(store.Account(pid) == null ? new Newtonsoft.Json.Linq.JArray() : store["conferences"]);
            });
        }
    }
}
