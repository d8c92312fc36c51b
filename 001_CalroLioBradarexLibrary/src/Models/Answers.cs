using CalroLio.Bradarex.Library.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace CalroLio.Bradarex.Library.Models
{
    /// <summary>
    /// Question.IsCorrectlyAnswered compares CorrectAnswer by exact string equality, so it must
    /// match GivenAnswer's format, e.g. option number "3".
    /// </summary>
    public class Answer : Model
    {
        /// <summary>
        /// Specific order for a question.
        /// </summary>
        public int QuestionNumber { get; set; }

        public string CorrectAnswer { get; set; }

        /// <summary>
        /// Bradarex explanation for the given answer.
        /// </summary>
        public string Explanation { get; set; }

        /// <summary>
        /// Includes links with topics aimed to deepen concepts studied around the question or answer.
        /// <para>Text default from Bradarex: "Meer uitleg over dit onderwerp?"</para>
        /// </summary>
        public List<Link> Links { get; set; }

        public Answer()
        {
            // Starts empty, so callers can add links without a null check.
            Links = new List<Link>();
        }
    }

    public class Answers : Model
    {
        public List<Answer> Items { get; set; } = new List<Answer>();
    }

}
