// Stand-in for the conference REST server: Account controller (login, conference login, passwords, profile, photo).
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace ConferenceApi.Endpoints
{
    public static class Account
    {
        // What EditProfile lets the user change; the four flags travel as 1/0 (the app's JsonIntToBoolConverter).
        static readonly string[] Editable = { "Institution", "Position", "UserBio", "FacebookLink", "InstagramLink", "LinkedInLink", "TwitterLink" };
        static readonly string[] Flags = { "VisibleParticipantList", "VisibleMatchMaking", "VisibleChat", "EnablePush" };

        // The UserInfo the app reads: the account without its password hash and photo bytes; Avatar points at the photo
        // (v= changes with the picture, so the app sees a new address after an upload).
        public static JObject UserInfo(HttpContext ctx, JObject account)
        {
            var user = (JObject)account.DeepClone();
            user.Remove("Password");
            user.Remove("Photo");
            if ((string)account["Photo"] is string photo && photo != "")
                user["Avatar"] = $"{ctx.Request.Scheme}://{ctx.Request.Host}{ctx.Items["base"]}/Account/Photo/{account["ParticipantId"]}"
                    + "?v=" + Convert.ToHexString(SHA1.HashData(Encoding.ASCII.GetBytes(photo)))[..8].ToLower();
            return user;
        }

        public static JObject ByLogin(Store store, string login) => store["accounts"].Children<JObject>()
            .FirstOrDefault(a => string.Equals((string)a["Login"], login, StringComparison.OrdinalIgnoreCase));

        public static void Map(WebApplication app, Store store)
        {
            // A1: form data = UserInfo JSON with Login and Password = SHA-1 hex; a wrong pair answers ParticipantId 0.
            app.MapPost("/Account/Login", async (HttpContext ctx) =>
            {
                var data = JObject.Parse((await ctx.Request.ReadFormAsync())["data"]);
                lock (store.Gate)
                {
                    var acc = ByLogin(store, (string)data["Login"]);
                    if (acc == null || !string.Equals((string)acc["Password"], (string)data["Password"], StringComparison.OrdinalIgnoreCase))
                        return Store.Json(new { ParticipantId = 0 });
                    var user = UserInfo(ctx, acc);
                    user["DeviceId"] = data["DeviceId"];
                    user["DevicePlatform"] = data["DevicePlatform"];
                    return Store.Json(user);
                }
            });
            // A2: form data = the A1 reply; registers the device on the account and answers the full UserInfo.
            app.MapPost("/Account/LoginToConference", async (HttpContext ctx) =>
            {
                var data = JObject.Parse((await ctx.Request.ReadFormAsync())["data"]);
                lock (store.Gate)
                {
                    var acc = store.Account((string)data["ParticipantId"]);
                    if (acc == null) return Results.NotFound();
                    acc["DeviceId"] = data["DeviceId"];
                    acc["DevicePlatform"] = data["DevicePlatform"];
                    return Store.Json(UserInfo(ctx, acc));
                }
            });
            // A3: form email, newPass (plain), newPassSHA; stores the hash and prints the mail the server would send.
            app.MapPost("/Account/ResetPassword", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                lock (store.Gate)
                {
                    var acc = ByLogin(store, form["email"]);
                    if (acc == null) return Results.NotFound();
                    acc["Password"] = (string)form["newPassSHA"];
                    Console.WriteLine($"[mail] To: {acc["Login"]} | Subject: Nowe hasło | Twoje nowe hasło do aplikacji: {form["newPass"]}");
                    return Store.Json("OK");
                }
            });
            // A4: form userId, passSHA; stores the hash and clears the forced-change mark.
            app.MapPost("/Account/SetNewPassword", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                lock (store.Gate)
                {
                    var acc = store.Account(form["userId"]);
                    if (acc == null) return Results.NotFound();
                    acc["Password"] = (string)form["passSHA"];
                    acc["PasswordChange"] = false;
                    return Store.Json("OK");
                }
            });
            // EditProfile "save" (AccountRest.SaveUserInfoChanges): form data = UserInfo JSON; keeps the editable fields so later logins return them.
            app.MapPost("/Account/SaveUserInfoChanges", (HttpRequest req) => SaveChanges(req, store));
            // EditProfile avatar (AccountRest.UpdateUserInfo): form personId, image = base64 of the picture;
            // answers the new Avatar URL as a JSON string.
            // A form carrying data instead is a profile save.
            app.MapPost("/Account/UpdateUserInfo", async (HttpContext ctx) =>
            {
                var form = await ctx.Request.ReadFormAsync();
                if (form.ContainsKey("data")) return await SaveChanges(ctx.Request, store);
                Convert.FromBase64String(form["image"]);
                lock (store.Gate)
                {
                    var acc = store.Account(form["personId"]);
                    if (acc == null) return Results.NotFound();
                    acc["Photo"] = (string)form["image"];
                    return Store.Json((string)UserInfo(ctx, acc)["Avatar"]);
                }
            });
            // The picture UserInfo.Avatar points at.
            app.MapGet("/Account/Photo/{pid}", (string pid) =>
            {
                lock (store.Gate)
                {
                    var bytes = Convert.FromBase64String((string)store.Account(pid)?["Photo"] ?? "");
                    return bytes.Length == 0 ? Results.NotFound() : Results.File(bytes, bytes[0] == 0xFF ? "image/jpeg" : "image/png");
                }
            });
        }

        static async Task<IResult> SaveChanges(HttpRequest req, Store store)
        {
            var data = JObject.Parse((await req.ReadFormAsync())["data"]);
            lock (store.Gate)
            {
                var acc = store.Account((string)data["ParticipantId"]);
                if (acc == null) return Results.NotFound();
                foreach (var f in Editable.Where(f => data[f] != null)) acc[f] = data[f];
                foreach (var f in Flags.Where(f => data[f] != null)) acc[f] = data[f].ToString().ToLower() is "1" or "true" ? 1 : 0;
                return Store.Json("OK");
            }
        }
    }
}
