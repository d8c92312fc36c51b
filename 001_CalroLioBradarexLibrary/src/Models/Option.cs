/*
 * One choice of a multiple-choice question, with its number, text and selection flag.
 */
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class Option : Model
    {
        public Question Question { get; set; }

        public int Number { get; set; }

        public string Text { get; set; }

        public bool IsSelected { get; set; }
    }
}
