using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class CalendarList : Model
    {
        #region Constructors
        /// <summary>
        /// Sorted lists for building all <see cref="Test"/> lists.
        /// </summary>
        public CalendarList()
        {
        }
        #endregion

    }
}
