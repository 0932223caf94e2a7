// Stand-in for the conference REST server: Exhibitors controller (one exhibitor's page).
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Exhibitors
    {
        public static void Map(WebApplication app, Store store)
        {
            // EX1: the exhibitor company (same id as in Company/GetExhibitors) in the Exhibitor shape.
            app.MapGet("/Exhibitors/GetOneExhibitor/{id:int}", (int id) =>
            {
                lock (store.Gate)
                {
                    if (store["companies"].Children<JObject>().FirstOrDefault(c => (int)c["Id"] == id && (string)c["Kind"] == "exhibitor") is not JObject c)
                        return Results.NotFound();
                    return Store.Json(new JObject
                    {
                        ["Id"] = c["Id"], ["Name"] = c["Name"], ["Description"] = c["Description"], ["LogoUrl"] = c["LogoImgURL"],
                        ["WebsiteUrl"] = c["Link_www"], ["EmailAddress"] = c["EmailAddress"], ["FacebookUrl"] = c["Link_facebook"],
                        ["LinkedInUrl"] = c["Link_linkedin"], ["YoutubeUrl"] = c["Link_youtube"], ["TwitterUrl"] = c["Link_twitter"],
                        ["ContactDataList"] = c["ContactDataList"], ["VideoContentList"] = c["VideoContentList"], ["FileContentList"] = c["FileContentList"]
                    });
                }
            });
        }
    }
}
