/*
 * Declares a contract that reports platform, app version, manufacturer, model and OS version, and
 * asynchronously fetches a Firebase device ID and token.
 */
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Interfaces.DependencyServices
{
    public interface IDeviceInfo
    {
        string Platform { get; }

        AppVersion AppVersion { get; }

        string OEM { get; }

        string Model { get; }

        string OSVersion { get; }

        Task<string> GetFirebaseDeviceID();

        Task<string> GetFirebaseToken();
    }
}
