/*
 * Groups tests of one calendar month and takes the month number, year and name from the first
 * test's date, so those members need a non-empty Tests list, since First throws otherwise.
 * Ordering, equality and hashing use year then month, not the inherited ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A grouping of <see cref="Test"/> objects based on its date.
    /// </summary>
    public class Month : Model
    {
        public List<Test> Tests { get; set; } = new List<Test>();

        /// <summary>
        /// Represents the month number. 'January == 1'
        /// </summary>
        public int MonthNumber
        {
            get
            {
                return Tests.First().Date.Month;
            }
        }

        public int Year
        {
            get
            {
                return Tests.First().Date.Year;
            }
        }

        public string Name
        {
            get
            {
                return Tests.First().Date.ToString("MMMM");
            }
        }

        /// <summary>
        /// Year decides first, then month: in the same year, month 3 against month 5 gives -1; a
        /// non-Month argument gives 1.
        /// </summary>
        public override int CompareTo(IModel model)
        {
            Month month = model as Month;

            if (month == null)
            {
                return 1;
            }

            if (Year < month.Year)
            {
                return -1;
            }
            else if (Year > month.Year)
            {
                return 1;
            }

            if (MonthNumber < month.MonthNumber)
            {
                return -1;
            }
            else if (MonthNumber > month.MonthNumber)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// A non-Month becomes null through the as cast, and CompareTo returns 1 for null, so the
        /// result is false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var month = obj as Month;
            return this.CompareTo(month) == 0;
        }

        public override int GetHashCode()
        {
            // Distinct for each year and month pair: month 3 of year 2 hashes to 2 * 12 + 3 = 27.
            return Year * 12 + MonthNumber;
        }
    }
}
