// Stand-in for the conference REST server: Menu controller (the server-driven main menu).
namespace ConferenceApi.Endpoints
{
    public static class Menu
    {
        public static void Map(WebApplication app, Store store)
        {
            // M1: [MenuItem{Id, Name, Icon (FontAwesomeIcons field name), ClassName (page in namespace FentaNia), Parameters}].
            // The app appends its own "Wyloguj" (ClassName "LogOut") itself.
            app.MapGet("/Menu/GetMenuItems/{pid}", (string pid) =>
            {
                lock (store.Gate) return store.Account(pid) == null ? Results.NotFound() : Store.Json(store["menu"]);
            });
        }
    }
}
