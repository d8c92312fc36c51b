/*
 * Holds the user's app preferences as one SQLite row, storing the removed dialog ids as text and
 * deriving the two calendar-order flags from CalendarOrder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    [Table("AppSettings")]
    public class AppSettings : Model
    {
        public AppSettings()
        {
            // One fixed key, like ServerSettings, so the table holds one row.
            ID = Guid.Parse("5C6E5A9B-1D2F-4E8B-9A6D-3B7C2E1F0A48");
        }

        [Column(nameof(GoToLatestTestOnStartup))]
        public bool GoToLatestTestOnStartup { get; set; }

        [Column(nameof(CalendarOrder))]
        public Calendar.CalendarOrder CalendarOrder { get; set; }

        [Column(nameof(NotificationSound))]
        public bool NotificationSound { get; set; }

        /// <summary>
        /// The ids of the removable dialogs the user has closed, separated by ';'.
        /// </summary>
        [Column(nameof(RemovedDialogIDs))]
        public string RemovedDialogIDs { get; set; } = string.Empty;

        [Ignore]
        public List<Guid> RemovedDialogs
        {
            // Built anew on each read, so adding to the returned list changes nothing until it is
            // assigned back; two ids joined by ';' give a two-item list, an empty string gives an
            // empty list, and a malformed id throws FormatException.
            get => RemovedDialogIDs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Guid.Parse).ToList();
            set => RemovedDialogIDs = string.Join(";", value);
        }

        /// <summary>
        /// True for the two orders whose names end in DaysDescending; the next flag does the same
        /// for weeks.
        /// </summary>
        [Ignore]
        public bool CalendarOrderHasDaysDescending =>
            CalendarOrder == Calendar.CalendarOrder.WeeksAscending_DaysDescending ||
            CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysDescending;

        [Ignore]
        public bool CalendarOrderHasWeeksDescending =>
            CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysAscending ||
            CalendarOrder == Calendar.CalendarOrder.WeeksDescending_DaysDescending;
    }
}
