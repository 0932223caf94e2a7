// Stand-in for the conference REST server: its data, loaded from seed.json and kept in memory while it runs.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ConferenceApi
{
    // seed.json is one object with one key per family ("accounts", "conferences", "menu", "aboutPages", ...), and
    // "perConference": {"<id>": {<family>: ...}} for the families a conference has of its own.
    // Endpoints read and change Data only inside lock (Gate).
    public class Store
    {
        public readonly object Gate = new object();
        public JObject Data { get; }

        public Store(string seedPath) => Data = JObject.Parse(File.ReadAllText(seedPath));

        // The conference id in the path of the request being served; the server sets it for each request.
        public readonly AsyncLocal<string> Conference = new AsyncLocal<string>();

        // A family that "perConference" gives for that conference is read from there, every other one is shared.
        public JArray this[string family] => (JArray)(Data["perConference"]?[Conference.Value ?? ""]?[family] ?? Data[family]);

        public JObject Account(string participantId) =>
            this["accounts"].Children<JObject>().FirstOrDefault(a => (string)a["ParticipantId"] == participantId);

        public static IResult Json(object value) => Results.Text(JsonConvert.SerializeObject(value), "application/json; charset=utf-8");
    }
}
