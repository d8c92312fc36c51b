using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(AnimationsChecker))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class AnimationsChecker : IAnimationsChecker
    {
        /// <summary>
        /// Android turns animations off by setting their duration scale to 0.
        /// </summary>
        public bool AreAnimationsEnabled =>
            Android.Provider.Settings.Global.GetFloat(Android.App.Application.Context.ContentResolver, Android.Provider.Settings.Global.AnimatorDurationScale, 1) != 0;
    }
}
