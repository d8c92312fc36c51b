using Android.App;
using Android.OS;

namespace CalroLio.Bradarex.Library.Droid
{
    /// <summary>
    /// The launcher's activity: shows while the app starts, then hands over to the app's activity.
    /// </summary>
    [Activity(Theme = "@style/MainTheme", MainLauncher = true, NoHistory = true)]
    public class SplashScreenActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(((MainApplication)Application).MainActivityType);
        }
    }
}
