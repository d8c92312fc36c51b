using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// The test of one level on one date; its four questions come with GetTestRequest.
    /// </summary>
    public class Test : Model
    {
        public DateTime Date { get; set; }

        public int Level { get; set; }

        /// <summary>
        /// Whether the user has sent this test already.
        /// </summary>
        public bool Done { get; set; }

        public List<Question> Questions { get; } = new List<Question>();

        /// <summary>
        /// E.g. "07-03-2026".
        /// </summary>
        public string DateString_DMYNumbers => Date.ToString("dd-MM-yyyy");
    }
}
