// Stand-in for the conference REST server: Expert controller (experts with their free hours, meeting bookings).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Expert
    {
        static IEnumerable<JObject> Bookings(Store store) => store["expertBookings"].Children<JObject>();

        public static void Map(WebApplication app, Store store)
        {
            // E1: [Expert{..., Hours:[{StartHour, EndHour}]}], hours already booked by anyone left out.
            app.MapGet("/Expert/GetExperts", () =>
            {
                lock (store.Gate)
                    return Store.Json(store["experts"].Children<JObject>().Select(e =>
                    {
                        var expert = (JObject)e.DeepClone();
                        expert["Hours"] = new JArray(e["Hours"].Where(h => !Bookings(store).Any(b => (string)b["ExpertId"] == (string)e["Id"] && (string)b["Hour"] == (string)h["StartHour"])));
                        return expert;
                    }));
            });
            // E3: form indeks_osoby (participant), indeks_eksperta, godzina (StartHour), notatka -> "OK" (booked),
            // "SAME_EXPERT" (already meets this expert), "ALREADY_BOOKED" (hour taken or not offered), "SAME_HOUR" (meets another expert then).
            app.MapPost("/Expert/SaveMeeting", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                string person = form["indeks_osoby"], expertId = form["indeks_eksperta"], hour = form["godzina"];
                lock (store.Gate)
                {
                    var expert = store["experts"].Children<JObject>().FirstOrDefault(e => (string)e["Id"] == expertId);
                    if (expert == null) return Results.NotFound();
                    var mine = Bookings(store).Where(b => (string)b["PersonId"] == person).ToList();
                    if (mine.Any(b => (string)b["ExpertId"] == expertId)) return Store.Json("SAME_EXPERT");
                    if (!expert["Hours"].Any(h => (string)h["StartHour"] == hour) || Bookings(store).Any(b => (string)b["ExpertId"] == expertId && (string)b["Hour"] == hour))
                        return Store.Json("ALREADY_BOOKED");
                    if (mine.Any(b => (string)b["Hour"] == hour)) return Store.Json("SAME_HOUR");
                    store["expertBookings"].Add(new JObject { ["PersonId"] = person, ["ExpertId"] = expertId, ["Hour"] = hour, ["Note"] = (string)form["notatka"] });
                    return Store.Json("OK");
                }
            });
        }
    }
}
