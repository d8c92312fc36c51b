using Android.OS;
using Microsoft.AppCenter;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace CalroLio.Bradarex.Library.Droid
{
    /// <summary>
    /// The main activity of a Bradarex app: starts App Center and Xamarin.Forms, then loads the app.
    /// </summary>
    public abstract class BradarexDroidApp<TApp> : FormsAppCompatActivity where TApp : Application, new()
    {
        protected abstract string AppCenterAppID { get; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppCenter.Start(AppCenterAppID);
            Forms.Init(this, savedInstanceState);
            LoadApplication(new TApp());
        }
    }
}
