// Stand-in for the phone running the app: starts new App() on a headless Xamarin.Forms platform, sends the page
// lifecycle a renderer would, shows and answers dialogs, and carries out the typed commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using FentaNia.Services;
using Plugin.FirebasePushNotification;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ZXing.Mobile;

namespace FentaNia.Host
{
    public sealed class HostOptions
    {
        public string Storage { get; set; } = ".host-storage";
        public string Photo { get; set; }
        public bool Offline { get; set; }

        public static HostOptions Parse(string[] args)
        {
            var o = new HostOptions();
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--storage": o.Storage = args[++i]; break;
                    case "--photo": o.Photo = args[++i]; break;
                    case "--offline": o.Offline = true; break;
                    default: throw new ArgumentException("unknown option " + args[i] + " (--storage DIR, --photo FILE, --offline)");
                }
            return o;
        }
    }

    public sealed class Session : IDisposable
    {
        const int QuietMs = 100, MaxWaitMs = 10000;

        static Session current;
        static readonly HardwareScanner scanner = new HardwareScanner();
        static readonly PhotoPicker photos = new PhotoPicker();
        static bool driverLoaded;

        readonly UiThread ui = new UiThread();
        readonly List<object> dialogs = new List<object>();
        readonly StringWriter log = new StringWriter();
        TextWriter console, captured;
        PlatformServices services;
        HostOptions options;
        List<Page> shown = new List<Page>();

        Session() { }

        // Starts the phone and new App(); a second call restarts the app with the new options.
        public static Session Start(HostOptions options)
        {
            if (current != null)
            {
                current.Restart(options);
                return current;
            }
            current = new Session();
            current.Boot(options ?? new HostOptions());
            return current;
        }

        void Boot(HostOptions o)
        {
            console = Console.Out;
            captured = TextWriter.Synchronized(log);
            Console.SetOut(captured);
            HttpWatch.Start();
            ui.Error = e => Console.WriteLine("[host] error: " + string.Join("\n", e.ToString().Split('\n').Take(12)));
            ui.QueueEmpty = SyncPages;
            ui.Invoke(() =>
            {
                Device.PlatformServices = services = new PlatformServices(ui);
                Device.Info = new HostDeviceInfo();
                Device.SetIdiom(TargetIdiom.Phone);
                LoadReferences(typeof(App).Assembly, new HashSet<string>());
                LoadReferences(typeof(Xamarin.Forms.Xaml.Extensions).Assembly, new HashSet<string>());
                DependencyService.Register<ISystemResourcesProvider, SystemResources>();
                DependencyService.Register<IDeserializer, PropertiesStore>();
                DependencyService.RegisterSingleton<IPhotoPickerService>(photos);
                MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => Dialog(a));
                MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (p, a) => Dialog(a));
                MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (p, a) => Dialog(a));
                if (!driverLoaded)
                    BarcodeScanner.InitDriver(scanner);
                driverLoaded = true;
                Launch(o);
            });
            WaitIdle();
        }

        // The app's assemblies are loaded before the first DependencyService use, which scans them.
        static void LoadReferences(Assembly a, HashSet<string> seen)
        {
            foreach (var name in a.GetReferencedAssemblies())
                if (seen.Add(name.Name) && !name.Name.StartsWith("System") && name.Name != "netstandard" && name.Name != "mscorlib")
                    try { LoadReferences(Assembly.Load(name), seen); }
                    catch (Exception) { }
        }

        void Dialog(object args)
        {
            lock (dialogs)
                dialogs.Add(args);
        }

        void Launch(HostOptions o)
        {
            options = o;
            photos.File = o.Photo == null ? null : Path.GetFullPath(o.Photo);
            SecureStorage.StorageFolder = Path.GetFullPath(o.Storage);
            // A new app process: the old app's handlers are gone.
            ClearEvents(typeof(Connectivity), null);
            ClearEvents(typeof(FirebasePushNotificationManager), CrossFirebasePushNotification.Current);
            Connectivity.SetNetworkAccess(o.Offline ? NetworkAccess.None : NetworkAccess.Internet);
            var app = new App();
            app.SendStart();
            // The push token is made up from the machine name, not handed out by Firebase as on a
            // device.
            FirebasePushNotificationManager.RaiseTokenRefresh("host-token-" + Environment.MachineName);
            SyncPages();
        }

        // The app is closed and started again on the same UI thread (its static fields keep their values).
        public void Restart(HostOptions o = null)
        {
            // The old App gets Disappearing for its pages but no Sleep, which a phone sends before
            // an app is closed.
            ui.Invoke(() =>
            {
                lock (dialogs)
                    dialogs.Clear();
                ui.Forget();
                MobileBarcodeScanner.Pending?.Cancel();
                while (Popups().Count > 0)
                    PopPopup();
                foreach (var p in Enumerable.Reverse(shown))
                    p.SendDisappearing();
                shown.Clear();
                services.StopTimers();
                Launch(o ?? options);
            });
            WaitIdle();
        }

        static void ClearEvents(Type type, object target)
        {
            foreach (var f in type.GetFields(BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance)))
                if (typeof(Delegate).IsAssignableFrom(f.FieldType))
                    f.SetValue(target, null);
        }

        public void Dispose()
        {
            ui.Invoke(() => services.StopTimers());
            ui.Stop();
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
            Console.SetOut(console);
            current = null;
        }

        // --- what is visible ---

        static List<Page> Popups() => PopupNavigation.Instance.PopupStack.Cast<Page>().ToList();

        static void PopPopup() => PopupNavigation.Instance.PopAsync();

        static Page Root()
        {
            var app = Application.Current;
            var modals = app.NavigationProxy.ModalStack;
            return modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
        }

        // Adds the page and the pages it shows; returns the one whose content is on screen.
        static Page Walk(Page p, List<Page> pages)
        {
            if (p == null)
                return null;
            pages.Add(p);
            switch (p)
            {
                case FlyoutPage f:
                    var menu = Walk(f.Flyout, pages);
                    var detail = Walk(f.Detail, pages);
                    return f.IsPresented ? menu : detail;
                case NavigationPage n: return Walk(n.CurrentPage, pages) ?? n;
                case TabbedPage t: return Walk(t.CurrentPage, pages) ?? t;
                default: return p;
            }
        }

        // What a renderer does: Appearing/Disappearing as pages come and go, and pages on screen are platform-enabled.
        void SyncPages()
        {
            for (int round = 0; round < 10 && Application.Current != null; round++)
            {
                var now = new List<Page>();
                Walk(Root(), now);
                now.AddRange(Popups());
                if (now.SequenceEqual(shown))
                    return;
                var before = shown;
                shown = now;
                foreach (var p in Enumerable.Reverse(before).Where(p => !now.Contains(p)).ToList())
                    p.SendDisappearing();
                foreach (var p in now)
                {
                    p.IsPlatformEnabled = true;
                    if (!before.Contains(p))
                        p.SendAppearing();
                }
            }
        }

        Screen Render()
        {
            var s = new Screen();
            var pages = new List<Page>();
            var leaf = Walk(Root(), pages);
            var popups = Popups();
            if (leaf == null)
            {
                s.Line("", "== (no page) ==");
                return s;
            }
            var ancestors = new List<Page>();
            for (Element e = leaf; e is Page p; e = e.Parent)
                ancestors.Add(p);
            var nav = ancestors.OfType<NavigationPage>().FirstOrDefault();
            var flyout = pages.OfType<FlyoutPage>().FirstOrDefault();
            s.Line("", $"== {(string.IsNullOrEmpty(leaf.Title) ? "" : leaf.Title + " ")}({leaf.GetType().Name}) ==" + (flyout?.IsPresented == true ? "  (menu open)" : "") + (nav?.StackDepth > 1 ? "  (back)" : ""));
            var tabs = ancestors.OfType<TabbedPage>().FirstOrDefault();
            if (tabs != null)
                s.Line("", "tabs: " + string.Join(" | ", tabs.Children.Select(c => c == tabs.CurrentPage ? $"[{c.Title}]" : c.Title)));
            if (popups.Count == 0)
            {
                s.Toolbar(ancestors.SelectMany(p => p.ToolbarItems));
                foreach (var c in leaf.LogicalChildren)
                    s.View(c, "  ");
            }
            else
            {
                var top = popups[popups.Count - 1];
                s.Line("", $"--- popup {top.GetType().Name} ---");
                foreach (var c in top.LogicalChildren)
                    s.View(c, "  ");
            }
            if (MobileBarcodeScanner.Pending is MobileBarcodeScanner camera)
                s.Line("", $"--- camera: {camera.TopText} / {camera.BottomText} (scan CODE, or back) ---");
            object dialog;
            lock (dialogs)
                dialog = dialogs.FirstOrDefault();
            switch (dialog)
            {
                case AlertArguments a:
                    s.Line("", $"--- alert: {a.Title} ---");
                    s.Line("  ", Host.Screen.Flat(a.Message));
                    s.Line("  ", (a.Accept != null ? $"[ok] {a.Accept}  " : "") + $"[cancel] {a.Cancel}");
                    break;
                case ActionSheetArguments a:
                    s.Line("", $"--- choose: {a.Title} ---");
                    s.Line("  ", string.Join(" | ", new[] { a.Destruction }.Concat(a.Buttons).Where(b => b != null)));
                    s.Line("  ", $"[cancel] {a.Cancel}");
                    break;
                case PromptArguments a:
                    s.Line("", $"--- prompt: {a.Title} ---");
                    s.Line("  ", Host.Screen.Flat(a.Message) + (a.Placeholder != null ? $" ({a.Placeholder})" : ""));
                    s.Line("  ", $"[ok] {a.Accept}  [cancel] {a.Cancel}   (alert TEXT answers)");
                    break;
            }
            return s;
        }

        // --- commands ---

        string Flush()
        {
            lock (captured)
            {
                var text = log.ToString();
                log.GetStringBuilder().Clear();
                return text;
            }
        }

        public string Screen() => Flush() + ui.Invoke(() => Render().ToString());

        public string Run(string command)
        {
            var (verb, rest) = Take(command.Trim());
            string message;
            try
            {
                switch (verb)
                {
                    case "":
                    case "show": return Screen();
                    case "quit": return Flush();
                    case "wait": Thread.Sleep(int.TryParse(rest, out var ms) ? ms : throw new CommandError("wait MS")); message = null; break;
                    default: message = ui.Invoke(() => Do(verb, rest)); break;
                }
            }
            catch (CommandError e)
            {
                return Flush() + "error: " + e.Message + "\n";
            }
            catch (Exception e)
            {
                ui.Error(e); // the app failed; the phone shows what is left
                message = null;
            }
            WaitIdle();
            return Flush() + (message == null ? "" : message + "\n") + ui.Invoke(() => Render().ToString());
        }

        // First word (or "quoted text") and the rest.
        static (string, string) Take(string s)
        {
            var m = Regex.Match(s, "^(?:\"([^\"]*)\"|(\\S*))\\s*(.*)$", RegexOptions.Singleline);
            return (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value, m.Groups[3].Value);
        }

        static Act Find(Screen s, string target)
        {
            if (int.TryParse(target, out var n))
                return n >= 1 && n <= s.Acts.Count ? s.Acts[n - 1] : throw new CommandError($"no item {n} on the screen");
            // The same text as a list row and as the tappable inside it: the tappable is meant.
            var same = s.Acts.Where(a => string.Equals(Regex.Replace(a.Label ?? "", "^\\w+: ", ""), target, StringComparison.OrdinalIgnoreCase)).ToList();
            return same.FirstOrDefault(a => !(a.Element is ListView || a.Element is TableView))
                ?? same.FirstOrDefault()
                ?? s.Acts.FirstOrDefault(a => a.Label?.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0)
                ?? throw new CommandError($"nothing called \"{target}\" on the screen");
        }

        static Act Usable(Act act) => act.Element is VisualElement v && !v.IsEnabled || act.Element is Entry e && e.IsReadOnly
            ? throw new CommandError($"\"{act.Label}\" is disabled") : act;

        string Do(string verb, string rest)
        {
            object dialog;
            lock (dialogs)
                dialog = dialogs.FirstOrDefault();
            if (dialog != null && verb != "alert" && verb != "push" && verb != "offline" && verb != "online")
                throw new CommandError("a dialog is open: answer it with alert ok|cancel|TEXT");
            var screen = Render();
            string target, text;
            switch (verb)
            {
                case "type":
                case "search":
                case "pick":
                    (target, text) = Take(rest);
                    if (text.Length > 1 && text.StartsWith("\"") && text.EndsWith("\""))
                        text = text.Substring(1, text.Length - 2);
                    var act = Usable(Find(screen, target));
                    var action = verb == "pick" ? act.Pick : verb == "search" ? act.Search : act.Type;
                    (action ?? throw new CommandError($"can't {verb} into \"{act.Label}\""))(text);
                    return null;
                case "click":
                case "tap":
                    act = Usable(Find(screen, rest.Length > 1 && rest.StartsWith("\"") && rest.EndsWith("\"") ? rest.Substring(1, rest.Length - 2) : rest));
                    (act.Click ?? throw new CommandError($"can't {verb} \"{act.Label}\""))();
                    return null;
                case "tab":
                    var pages = new List<Page>();
                    Walk(Root(), pages);
                    var tabs = pages.OfType<TabbedPage>().LastOrDefault() ?? throw new CommandError("no tabs on the screen");
                    tabs.CurrentPage = tabs.Children.FirstOrDefault(c => string.Equals(c.Title, rest, StringComparison.OrdinalIgnoreCase))
                        ?? throw new CommandError($"no tab \"{rest}\"");
                    return null;
                case "menu":
                    pages = new List<Page>();
                    Walk(Root(), pages);
                    (pages.OfType<FlyoutPage>().FirstOrDefault() ?? throw new CommandError("this page has no menu")).IsPresented = true;
                    return null;
                case "back":
                    return Back();
                case "alert":
                    return Answer(dialog, rest);
                case "scan":
                    if (MobileBarcodeScanner.Pending is MobileBarcodeScanner camera)
                        camera.Answer(rest);
                    else if (!scanner.Read(rest))
                        return "[phone] nothing is scanning";
                    return null;
                case "push":
                    var data = Regex.Matches(rest, "([^\\s=]+)=(?:\"([^\"]*)\"|(\\S*))").Cast<Match>()
                        .ToDictionary(m => m.Groups[1].Value, m => (object)(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value));
                    FirebasePushNotificationManager.RaiseNotificationReceived(data);
                    return null;
                case "offline":
                case "online":
                    Connectivity.SetNetworkAccess(verb == "online" ? NetworkAccess.Internet : NetworkAccess.None);
                    return null;
                default:
                    throw new CommandError($"unknown command {verb} (show, type N text, click N, tap N, pick N option, search N text, tab TITLE, back, menu, alert ok|cancel|TEXT, scan CODE, push key=value ..., offline, online, wait MS, quit)");
            }
        }

        // The phone's back button: closes the camera, a popup, a modal page, the menu, else goes back in the app.
        string Back()
        {
            if (MobileBarcodeScanner.Pending is MobileBarcodeScanner camera)
                camera.Cancel();
            else if (Popups().Count > 0)
                PopPopup();
            else
            {
                var pages = new List<Page>();
                Walk(Root(), pages);
                var flyout = pages.OfType<FlyoutPage>().FirstOrDefault();
                if (flyout?.IsPresented == true)
                    flyout.IsPresented = false;
                else if (!Root().SendBackButtonPressed())
                    return "[phone] back: nothing to go back to";
            }
            return null;
        }

        string Answer(object dialog, string answer)
        {
            bool ok = answer.Equals("ok", StringComparison.OrdinalIgnoreCase), cancel = answer.Equals("cancel", StringComparison.OrdinalIgnoreCase);
            switch (dialog)
            {
                case AlertArguments a:
                    if (!ok && !cancel && !answer.Equals(a.Accept, StringComparison.OrdinalIgnoreCase) && !answer.Equals(a.Cancel, StringComparison.OrdinalIgnoreCase))
                        throw new CommandError($"the alert has no button \"{answer}\"");
                    a.SetResult(a.Accept != null && (ok || answer.Equals(a.Accept, StringComparison.OrdinalIgnoreCase)));
                    break;
                case ActionSheetArguments a:
                    var button = cancel ? a.Cancel : new[] { a.Destruction, a.Cancel }.Concat(a.Buttons).FirstOrDefault(b => string.Equals(b, answer, StringComparison.OrdinalIgnoreCase))
                        ?? throw new CommandError($"no choice \"{answer}\"");
                    a.SetResult(button);
                    break;
                case PromptArguments a:
                    a.SetResult(cancel ? null : ok ? a.InitialValue ?? "" : answer);
                    break;
                default:
                    throw new CommandError("no dialog is open");
            }
            lock (dialogs)
                dialogs.Remove(dialog);
            return null;
        }

        // Idle: nothing queued for a short quiet time, no HTTP request out, and no async-void handler running
        // (or the app waits on a dialog or the camera).
        void WaitIdle()
        {
            var clock = Stopwatch.StartNew();
            while (clock.ElapsedMilliseconds < MaxWaitMs)
            {
                bool waiting;
                lock (dialogs)
                    waiting = dialogs.Count > 0 || MobileBarcodeScanner.Pending != null;
                if (ui.Quiet(QuietMs) && (waiting || (ui.Running <= 0 && HttpWatch.InFlight <= 0)))
                    return;
                Thread.Sleep(10);
            }
            Console.WriteLine($"[host] the app is still busy after {MaxWaitMs} ms");
        }
    }

    // A command the screen can't carry out (as opposed to a failure of the app).
    sealed class CommandError : Exception
    {
        public CommandError(string message) : base(message) { }
    }

    // Counts the app's HTTP requests in flight (HttpClient reports them through its diagnostic listener).
    sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
    {
        static int inFlight;
        static bool started;

        public static int InFlight => Volatile.Read(ref inFlight);

        public static void Start()
        {
            if (!started)
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch());
            started = true;
        }

        public void OnNext(DiagnosticListener listener)
        {
            if (listener.Name == "HttpHandlerDiagnosticListener")
                listener.Subscribe(this, (name, a, b) => true);
        }

        public void OnNext(KeyValuePair<string, object> e)
        {
            if (e.Key == "System.Net.Http.HttpRequestOut.Start")
                Interlocked.Increment(ref inFlight);
            else if (e.Key == "System.Net.Http.HttpRequestOut.Stop")
                Interlocked.Decrement(ref inFlight);
        }

        public void OnCompleted() { }
        public void OnError(Exception error) { }
    }
}
