/*
 * Declares a contract with a single method for clearing all notifications.
 */
namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IClearNotifications
    {
        void ClearAllNotifications();
    }
}
