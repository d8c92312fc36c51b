using System;
using System.Collections.Generic;
using System.Linq;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Resources;

namespace CalroLio.Bradarex.Library.Models
{
    public class Calendar : Model
    {
        public List<Test> Tests { get; } = new List<Test>();

        /// <summary>
        /// Level of the searched Calendar
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Define how the past weeks should be ordered. Default: WeeksAscending_DaysAscending.
        /// </summary>
        public CalendarOrder Order { get; set; }

        /// <summary>
        /// Whether there is a test in this calendar.
        /// </summary>
        public bool HasTests
        {
            get
            {
                // Tests is get-only and initialized, so only the count matters here. An empty list
                // gives false.
                return Tests != null && Tests.Count > 0;
            }
        }

        /// <summary>
        /// Numbers with the weekdays with tests. (e.g. [1, 2, 5], cause there are tests in those weekdays)
        /// </summary>
        internal static List<int> WeekdaysWithTest { get; private set; }

        /// <summary>
        /// Size of <see cref="WeekdaysWithTest"/>. If <see cref="WeekdaysWithTest"/>is null or doesn't have any item return 0.
        /// </summary>
        internal static uint NumberOfWeekdaysWithTest
        {
            get
            {
                // The list is static and shared by all Calendar instances. It holds whatever the
                // last ComputeWeekdaysWithTest call produced, and the count is 0 before any call.
                if (WeekdaysWithTest != null)
                {
                    return (uint)WeekdaysWithTest.Count;
                }

                return 0;
            }
        }

        internal void ComputeWeekdaysWithTest()
        {
            // Distinct and sorted, e.g. three tests falling on two different weekdays give a
            // two-entry ascending list.
            WeekdaysWithTest = Tests.Select(x => x.Date.GetDayOfWeekNumber()).Distinct().OrderBy(x => x).ToList();
        }

        /// <summary>
        /// Verifies if there is a <see cref="Test"/> today.
        /// </summary>
        /// <returns></returns>
        internal bool IsThereATestToday()
        {
            // Recomputed first because the static list may hold another calendar's weekdays. The
            // match is by weekday number only, not by full date.
            ComputeWeekdaysWithTest();
            return WeekdaysWithTest.Contains(DateTime.Now.GetDayOfWeekNumber());
        }

        #region Inner Classes
        public enum CalendarOrder
        {
            /// <summary>
            /// This is the first member, so it is also the default value of Order.
            /// </summary>
            WeeksAscending_DaysAscending,
            WeeksAscending_DaysDescending,
            WeeksDescending_DaysAscending,
            WeeksDescending_DaysDescending,
        }
        #endregion

    }
}
