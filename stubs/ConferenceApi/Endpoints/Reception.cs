// Stand-in for the conference REST server: Reception and ReceptionNN controllers (entry control: zones, access checks,
// entrances and exits) plus the root GetZoneEntries call.
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Reception
    {
        static JObject Zone(Store store, string id) => store["zones"].Children<JObject>().FirstOrDefault(z => (string)z["Id"] == id);

        static JObject Rights(Store store, JToken pid) => store["entryRights"].Children<JObject>().FirstOrDefault(r => (string)r["ParticipantId"] == (string)pid);

        // A participant is an account with entry rights; staff scan the BarcodeId the participant's app shows.
        static JObject Person(Store store, Func<JObject, bool> match) =>
            store["accounts"].Children<JObject>().FirstOrDefault(a => match(a) && Rights(store, a["ParticipantId"]) != null);

        static JObject ByBarcode(Store store, string code) => Person(store, a => (string)a["BarcodeId"] == code);

        static string Name(JObject acc) => $"{acc["FirstName"]} {acc["LastName"]}";

        static IEnumerable<JObject> Entries(Store store, JObject zone) => store["zoneEntries"].Children<JObject>().Where(e => (int)e["ZoneId"] == (int)zone["Id"]);

        static IEnumerable<JObject> Entrances(Store store, JObject zone, JObject acc) =>
            Entries(store, zone).Where(e => !(bool)e["Exit"] && (int)e["ParticipantId"] == (int)acc["ParticipantId"]);

        // Access: every list given (comma-separated ids) shares an id with the participant's roles or paid fees, and a
        // zone without MultipleEntry lets each participant in once.
        static bool Allowed(Store store, JObject zone, JObject acc, string roles, string fees)
        {
            var rights = Rights(store, acc["ParticipantId"]);
            bool Has(string key, string list) => list == null || list.Split(',').Intersect(rights[key].Select(x => (string)x)).Any();
            return Has("Roles", roles) && Has("Fees", fees) && ((bool?)zone["MultipleEntry"] == true || !Entrances(store, zone, acc).Any());
        }

        // The zone's own lists, for the calls that send none.
        static bool Allowed(Store store, JObject zone, JObject acc) => Allowed(store, zone, acc,
            (bool?)zone["IsRoleCheck"] == true ? string.Join(",", zone["RoleTab"]) : null,
            (bool?)zone["IsFeeCheck"] == true ? string.Join(",", zone["FeeTab"]) : null);

        static void Register(Store store, JObject zone, JObject acc, string userId, bool exit) =>
            store["zoneEntries"].Add(new JObject { ["ZoneId"] = zone["Id"], ["ParticipantId"] = acc["ParticipantId"], ["UserId"] = userId, ["Exit"] = exit, ["Time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });

        // EntryCheckResult: RegistrationCount = entries registered in the zone; EntranceCount and LastEntrance = the participant's.
        static IResult Result(Store store, JObject zone, JObject acc, bool access) => Store.Json(new
        {
            ParticipantName = acc == null ? null : Name(acc),
            ParicipantCategory = (string)acc?["Category"],
            Access = access,
            RegistrationCount = Entries(store, zone).Count().ToString(),
            EntranceCount = acc == null ? 0 : Entrances(store, zone, acc).Count(),
            LastEntrance = acc == null ? "" : (string)Entrances(store, zone, acc).LastOrDefault()?["Time"] ?? ""
        });

        // RC3: form zoneId, userId, barcode, roleList or feeList; a granted entry is registered in an AutoRegistration zone.
        static async Task<IResult> Check(HttpRequest req, Store store, string roleKey, string feeKey)
        {
            var form = await req.ReadFormAsync();
            lock (store.Gate)
            {
                var zone = Zone(store, form["zoneId"]);
                if (zone == null) return Results.NotFound();
                var acc = ByBarcode(store, form["barcode"]);
                var access = acc != null && Allowed(store, zone, acc, roleKey == null ? null : (string)form[roleKey], feeKey == null ? null : (string)form[feeKey]);
                if (access && (bool?)zone["AutoRegistration"] == true) Register(store, zone, acc, form["userId"], false);
                return Result(store, zone, acc, access);
            }
        }

        // RC4, RC6, RN2: form zoneId, userId, barcode. An unknown code: Reception answers 404, ReceptionNN Access false.
        static async Task<IResult> RegisterByBarcode(HttpRequest req, Store store, bool exit, bool nn)
        {
            var form = await req.ReadFormAsync();
            lock (store.Gate)
            {
                var zone = Zone(store, form["zoneId"]);
                var acc = ByBarcode(store, form["barcode"]);
                if (zone == null || acc == null && !nn) return Results.NotFound();
                if (acc != null) Register(store, zone, acc, form["userId"], exit);
                return Result(store, zone, acc, acc != null);
            }
        }

        // RC7, RC9: "{zoneId}<::>{code}<::>{staff pid}" -> EntryData, checked against the zone's own lists; nothing is stored.
        static IResult EntryData(Store store, string key)
        {
            var parts = key.Split("<::>");
            lock (store.Gate)
            {
                var zone = Zone(store, parts[0]);
                if (zone == null || parts.Length != 3) return Results.NotFound();
                var acc = ByBarcode(store, parts[1]);
                return Store.Json(new
                {
                    PassValid = acc != null,
                    PersonId = (int?)acc?["ParticipantId"] ?? 0,
                    Access = acc != null && Allowed(store, zone, acc),
                    Name = acc == null ? null : Name(acc),
                    LastEntry = acc == null ? "" : (string)Entrances(store, zone, acc).LastOrDefault()?["Time"] ?? ""
                });
            }
        }

        // RC8, RC10: form zoneId, personId, userId; the status is all the app reads.
        static async Task<IResult> RegisterEntry(HttpRequest req, Store store)
        {
            var form = await req.ReadFormAsync();
            lock (store.Gate)
            {
                var zone = Zone(store, form["zoneId"]);
                var acc = Person(store, a => (string)a["ParticipantId"] == (string)form["personId"]);
                if (zone == null || acc == null) return Results.NotFound();
                Register(store, zone, acc, form["userId"], false);
                return Store.Json("OK");
            }
        }

        public static void Map(WebApplication app, Store store)
        {
            // RC1: the zones whose Staff lists the signed-in user.
            app.MapGet("/Reception/GetZones/{pid}", (int pid) =>
            {
                lock (store.Gate) return Store.Json(store["zones"].Where(z => z["Staff"].Any(s => (int)s == pid)));
            });
            // RC2, RC5, RN1: ZoneData.
            foreach (var controller in new[] { "Reception", "ReceptionNN" })
                app.MapGet($"/{controller}/GetZone/{{id}}", (string id) =>
                {
                    lock (store.Gate) return Zone(store, id) is JObject zone ? Store.Json(zone) : Results.NotFound();
                });
            app.MapPost("/Reception/CheckEntryRole", (HttpRequest req) => Check(req, store, "roleList", null));
            app.MapPost("/Reception/CheckEntryFee", (HttpRequest req) => Check(req, store, null, "feeList"));
            app.MapPost("/Reception/RegisterEntrance", (HttpRequest req) => RegisterByBarcode(req, store, false, false));
            app.MapPost("/Reception/RegisterExit", (HttpRequest req) => RegisterByBarcode(req, store, true, false));
            app.MapPost("/ReceptionNN/RegisterEntrance", (HttpRequest req) => RegisterByBarcode(req, store, false, true));
            app.MapPost("/ReceptionNN/RegisterExit", (HttpRequest req) => RegisterByBarcode(req, store, true, true));
            app.MapGet("/Reception/CheckEntryBarcode/{key}", (string key) => EntryData(store, key));
            app.MapGet("/Reception/CheckEntry/{key}", (string key) => EntryData(store, key));
            app.MapPost("/Reception/RegisterEntry", (HttpRequest req) => RegisterEntry(req, store));
            // RC11: the zone's entrances in order.
            app.MapGet("/GetZoneEntries/{zoneId}", (string zoneId) =>
            {
                lock (store.Gate)
                {
                    var zone = Zone(store, zoneId);
                    if (zone == null) return Results.NotFound();
                    return Store.Json(Entries(store, zone).Where(e => !(bool)e["Exit"]).Select((e, i) => new
                        { OrderNumber = i + 1, FullName = Name(Person(store, a => (int)a["ParticipantId"] == (int)e["ParticipantId"])) }));
                }
            });
            // RN3: ?search= matches first or last name (empty: everyone), sorted by last name.
            app.MapGet("/ReceptionNN/GetParticipants", (string search) =>
            {
                lock (store.Gate)
                    return Store.Json(store["accounts"].Children<JObject>()
                        .Where(a => Rights(store, a["ParticipantId"]) != null && Name(a).Contains(search ?? "", StringComparison.OrdinalIgnoreCase))
                        .OrderBy(a => (string)a["LastName"])
                        .Select(a => new { Id = (int)a["ParticipantId"], Name = Name(a), Category = (string)a["Category"] }));
            });
            // RN4: form zoneId, indeks_osoby (the participant picked by name); registers the entrance.
            app.MapPost("/ReceptionNN/RegisterParticipant", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var zone = Zone(store, form["zoneId"]);
                    if (zone == null) return Results.NotFound();
                    var acc = Person(store, a => (string)a["ParticipantId"] == (string)form["indeks_osoby"]);
                    if (acc != null) Register(store, zone, acc, null, false);
                    return Result(store, zone, acc, acc != null);
                }
            });
        }
    }
}
