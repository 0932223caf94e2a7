// Stand-in for the conference REST server: Meetings controller (B2B meetings: participants, days, hours, tables, invitations).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Meetings
    {
        // Meetings are kept in "meetings" as {Id, InviteId, InvitedId, Date, Time, Table, Message, Status, InvitationDate};
        // Status 1 pending, 2 confirmed, -1 rejected. Held: pending or confirmed, so holding a table and the people's time.
        static IEnumerable<JToken> Held(Store store) => store["meetings"].Where(m => (int)m["Status"] != -1);

        static bool With(JToken meeting, string pid) => (string)meeting["InviteId"] == pid || (string)meeting["InvitedId"] == pid;

        public static void Map(WebApplication app, Store store)
        {
            // MT1: array of arrays of Meeting of pid, one per Status as pid sees it: 1 received, 0 sent, 2 confirmed, -1 rejected.
            app.MapGet("/Meetings/GetMeetingList/{pid}", (HttpContext ctx, string pid) =>
            {
                lock (store.Gate)
                    return Store.Json(store["meetings"].Where(m => With(m, pid)).Select(m => new JObject { ["Id"] = m["Id"],
                        ["InvitePerson"] = Chat.Person(store, ctx, m["InviteId"]), ["InvitedPerson"] = Chat.Person(store, ctx, m["InvitedId"]),
                        ["Message"] = m["Message"], ["Date"] = m["Date"], ["Time"] = m["Time"], ["Table"] = m["Table"], ["InvitationDate"] = m["InvitationDate"],
                        ["Status"] = (int)m["Status"] == 1 && (string)m["InviteId"] == pid ? 0 : m["Status"] })
                        .GroupBy(m => (int)m["Status"]).OrderBy(g => Array.IndexOf(new[] { 1, 0, 2, -1 }, g.Key)));
            });
            // MT2: [UserInfo] of the other participants open to meetings.
            app.MapGet("/Meetings/GetMeetingParticipantList/{pid}", (HttpContext ctx, string pid) =>
            {
                lock (store.Gate)
                    return Store.Json(store["participants"].Where(p => (string)p["ParticipantId"] != pid).Select(p => Chat.Person(store, ctx, p["ParticipantId"]))
                        .Where(u => (int?)u["VisibleMatchMaking"] == 1));
            });
            // MT3: [PickerValueDictionary{Val, Name}] of the meeting days.
            app.MapGet("/Meetings/GetMeetingDatesList/{pid}", () => { lock (store.Gate) return Store.Json(store["meetingDates"]); });
            // MT4: ?ParticipantId= the invited one; the hours at which neither of the two holds a meeting.
            app.MapGet("/Meetings/GetMeetingHoursList/{pid}", (HttpRequest req, string pid) =>
            {
                string invited = req.Query["ParticipantId"];
                lock (store.Gate)
                    return Store.Json(store["meetingHours"].Where(h => !Held(store).Any(m => (string)m["Time"] == (string)h["Val"] && (With(m, pid) || With(m, invited)))));
            });
            // MT5: form personId, participantId, date, hour, message -> "OK" (pending, at the first free table) or "NO_TABLES".
            app.MapPost("/Meetings/SendInvitation", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                string date = form["date"], hour = form["hour"];
                lock (store.Gate)
                {
                    var table = store["meetingTables"].Select(t => (string)t)
                        .FirstOrDefault(t => !Held(store).Any(m => (string)m["Date"] == date && (string)m["Time"] == hour && (string)m["Table"] == t));
                    if (table == null) return Store.Json("NO_TABLES");
                    var list = store["meetings"];
                    list.Add(new JObject { ["Id"] = Chat.NextId(list), ["InviteId"] = int.Parse(form["personId"]), ["InvitedId"] = int.Parse(form["participantId"]),
                        ["Date"] = date, ["Time"] = hour, ["Table"] = table, ["Message"] = (string)form["message"], ["Status"] = 1,
                        ["InvitationDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
                    return Store.Json("OK");
                }
            });
            // MT6, MT7: form meetingId -> "OK"; confirmed (2) or rejected (-1).
            app.MapPost("/Meetings/AcceptInvitation", (HttpRequest req) => Chat.SetStatus(store, req, "meetings", "meetingId", 2));
            app.MapPost("/Meetings/RejectInvitation", (HttpRequest req) => Chat.SetStatus(store, req, "meetings", "meetingId", -1));
        }
    }
}
