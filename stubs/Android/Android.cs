// Stand-in for Android (Mono.Android), which can't run here: only the members the Droid code calls.
// The host's part (the device in stubs/AndroidDevice) sets what a phone would give: the app's
// files folder, package, version, locale and animation setting, and starts activities.
using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.Content.PM;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
        TransferGlobalRef
    }
}

namespace Android.OS
{
    public class Bundle
    {
    }

    public static class Build
    {
        /// <summary>
        /// Fixed here, as are Model and the release below; on a phone these report the device and
        /// its Android version.
        /// </summary>
        public static string Manufacturer => "Bradarex";

        public static string Model => "AndroidDevice";

        public static class VERSION
        {
            public static string Release => "10";
        }
    }

    /// <summary>What the host gives the app, set by the device before it starts the app.</summary>
    internal static class DeviceHost
    {
        public static string FilesDir { get; set; } = Path.GetTempPath();
        public static string PackageName { get; set; }
        public static string VersionName { get; set; }
        public static string Locale { get; set; } = "nl-NL";
        public static float AnimatorDurationScale { get; set; }
        public static TextWriter Output { get; set; } = Console.Out;
        public static Action<Type> StartActivity { get; set; }
        public static Action FinishActivity { get; set; }
    }
}

namespace Android.Content
{
    public abstract class Context
    {
        public const string NotificationService = "notification";

        public string PackageName => OS.DeviceHost.PackageName;

        public Java.IO.File FilesDir => new Java.IO.File(OS.DeviceHost.FilesDir);

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public PackageManager PackageManager { get; } = new PackageManager();

        public void StartActivity(Type type) => OS.DeviceHost.StartActivity(type);

        /// <summary>
        /// Only the notification name gives a service here; any other gives null, where Android
        /// returns the manager for each service name it knows.
        /// </summary>
        public object GetSystemService(string name) => name == NotificationService ? new App.NotificationManager() : null;
    }

    public class ContentResolver
    {
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum PackageInfoFlags
    {
        None = 0
    }

    public class PackageInfo
    {
        public string VersionName { get; internal set; }
    }

    public class PackageManager
    {
        /// <summary>
        /// The package name and flags are ignored: any name gives the host's version, where Android
        /// throws NameNotFoundException for a package not installed.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo { VersionName = OS.DeviceHost.VersionName };
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : Context
    {
        public static Context Context { get; private set; }

        public Application(IntPtr handle, Runtime.JniHandleOwnership transfer)
        {
            Context = this;
        }

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : Context
    {
        public Application Application => (Application)App.Application.Context;

        protected virtual void OnCreate(OS.Bundle savedInstanceState)
        {
        }

        internal void PerformCreate(OS.Bundle savedInstanceState) => OnCreate(savedInstanceState);

        public void Finish() => OS.DeviceHost.FinishActivity?.Invoke();
    }

    public class NotificationManager
    {
        public void CancelAll()
        {
            // No notification is ever shown on this device.
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Global
        {
            public const string AnimatorDurationScale = "animator_duration_scale";

            /// <summary>
            /// Only the animator scale is read; any other setting name gives defaultValue, where
            /// Android reads the stored setting.
            /// </summary>
            public static float GetFloat(ContentResolver resolver, string name, float defaultValue) =>
                name == AnimatorDurationScale ? OS.DeviceHost.AnimatorDurationScale : defaultValue;
        }
    }
}

namespace Java.IO
{
    public class File
    {
        public File(string path)
        {
            AbsolutePath = path;
        }

        public string AbsolutePath { get; }
    }
}

namespace Java.Util
{
    public class Locale
    {
        private readonly string tag;

        private Locale(string tag)
        {
            this.tag = tag;
        }

        public static Locale Default => new Locale(Android.OS.DeviceHost.Locale);

        public string ToLanguageTag() => tag;
    }
}

namespace Microsoft.AppCenter
{
    /// <summary>Stand-in for App Center's SDK: nothing is reported from this device.</summary>
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Firebase.Iid
{
    /// <summary>Stand-in for Firebase's instance id: an id and a token made once per app install.</summary>
    public class FirebaseInstanceId
    {
        private static FirebaseInstanceId instance;

        public static FirebaseInstanceId Instance => instance ?? (instance = new FirebaseInstanceId());

        public string Id { get; } = Guid.NewGuid().ToString("N");

        public string Token { get; } = Guid.NewGuid().ToString("N") + Guid.NewGuid().ToString("N");
    }
}
