// Stand-in for the conference REST server: host setup, path normalisation and the in-process starter for tests.
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace ConferenceApi
{
    public static class Server
    {
        // Builds the server; `--urls` decides where it listens (127.0.0.1:5099 when not given).
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5099");
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.Configure<Microsoft.AspNetCore.Http.Features.FormOptions>(o => o.ValueLengthLimit = int.MaxValue); // base64 photos
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            // The app sends e.g. V//1611/pl//Account/Login and 12%3C:%3E340: collapse repeated '/', URL-decode, and
            // strip /mobileapp/restapi/vX.Y, the conference and the language segments, so routes are just /Controller/Action/...
            // The conference is kept for the store, which answers from its own data where the seed has any.
            app.Use((ctx, next) =>
            {
                var path = Regex.Replace(Uri.UnescapeDataString(ctx.Request.Path.Value ?? "/"), "/{2,}", "/");
                var prefix = Regex.Match(path, @"^(/mobileapp/restapi/v[^/]+)?(/\d+(?=/))?(/[a-z]{2}(?=/))?");
                ctx.Items["base"] = prefix.Value;
                store.Conference.Value = prefix.Groups[2].Value.TrimStart('/');
                ctx.Request.Path = "/" + path[prefix.Length..].Trim('/');
                return next();
            });
            app.UseRouting();
            Endpoints.Account.Map(app, store);
            Endpoints.Conference.Map(app, store);
            Endpoints.Menu.Map(app, store);
            Endpoints.AboutPage.Map(app, store);
            Endpoints.Speaker.Map(app, store);
            Endpoints.Company.Map(app, store);
            Endpoints.Exhibitors.Map(app, store);
            Endpoints.Expert.Map(app, store);
            Endpoints.Participant.Map(app, store);
            Endpoints.Questionnaire.Map(app, store);
            Endpoints.Form.Map(app, store);
            Endpoints.Agenda.Map(app, store);
            Endpoints.Favorite.Map(app, store);
            Endpoints.Rating.Map(app, store);
            Endpoints.Chat.Map(app, store);
            Endpoints.Meetings.Map(app, store);
            Endpoints.ConferenceProgramme.Map(app, store);
            Endpoints.Abstract.Map(app, store);
            Endpoints.AccompanyingEvents.Map(app, store);
            Endpoints.Reception.Map(app, store);
            Endpoints.Info.Map(app, store);
            return app;
        }

        // For tests: Start("http://127.0.0.1:0") listens on a free port; Address/RestUrl tell where.
        public static WebApplication Start(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        public static string Address(WebApplication app) =>
            app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

        public static string RestUrl(WebApplication app) => Address(app) + "/mobileapp/restapi/v2.0/";

        public static Store Store(WebApplication app) => app.Services.GetRequiredService<Store>();

        public static void Main(string[] args)
        {
            var app = Build(args);
            app.Start();
            Console.WriteLine("ConferenceApi listening on " + Address(app) + "  (FENTANIA_REST_URL=" + RestUrl(app) + ")");
            app.WaitForShutdown();
        }
    }
}
