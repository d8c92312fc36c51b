/*
 * Free-text question whose answer is stored through SetGivenAnswer and returned unchanged;
 * RequiresNumericAnswer always reports true.
 */
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class OpenQuestion : Question
    {
        private string givenAnswer;

        public override string GivenAnswer
        {
            get
            {
                return givenAnswer;
            }
        }

        public bool RequiresNumericAnswer
        {
            get
            {
                return true;
            }
        }

        public OpenQuestion() : base(QuestionType.Open) { }

        /// <summary>
        /// No checks: any string, including null or whitespace, replaces the previous answer.
        /// </summary>
        public void SetGivenAnswer(string newAnswer)
        {
            givenAnswer = newAnswer;
        }
    }
}
