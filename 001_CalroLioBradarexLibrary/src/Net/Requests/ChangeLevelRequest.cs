/*
 * Posts a level number under the user action; construction fails unless the static user ID has
 * been set.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Stores the latest utilized level number.</summary>
    internal class ChangeLevelRequest : RequestWithUserID
    {
        public ChangeLevelRequest(int level)
            : base("user", SubActions.User.Change_Level)
        {
            this[PostVariables.Level] = level.ToString();
        }
    }
}
