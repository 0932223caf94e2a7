// Stand-in for the conference REST server: the information pages' controllers (Information, InformationCollapsable,
// Announcement, WelcomeMessage, Streaming, SitePlan), all read-only lists from the seed.
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Info
    {
        public static void Map(WebApplication app, Store store)
        {
            // I1: [InformationHTMLList{Title, List:[{Id, HTML}]}], shown by Information as an accordion.
            app.MapGet("/Information/GetInformationList", () => { lock (store.Gate) return Store.Json(store["information"]); });
            // I2: [InformationCollapsable{Id, Title, Content, Expanded, Icon (FontAwesomeIcons field name)}].
            app.MapGet("/InformationCollapsable/GetInformationList", () => { lock (store.Gate) return Store.Json(store["informationCollapsable"]); });
            // AN1: [Announcement{Id, Type ("push"/"agenda"), Title, Message, Date}] sent to everyone (ParticipantId 0)
            // or to this participant, newest first.
            app.MapGet("/Announcement/LoadAnnouncements/{pid}", (string pid) =>
            {
                lock (store.Gate)
                    return store.Account(pid) == null ? Results.NotFound() : Store.Json(store["announcements"].Children<JObject>()
                        .Where(a => (string)a["ParticipantId"] is "0" || (string)a["ParticipantId"] == pid).OrderByDescending(a => (string)a["Date"]));
            });
            // W1: [WelcomeMessage{Id, FirstName, LastName, Institution, Position, Photo, Message, OrderNumber}] in order.
            app.MapGet("/WelcomeMessage/LoadWelcomeMessage", () => { lock (store.Gate) return Store.Json(store["welcomeMessages"].OrderBy(m => (int)m["OrderNumber"])); });
            // ST1: [Streaming{Id, Name, StreamURL, IsMain}], the main stream first.
            app.MapGet("/Streaming/GetStreamingList", () => { lock (store.Gate) return Store.Json(store["streams"].OrderByDescending(s => (bool)s["IsMain"])); });
            // S1: [SitePlan{Id, Name, URL, OrderNumber}] in order.
            app.MapGet("/SitePlan/GetSitePlanList", () => { lock (store.Gate) return Store.Json(store["sitePlans"].OrderBy(p => (int)p["OrderNumber"])); });
        }
    }
}
