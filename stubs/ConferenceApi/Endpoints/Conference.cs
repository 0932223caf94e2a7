// Stand-in for the conference REST server: Conference controller (the conferences a participant can enter).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Conference
    {
        public static void Map(WebApplication app, Store store)
        {
            // C1: V//0/Conference/GetConferences/{pid}: the conferences open to everyone plus those whose Participants
            // name the participant, each with its Installation; an unknown participant gets none.
            app.MapGet("/Conference/GetConferences/{pid:int}", (int pid) =>
            {
                lock (store.Gate)
                    return Store.Json(store.Account(pid.ToString()) == null ? new JArray() : new JArray(store["conferences"]
                        .Where(c => c["Participants"] == null || c["Participants"].Any(p => (int)p == pid))
                        .Select(c => { var conf = (JObject)c.DeepClone(); conf.Remove("Participants"); return conf; })));
            });
        }
    }
}
