// Stand-in for Xamarin.Forms' Android platform: Forms.Init sets up Xamarin.Forms on this machine
// (platform services, device info, system resources) and LoadApplication hands the app to the host.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Android.OS
{
    /// <summary>
    /// The main thread's queue; work posted from any thread runs when the host drives it.
    /// Async void methods (commands, handlers) count as outstanding until they end.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        private readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        private static readonly TimeSpan quietTime = TimeSpan.FromMilliseconds(100);
        private static readonly TimeSpan settleTime = TimeSpan.FromMilliseconds(500);
        private int outstanding;
        private DateTime lastCompleted;

        public static Looper MainLooper { get; } = new Looper();

        internal Thread Thread { get; private set; }

        internal int Outstanding => outstanding;

        /// <summary>A new phone's main thread: nothing queued, nothing awaited.</summary>
        internal void Reset()
        {
            while (queue.TryTake(out _)) { }
            outstanding = 0;
        }

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void OperationStarted() => Interlocked.Increment(ref outstanding);

        public override void OperationCompleted()
        {
            lastCompleted = DateTime.UtcNow;
            // Work of an app run before the last Reset may still end: it is not counted.
            if (Interlocked.Decrement(ref outstanding) < 0)
                Interlocked.Exchange(ref outstanding, 0);
        }

        /// <summary>Runs posted work on the calling thread, with afterEach after each piece, until
        /// none is left and none is awaited, or until isWaiting says the app waits for the user, or the
        /// time is up.</summary>
        internal void RunUntilIdle(Action afterEach, Func<bool> isWaiting, TimeSpan timeout)
        {
            var previous = Current;
            Thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            try
            {
                var deadline = DateTime.UtcNow + timeout;
                var quietSince = DateTime.UtcNow;
                while (DateTime.UtcNow < deadline)
                {
                    if (queue.TryTake(out var work, 20))
                    {
                        try
                        {
                            work.Item1(work.Item2);
                            afterEach();
                        }
                        catch (Exception e)
                        {
                            // Where a phone would stop the app, the device says why and goes on.
                            DeviceHost.Output.WriteLine($"crash: {e}");
                        }
                        quietSince = DateTime.UtcNow;
                        continue;
                    }
                    // A continuation may be posted a while after a request or handler ends: idle means
                    // quiet for a while, and longer just after one ended.
                    var now = DateTime.UtcNow;
                    if ((outstanding <= 0 || isWaiting()) && now - quietSince > quietTime && now - lastCompleted > settleTime)
                        return;
                    if (outstanding > 0 && !isWaiting())
                        quietSince = DateTime.UtcNow;
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Android.Content.Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices();
            Device.Info = new ScreenInfo();
            DependencyService.Register<ISystemResourcesProvider, SystemResources>();
        }

        private class ScreenInfo : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 3;
        }

        private class SystemResources : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        /// <summary>Animations are off on this device, so no ticker ever runs.</summary>
        private class StillTicker : Ticker
        {
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        /// <summary>The app's own files, in the folder the host gave it.</summary>
        private class AppStore : IIsolatedStorageFile
        {
            private static string path(string name) => Path.Combine(DeviceHost.FilesDir, name);

            public Task CreateDirectoryAsync(string name) => Task.FromResult(Directory.CreateDirectory(path(name)));

            public Task<bool> GetDirectoryExistsAsync(string name) => Task.FromResult(Directory.Exists(path(name)));

            public Task<bool> GetFileExistsAsync(string name) => Task.FromResult(File.Exists(path(name)));

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string name) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(path(name))));

            public Task<Stream> OpenFileAsync(string name, FileMode mode, FileAccess access) => OpenFileAsync(name, mode, access, FileShare.None);

            public Task<Stream> OpenFileAsync(string name, FileMode mode, FileAccess access, FileShare share) =>
                Task.FromResult<Stream>(new FileStream(path(name), mode, access, share));
        }

        private class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => Thread.CurrentThread != Looper.MainLooper.Thread;

            public string RuntimePlatform => Device.Android;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(_ => action(), null);

            public Ticker CreateTicker() => new StillTicker();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 12;
                    case NamedSize.Medium: return 16;
                    case NamedSize.Large: return 20;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
                throw new NotSupportedException("No renderer loads images on this device.");

            public IIsolatedStorageFile GetUserStoreForApplication() => new AppStore();

            public void OpenUriAction(Uri uri) => DeviceHost.Output.WriteLine($"open {uri}");

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => Looper.MainLooper.Post(__ =>
                {
                    if (!callback())
                        timer.Dispose();
                }, null), null, interval, interval);
            }

            public void QuitApplication() => DeviceHost.FinishActivity?.Invoke();

            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(Size.Zero);
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        /// <summary>The application the activity shows; the host starts it.</summary>
        internal static Application LoadedApplication { get; private set; }

        protected void LoadApplication(Application application)
        {
            LoadedApplication = application;
        }
    }
}
