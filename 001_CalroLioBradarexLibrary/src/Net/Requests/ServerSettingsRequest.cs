/*
 * Fetches server settings under the general action; needs no user ID.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Request for the connection settings.</summary>
    internal class ServerSettingsRequest : Request
    {
        public ServerSettingsRequest() : base("general", SubActions.General.GetServerSettings) { }
    }
}
