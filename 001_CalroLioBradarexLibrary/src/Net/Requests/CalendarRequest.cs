/*
 * Posts a level, as decimal text, to fetch that level's test dates for the current user.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Gets test objects.</summary>
    internal class CalendarRequest : RequestWithUserID
    {
        public CalendarRequest(int level)
            : base("test", SubActions.Calendar.Get)
        {
            this[PostVariables.Level] = level.ToString();
        }
    }
}
