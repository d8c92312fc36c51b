using System;

namespace CalroLio.Bradarex.Library.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Monday is 1 and Sunday is 7.
        /// </summary>
        public static int GetDayOfWeekNumber(this DateTime date)
        {
            return date.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek;
        }
    }
}
