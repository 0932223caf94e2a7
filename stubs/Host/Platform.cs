// Stand-in for the phone's Xamarin.Forms platform (what the Android head and its renderers provide): the UI thread,
// the platform services, device info, the animation ticker, and the phone's own services (barcode driver, photo picker).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FentaNia.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace FentaNia.Host
{
    // The one UI thread; counts running async-void methods so the host can tell when the app is idle.
    sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int running;
        volatile bool working;
        long lastWork = Stopwatch.GetTimestamp();

        public Action<Exception> Error;
        public Action QueueEmpty;

        public UiThread()
        {
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool OnThread => Thread.CurrentThread == thread;
        public int Running => running;
        // A restarted app no longer waits on what the old one left running.
        public void Forget() => Interlocked.Exchange(ref running, 0);

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                working = true;
                Run(() => callback(state));
                if (queue.Count == 0 && QueueEmpty != null)
                    Run(QueueEmpty);
                working = false;
                Interlocked.Exchange(ref lastWork, Stopwatch.GetTimestamp());
            }
        }

        void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Error?.Invoke(e); }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            if (!queue.IsAddingCompleted)
                queue.Add((d, state));
        }

        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref running);
        public override void OperationCompleted() => Interlocked.Decrement(ref running);

        public T Invoke<T>(Func<T> f)
        {
            if (OnThread)
                return f();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(_ =>
            {
                try { done.SetResult(f()); }
                catch (Exception e) { done.SetException(e); }
            }, null);
            return done.Task.GetAwaiter().GetResult();
        }

        public void Invoke(Action a) => Invoke(() => { a(); return 0; });

        // Nothing queued or running for the quiet time.
        public bool Quiet(int ms) => queue.Count == 0 && !working
            && Stopwatch.GetElapsedTime(Interlocked.Read(ref lastWork)).TotalMilliseconds >= ms;

        public void Stop() => queue.CompleteAdding();
    }

    sealed class PlatformServices : IPlatformServices
    {
        readonly UiThread ui;
        readonly List<Timer> timers = new List<Timer>();

        public PlatformServices(UiThread ui) { this.ui = ui; }

        public bool IsInvokeRequired => !ui.OnThread;
        /// <summary>
        /// Always reports the light theme, whereas the Android platform reports the phone's current
        /// system theme.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => ui.Post(_ => action(), null);
        public Ticker CreateTicker() => new HostTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        // Android's sizes in scaled pixels.
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        // No network for images: a picture from a URI stays undownloaded.
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);

        public IIsolatedStorageFile GetUserStoreForApplication() => new NoStorage();

        /// <summary>
        /// Only prints the URI, whereas the Android platform hands it to another app, such as a
        /// browser, to open.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine($"[phone] open {uri}");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => ui.Post(__ =>
            {
                lock (timers)
                    if (!timers.Contains(timer))
                        return;
                if (!callback())
                    StopTimer(timer);
            }, null), null, interval, interval);
            lock (timers)
                timers.Add(timer);
        }

        void StopTimer(Timer timer)
        {
            lock (timers)
                timers.Remove(timer);
            timer.Dispose();
        }

        // The app's process ends: its timers go with it.
        public void StopTimers()
        {
            lock (timers)
                foreach (var t in timers.ToArray())
                    StopTimer(t);
        }

        public void QuitApplication() => Console.WriteLine("[phone] app quit");

        /// <summary>
        /// Every view measures 100 by 20 whatever the constraints, whereas the real platform
        /// measures the view's native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(new Size(100, 20));
    }

    // The image cache's store: it never holds anything, since no image is downloaded.
    sealed class NoStorage : IIsolatedStorageFile
    {
        public Task CreateDirectoryAsync(string path) => Task.CompletedTask;
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(true);
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(false);
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(DateTimeOffset.MinValue);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(Stream.Null);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(Stream.Null);
    }

    // A 1080x1920 phone at 3x.
    sealed class HostDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes, unlike Android, which reports the screen of the device the app runs on.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    // Animation frames every 16 ms on the UI thread (Xamarin.Forms keeps one ticker per process).
    sealed class HostTicker : Ticker
    {
        Timer timer;

        /// <summary>
        /// Frames come from a 16 ms thread-pool timer posted to the UI thread, whereas Android
        /// times them from the device's own animation clock.
        /// </summary>
        protected override void EnableTimer() =>
            timer = new Timer(_ => Device.BeginInvokeOnMainThread(() => SendSignals(-1)), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// An empty dictionary, whereas Android supplies the Device.Styles entries such as
        /// BodyStyle and TitleStyle, so pages that look those styles up find nothing here.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    // Application.Properties live as long as the process.
    sealed class PropertiesStore : IDeserializer
    {
        IDictionary<string, object> saved = new Dictionary<string, object>();

        public Task<IDictionary<string, object>> DeserializePropertiesAsync() =>
            Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>(saved));

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            saved = new Dictionary<string, object>(properties);
            return Task.CompletedTask;
        }
    }

    // The phone's built-in hardware barcode reader; its reads come from the scan command.
    sealed class HardwareScanner : IBarcodeDriver
    {
        bool active;

        public event EventHandler<BarcodeEventArgs> OnBarcodeScann;

        public bool Init() => true;
        public void Start() => active = true;
        public void Stop() => active = false;
        public bool IsActive() => active;
        public void ReleaseScannerDriver() => active = false;

        public bool Read(string code)
        {
            if (!active)
                return false;
            OnBarcodeScann?.Invoke(this, new BarcodeEventArgs(code));
            return true;
        }
    }

    // The gallery: gives the picture file named by --photo, or nothing.
    sealed class PhotoPicker : IPhotoPickerService
    {
        public string File;

        public Task<Stream> GetImageStreamAsync()
        {
            Console.WriteLine(File == null ? "[phone] gallery: nothing picked" : $"[phone] gallery: picked {File}");
            return Task.FromResult<Stream>(File == null ? null : System.IO.File.OpenRead(File));
        }
    }
}
