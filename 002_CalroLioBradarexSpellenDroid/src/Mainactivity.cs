/*
 * Defines the game's Android activity; its behaviour comes from the shared BradarexDroidApp base,
 * typed with this project's App.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using CalroLio.Bradarex.Library.Droid;
using Application = Android.App.Application;

namespace CalroLio.Bradarex.Spellen.Droid
{
    /// <summary>
    /// Listed configuration changes do not make Android recreate the activity.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : BradarexDroidApp<App>
    {
        protected override string AppCenterAppID => "<appcenter-app-id>";
    }
}
