// Stand-in for the conference REST server: Favorite controller (favourites of every kind, kept per participant or device).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Favorite
    {
        // The target fields of the favoriteObj the app posts; exactly one is non-zero (AgendaId also carries event points).
        static readonly string[] Kinds = { "SpeakerId", "AgendaId", "OrganizerId", "ExhibitorId", "SponsorId", "PartnerId", "ParticipantId", "AbstractId" };

        // Favourites are kept in "favorites" as {PersonId, DeviceId, <Kind>: id}. `who` is the participant id, or the
        // device id of a phone without a login (it posts PersonId 0 and its DeviceId).
        public static bool Is(Store store, string who, string kind, JToken id) =>
            who != null && store["favorites"].Any(f => ((string)f["PersonId"] == who || (string)f["DeviceId"] == who) && (string)f[kind] == (string)id);

        // Who asks a list call: ?<name>= (PersonId, ParticipantId or UserId), else ?DeviceId=.
        public static string Who(HttpRequest req, string name = "PersonId") => req.Query.ContainsKey(name) ? req.Query[name] : req.Query["DeviceId"];

        static async Task<(string who, string kind, JToken id, JObject entry)> Read(HttpRequest req)
        {
            var fav = JObject.Parse((await req.ReadFormAsync())["favoriteObj"]);
            var kind = Kinds.First(k => (int?)fav[k] is int v && v != 0);
            var who = (int?)fav["PersonId"] is int p && p != 0 ? p.ToString() : (string)fav["DeviceId"];
            return (who, kind, fav[kind], new JObject { ["PersonId"] = fav["PersonId"], ["DeviceId"] = fav["DeviceId"], [kind] = fav[kind] });
        }

        public static void Map(WebApplication app, Store store)
        {
            // F1: form favoriteObj; adding twice keeps one.
            app.MapPost("/Favorite/AddToFavorite", async (HttpRequest req) =>
            {
                var f = await Read(req);
                lock (store.Gate) if (!Is(store, f.who, f.kind, f.id)) store["favorites"].Add(f.entry);
                return Store.Json("OK");
            });
            // F2: same payload; removes that favourite.
            app.MapPost("/Favorite/RemoveFromFavorite", async (HttpRequest req) =>
            {
                var f = await Read(req);
                lock (store.Gate)
                    foreach (var old in store["favorites"].Where(o => ((string)o["PersonId"] == f.who || (string)o["DeviceId"] == f.who) && (string)o[f.kind] == (string)f.id).ToList())
                        old.Remove();
                return Store.Json("OK");
            });
            // F3: FavouriteListModel{AgendaItems, SpeakerItems, ExhibitorItems (Exhibitor shape), ParticipantItems} of pid,
            // read from the families' seed keys ("agendaDays", "speakers", "companies" of Kind exhibitor, "participants").
            app.MapGet("/Favorite/GetFavourites/{pid}", (string pid) =>
            {
                lock (store.Gate)
                {
                    JArray Of(string family) => store.Data[family] as JArray ?? new JArray();
                    return Store.Json(new JObject
                    {
                        ["AgendaItems"] = new JArray(Agenda.Items(store, pid).Where(i => (bool)i["IsFavourite"])),
                        ["SpeakerItems"] = new JArray(Of("speakers").Where(s => Is(store, pid, "SpeakerId", s["Id"]))),
                        ["ExhibitorItems"] = new JArray(Of("companies").Where(c => (string)c["Kind"] == "exhibitor" && Is(store, pid, "ExhibitorId", c["Id"]))
                            .Select(c => new JObject { ["Id"] = c["Id"], ["Name"] = c["Name"], ["Description"] = c["Description"], ["LogoUrl"] = c["LogoImgURL"], ["IsFavourite"] = true })),
                        ["ParticipantItems"] = new JArray(Of("participants").Where(p => Is(store, pid, "ParticipantId", p["ParticipantId"]))
                            .Select(p => new JObject { ["ParticipantId"] = p["ParticipantId"], ["FirstName"] = p["FirstName"], ["LastName"] = p["LastName"], ["IsFavourite"] = true }))
                    });
                }
            });
        }
    }
}
