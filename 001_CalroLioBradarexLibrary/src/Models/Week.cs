using System.Collections.Generic;
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// A grouping of <see cref="Test"/> objects based on its Number.
    /// </summary>
    public class Week : Model
    {
        public List<Test> Tests { get; set; } = new List<Test>();

        /// <summary>
        /// ID of the week (e.g. Week 1, Week 2, Week 3 etc... ).
        /// </summary>
        public int Number { get; internal set; }

        /// <summary>
        /// Orders by Number only. Null or a non-Week sorts first.
        /// </summary>
        public override int CompareTo(IModel model)
        {
            Week week = model as Week;

            if (week == null)
            {
                return 1;
            }
            else if (this.Number == week.Number)
            {
                return 0;
            }
            else if (this.Number < week.Number)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Equality and the hash are by Number alone, ignoring tests and ID.
        /// </summary>
        public override bool Equals(object obj)
        {
            var week = obj as Week;

            if (week == null)
            {
                return false;
            }
            else
            {
                return this.Number == week.Number;
            }
        }

        public override int GetHashCode()
        {
            return Number;
        }
    }
}
