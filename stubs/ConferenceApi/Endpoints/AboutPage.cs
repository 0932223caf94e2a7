// Stand-in for the conference REST server: AboutPage controller (information pages chosen by Params).
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class AboutPage
    {
        // The seed page whose Params equals the query's (Dashboard tiles send 1/2/3/7, a menu item its Parameters),
        // with {Field} in its HTML filled from the participant's account (ParticipantId).
        static JObject Page(Store store, HttpRequest req)
        {
            var page = store["aboutPages"].Children<JObject>().FirstOrDefault(p => (string)p["Params"] == ((string)req.Query["Params"] ?? ""));
            if (page == null) return null;
            var acc = store.Account(req.Query["ParticipantId"]);
            var html = Regex.Replace((string)page["HtmlContent"], @"\{(\w+)\}", m => WebUtility.HtmlEncode((string)acc?[m.Groups[1].Value] ?? ""));
            return new JObject { ["Id"] = page["Id"], ["Title"] = page["Title"], ["HtmlContent"] = html };
        }

        public static void Map(WebApplication app, Store store)
        {
            // AB1: ?ParticipantId=&Params= -> AboutPage{Id, Title, HtmlContent} (the app sets HtmlURL to AB2 itself).
            app.MapGet("/AboutPage/LoadAboutPage", (HttpRequest req) =>
            {
                lock (store.Gate) return Page(store, req) is JObject page ? Store.Json(page) : Results.NotFound();
            });
            // AB2: same query -> the page as an HTML document, which the app's WebView loads.
            app.MapGet("/AboutPage/LoadAboutPageHTML", (HttpRequest req) =>
            {
                lock (store.Gate)
                    return Page(store, req) is JObject page
                        ? Results.Content($"<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode((string)page["Title"])}</title></head><body>{page["HtmlContent"]}</body></html>", "text/html; charset=utf-8")
                        : Results.NotFound();
            });
        }
    }
}
