// Stand-in for the conference REST server: Company controller (organisers, exhibitors, sponsors, partners).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Company
    {
        // The seed companies of one Kind, each with Favorite for the asking participant (?PersonId=, else ?DeviceId=).
        static IEnumerable<JObject> Companies(Store store, HttpRequest req, string kind, string favouriteField) =>
            store["companies"].Children<JObject>().Where(c => (string)c["Kind"] == kind)
                .Select(c => { var co = (JObject)c.DeepClone(); co["Favorite"] = Favorite.Is(store, Favorite.Who(req), favouriteField, c["Id"]); return co; });

        static IResult One(Store store, int id, string kind) =>
            store["companies"].Children<JObject>().FirstOrDefault(c => (int)c["Id"] == id && (kind == null || (string)c["Kind"] == kind)) is JObject c
                ? Store.Json(c) : Results.NotFound();

        public static void Map(WebApplication app, Store store)
        {
            // CO1, CO2: flat lists [Company].
            app.MapGet("/Company/GetOrganizers", (HttpRequest req) => { lock (store.Gate) return Store.Json(Companies(store, req, "organizer", "OrganizerId")); });
            app.MapGet("/Company/GetExhibitors", (HttpRequest req) => { lock (store.Gate) return Store.Json(Companies(store, req, "exhibitor", "ExhibitorId")); });
            // CO3, CO4: array of arrays of Company, one per Group.
            app.MapGet("/Company/GetSponsors", (HttpRequest req) => { lock (store.Gate) return Store.Json(Companies(store, req, "sponsor", "SponsorId").GroupBy(c => (string)c["Group"])); });
            app.MapGet("/Company/GetPartners", (HttpRequest req) => { lock (store.Gate) return Store.Json(Companies(store, req, "partner", "PartnerId").GroupBy(c => (string)c["Group"])); });
            // CO5: any company (organizer or sponsor page); CO6: a partner.
            app.MapGet("/Company/GetOneCompany/{id:int}", (int id) => { lock (store.Gate) return One(store, id, null); });
            app.MapGet("/Company/GetOnePartner/{id:int}", (int id) => { lock (store.Gate) return One(store, id, "partner"); });
        }
    }
}
