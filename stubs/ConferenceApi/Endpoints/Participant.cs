// Stand-in for the conference REST server: Participant controller (the participant list, its filters, tags,
// matching, favourite and chat lists).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Participant
    {
        // Every seed participant as UserInfo: its account (if it has one) with the participant entry on top
        // (CategoryId, Country, Tags, or the whole profile of people without a login), plus IsFavourite for pid.
        static IEnumerable<JObject> People(Store store, HttpContext ctx, string pid) =>
            store["participants"].Children<JObject>().Select(p =>
            {
                var user = Chat.Person(store, ctx, p["ParticipantId"]);
                user["IsFavourite"] = Favorite.Is(store, pid, "ParticipantId", p["ParticipantId"]);
                return user;
            });

        static List<int> TagsOf(Store store, string pid) =>
            store["participants"].FirstOrDefault(p => (string)p["ParticipantId"] == pid)?["Tags"].Select(t => (int)t).ToList() ?? new List<int>();

        static bool Flag(JObject user, string flag) => (int?)user[flag] == 1;

        static IEnumerable<JObject> Others(Store store, HttpContext ctx, string pid, string flag) =>
            People(store, ctx, pid).Where(u => (string)u["ParticipantId"] != pid && Flag(u, flag));

        public static void Map(WebApplication app, Store store)
        {
            // P1: ?ParticipantId=&category=&tag=[&country=][&name=][&participantType=] -> [UserInfo] of the participants
            // who show themselves in the list; category and tag 0 mean any, country is the picker's Name.
            app.MapGet("/Participant/GetParticipantList", (HttpContext ctx) =>
            {
                var q = ctx.Request.Query;
                int.TryParse(q["category"], out var category);
                int.TryParse(q["tag"], out var tag);
                string country = q["country"], name = q["name"];
                lock (store.Gate)
                    return Store.Json(People(store, ctx, Favorite.Who(ctx.Request, "ParticipantId")).Where(u => Flag(u, "VisibleParticipantList")
                        && (category == 0 || (int)u["CategoryId"] == category)
                        && (tag == 0 || u["Tags"].Any(t => (int)t == tag))
                        && (string.IsNullOrEmpty(country) || (string)u["Country"] == country)
                        && (string.IsNullOrEmpty(name) || $"{u["FirstName"]} {u["LastName"]}".Contains(name, StringComparison.OrdinalIgnoreCase))));
            });
            // P2, P3: [PickerDictionary{Id, Name}] from the seed; P4: the countries the listed participants come from.
            app.MapGet("/Participant/GetParticipantTags", () => { lock (store.Gate) return Store.Json(store["participantTags"]); });
            app.MapGet("/Participant/GetParticipantCategory", () => { lock (store.Gate) return Store.Json(store["participantCategories"]); });
            app.MapGet("/Participant/GetParticipantCountry", (HttpContext ctx) =>
            {
                lock (store.Gate)
                    return Store.Json(People(store, ctx, null).Where(u => Flag(u, "VisibleParticipantList")).Select(u => (string)u["Country"])
                        .Distinct().Order().Select((c, i) => new { Id = i + 1, Name = c }));
            });
            // P5: others open to matchmaking who share a tag with the participant; P6: the participant's favourite
            // participants; P7: others open to chat.
            app.MapGet("/Participant/GetMatchingParticipantList", (HttpContext ctx) =>
            {
                string pid = Favorite.Who(ctx.Request, "ParticipantId");
                lock (store.Gate)
                {
                    var mine = TagsOf(store, pid);
                    return Store.Json(Others(store, ctx, pid, "VisibleMatchMaking").Where(u => u["Tags"].Any(t => mine.Contains((int)t))));
                }
            });
            app.MapGet("/Participant/GetFavouriteParticipantList", (HttpContext ctx) =>
            {
                lock (store.Gate) return Store.Json(People(store, ctx, Favorite.Who(ctx.Request, "ParticipantId")).Where(u => (bool)u["IsFavourite"]));
            });
            app.MapGet("/Participant/GetChatParticipantList", (HttpContext ctx) =>
            {
                lock (store.Gate) return Store.Json(Others(store, ctx, Favorite.Who(ctx.Request, "ParticipantId"), "VisibleChat"));
            });
            // P8: every tag as UserTags{Id, Tag, Selected}, Selected when the participant has it.
            app.MapGet("/Participant/GetUserTags/{pid}", (string pid) =>
            {
                lock (store.Gate)
                {
                    var mine = TagsOf(store, pid);
                    return Store.Json(store["participantTags"].Select(t => new { Id = (int)t["Id"], Tag = (string)t["Name"], Selected = mine.Contains((int)t["Id"]) }));
                }
            });
        }
    }
}
