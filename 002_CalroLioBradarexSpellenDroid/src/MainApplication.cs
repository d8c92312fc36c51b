using System;
using Android.App;
using Android.OS;
using Android.Runtime;
using CalroLio.Bradarex.Library.Droid;

namespace CalroLio.Bradarex.Spellen.Droid
{
    [Application(Debuggable =false)]
    public class MainApplication : CalroLio.Bradarex.Library.Droid.MainApplication
    {
        /// <summary>
        /// Android runtime uses this handle constructor to create the managed wrapper; removing it
        /// breaks startup.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
          : base(handle, transer)
        {
        }
        /// <summary>
        /// Launch starts on the splash screen activity, which then starts MainActivity.
        /// </summary>
        public override Type MainActivityType => typeof(MainActivity);
    }
}
