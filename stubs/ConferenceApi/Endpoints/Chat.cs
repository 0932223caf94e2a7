// Stand-in for the conference REST server: Chat controller (chat invitations between participants and the messages of each chat).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Chat
    {
        // A participant as UserInfo: its account (if it has one) with its "participants" entry on top.
        public static JObject Person(Store store, HttpContext ctx, JToken pid)
        {
            var acc = store.Account((string)pid);
            var user = acc == null ? new JObject { ["ParticipantId"] = pid } : Account.UserInfo(ctx, acc);
            if (store["participants"].FirstOrDefault(p => (string)p["ParticipantId"] == (string)pid) is JObject entry) user.Merge(entry);
            return user;
        }

        public static int NextId(JArray list) => list.Count == 0 ? 1 : list.Max(x => (int)x["Id"]) + 1;

        // Form <idField> names an entry of <family>; its Status becomes status.
        public static async Task<IResult> SetStatus(Store store, HttpRequest req, string family, string idField, int status)
        {
            string id = (await req.ReadFormAsync())[idField];
            lock (store.Gate)
            {
                var entry = store[family].FirstOrDefault(e => (string)e["Id"] == id);
                if (entry == null) return Results.NotFound();
                entry["Status"] = status;
                return Store.Json("OK");
            }
        }

        // The messages of a chat after lastId as ChatMessage, one array per DateGroup, ids ascending.
        static IResult Messages(Store store, HttpContext ctx, int chatId, int lastId)
        {
            lock (store.Gate)
                return Store.Json(store["chatMessages"].Where(m => (int)m["ChatId"] == chatId && (int)m["Id"] > lastId).OrderBy(m => (int)m["Id"]).Select(m =>
                {
                    var user = Person(store, ctx, m["UserId"]);
                    return new JObject { ["Id"] = m["Id"], ["DateGroup"] = m["DateGroup"], ["UserFirstName"] = user["FirstName"], ["UserLastName"] = user["LastName"],
                        ["UserId"] = m["UserId"], ["Message"] = m["Message"], ["SendDate"] = m["SendDate"] };
                }).GroupBy(m => (string)m["DateGroup"]));
        }

        public static void Map(WebApplication app, Store store)
        {
            // CH1: array of arrays of ChatInvitation{Id, Status, Message, ChatOwner, Participant, InvitationDate} of pid, one array
            // per header the app derives: pending for me, active (0), pending sent by me, rejected (2).
            app.MapGet("/Chat/GetInvitations/{pid}", (HttpContext ctx, string pid) =>
            {
                lock (store.Gate)
                    return Store.Json(store["chatInvitations"].Where(i => (string)i["OwnerId"] == pid || (string)i["ParticipantId"] == pid)
                        .GroupBy(i => (int)i["Status"] == 1 ? ((string)i["OwnerId"] == pid ? 2 : 0) : (int)i["Status"] == 0 ? 1 : 3).OrderBy(g => g.Key)
                        .Select(g => g.Select(i => new JObject { ["Id"] = i["Id"], ["Status"] = i["Status"], ["Message"] = i["Message"], ["ChatOwner"] = Person(store, ctx, i["OwnerId"]),
                            ["Participant"] = Person(store, ctx, i["ParticipantId"]), ["InvitationDate"] = i["InvitationDate"] })));
            });
            // CH2, CH3: form invitationId; accepting makes the chat active (0), rejecting marks it 2.
            app.MapPost("/Chat/AcceptInvitation", (HttpRequest req) => SetStatus(store, req, "chatInvitations", "invitationId", 0));
            app.MapPost("/Chat/RejectInvitation", (HttpRequest req) => SetStatus(store, req, "chatInvitations", "invitationId", 2));
            // CH4: form personId (sender), participantId (invitee), message; a new pending (1) invitation.
            app.MapPost("/Chat/SendInvitation", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var list = store["chatInvitations"];
                    list.Add(new JObject { ["Id"] = NextId(list), ["OwnerId"] = int.Parse(form["personId"]), ["ParticipantId"] = int.Parse(form["participantId"]),
                        ["Message"] = (string)form["message"], ["Status"] = 1, ["InvitationDate"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm") });
                    return Store.Json("OK");
                }
            });
            // CH5: every message of the chat (its id is the invitation's); CH6: {chatId}<:>{lastMessageId}, only the newer ones.
            app.MapGet("/Chat/GetChatMessages/{chatId:int}", (HttpContext ctx, int chatId) => Messages(store, ctx, chatId, 0));
            app.MapGet("/Chat/GetLastChatMessages/{ids}", (HttpContext ctx, string ids) =>
            {
                var parts = ids.Split("<:>");
                return Messages(store, ctx, int.Parse(parts[0]), int.Parse(parts[1]));
            });
            // CH7: form chatId, personId, message; stored with today's date as its DateGroup.
            app.MapPost("/Chat/AddMessage", async (HttpRequest req) =>
            {
                var form = await req.ReadFormAsync();
                lock (store.Gate)
                {
                    var list = store["chatMessages"];
                    list.Add(new JObject { ["Id"] = NextId(list), ["ChatId"] = int.Parse(form["chatId"]), ["UserId"] = int.Parse(form["personId"]), ["Message"] = (string)form["message"],
                        ["DateGroup"] = DateTime.Now.ToString("yyyy-MM-dd"), ["SendDate"] = DateTime.Now.ToString("HH:mm") });
                    return Store.Json("OK");
                }
            });
        }
    }
}
