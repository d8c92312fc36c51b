/*
 * Answers IDeviceInfo on Android by reading platform, app version, maker, model and OS version
 * from Xamarin.Forms, the package manager and Build; BradarexApp hands this object to Request.
 */
using System.Threading.Tasks;
using Android.OS;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Firebase.Iid;
using Xamarin.Forms;

[assembly: Dependency(typeof(DeviceInfo))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class DeviceInfo : IDeviceInfo
    {
        public string Platform => Device.RuntimePlatform;

        public AppVersion AppVersion
        {
            get
            {
                var context = Android.App.Application.Context;
                // VersionName is the user-facing version string of the installed package; flags 0
                // asks for no extra package details.
                return new AppVersion(context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName);
            }
        }

        public string OEM => Build.Manufacturer;

        public string Model => Build.Model;

        public string OSVersion => Build.VERSION.Release;

        /// <summary>
        /// Both Firebase values are read at once and returned as already finished tasks.
        /// </summary>
        public Task<string> GetFirebaseDeviceID() => Task.FromResult(FirebaseInstanceId.Instance.Id);

        public Task<string> GetFirebaseToken() => Task.FromResult(FirebaseInstanceId.Instance.Token);
    }
}
