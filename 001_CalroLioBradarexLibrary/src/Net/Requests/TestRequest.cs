using System.Globalization;
using CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    internal abstract class TestRequest : RequestWithUserID
    {
        /// <summary>
        /// Date and level identify the test on the server. The date is written as zero-padded
        /// year-month-day in the Gregorian calendar.
        /// </summary>
        public TestRequest(Test test, string subaction) : base("test", subaction)
        {
            this[PostVariables.Date] = test.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            this[PostVariables.Level] = test.Level.ToString();
        }
    }
}
