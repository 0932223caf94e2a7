// Stand-in for the conference REST server: ConferenceProgramme controller (the scientific programme and the user's calendar of it).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class ConferenceProgramme
    {
        // [ProgrammeDay{DateUTC, Events}]: every day, with the event points `keep` lets through; UserFavourite is the
        // caller's favourite of kind AgendaId (the app files event points there).
        static JArray Days(Store store, string who, bool onlyFavourites) => new JArray(store["programmeDays"].Select(d => new JObject
        {
            ["DateUTC"] = d["DateUTC"],
            ["Events"] = new JArray(d["Events"].Select(e => { var ev = (JObject)e.DeepClone(); ev["UserFavourite"] = Favorite.Is(store, who, "AgendaId", e["Id"]); return ev; })
                .Where(e => !onlyFavourites || (bool)e["UserFavourite"]))
        }));

        public static void Map(WebApplication app, Store store)
        {
            // CP1: ?UserId= (or ?DeviceId=) -> the whole programme by day.
            app.MapGet("/ConferenceProgramme/GetConferenceProgramme", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Days(store, Favorite.Who(req, "UserId"), false));
            });
            // CP2: ?UserId= -> the same days with only the caller's favourite event points.
            app.MapGet("/ConferenceProgramme/GetMyCalendar", (HttpRequest req) =>
            {
                lock (store.Gate) return Store.Json(Days(store, Favorite.Who(req, "UserId"), true));
            });
        }
    }
}
