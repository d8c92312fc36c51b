/*
 * Removes all notifications the app has posted, through Android's notification manager;
 * BradarexApp calls it on every start and resume, so opening the app clears them.
 */
using Android.Content;
using CalroLio.Bradarex.Library.Droid.DependencyServices;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using Xamarin.Forms;

[assembly: Dependency(typeof(ClearNotifications))]
namespace CalroLio.Bradarex.Library.Droid.DependencyServices
{
    public class ClearNotifications : IClearNotifications
    {
        public void ClearAllNotifications()
        {
            var manager = (Android.App.NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);
            manager.CancelAll();
        }
    }
}
