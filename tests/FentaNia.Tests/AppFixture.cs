using System;
using System.IO;
using ConferenceApi;
using FentaNia.Host;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace FentaNia.Tests
{
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    /// <summary>
    /// The REST stand-in in-process on a free port and the phone's session driving the real app.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public WebApplication Server { get; private set; }
        public Session Session { get; }
        public string Storage { get; } = Path.Combine(Path.GetTempPath(), "fentania-tests-" + Guid.NewGuid().ToString("N"));

        public AppFixture()
        {
            Server = ConferenceApi.Server.Start();
            Environment.SetEnvironmentVariable("FENTANIA_REST_URL", ConferenceApi.Server.RestUrl(Server));
            Session = Session.Start(new HostOptions { Storage = Storage });
        }

        public Store Store => ConferenceApi.Server.Store(Server);

        /// <summary>Fresh seed data, empty secure storage, and the app started anew; returns the first screen.</summary>
        public string Start(HostOptions options = null, bool keepStorage = false)
        {
            Server.StopAsync().Wait();
            Server = ConferenceApi.Server.Start();
            Environment.SetEnvironmentVariable("FENTANIA_REST_URL", ConferenceApi.Server.RestUrl(Server));
            if (!keepStorage && Directory.Exists(Storage))
                Directory.Delete(Storage, true);
            return Restart(options);
        }

        /// <summary>The app started anew against the same server state.</summary>
        public string Restart(HostOptions options = null)
        {
            App.userinfo = null;
            App.CurrentPage = null;
            App.CurrentMenuItem = null;
            options = options ?? new HostOptions();
            options.Storage = Storage;
            Session.Restart(options);
            return Session.Screen();
        }

        public string Run(string command) => Session.Run(command);

        /// <summary>The server stops, as a lost network would look to the app; Start brings it back.</summary>
        public void ServerDown() => Server.StopAsync().Wait();

        public string Login(string login, string password)
        {
            Run($"type Login {login}");
            Run($"type Hasło {password}");
            return Run("click Zaloguj");
        }

        /// <summary>Starts anew, signs in and opens the menu entry of that name.</summary>
        public string Open(string menuItem, string login = "jan.kowalski@example.com", string password = "tajne123")
        {
            Start();
            Login(login, password);
            Run("menu");
            return Run($"tap \"{menuItem}\"");
        }

        public void Dispose()
        {
            Session.Dispose();
            Server.StopAsync().Wait();
        }
    }
}
