using System;
using Android.Runtime;

namespace CalroLio.Bradarex.Library.Droid
{
    /// <summary>
    /// The Android application of a Bradarex app; it names the activity the splash screen starts.
    /// </summary>
    public abstract class MainApplication : Android.App.Application
    {
        protected MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public abstract Type MainActivityType { get; }
    }
}
