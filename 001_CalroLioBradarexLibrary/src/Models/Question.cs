/*
 * Base for question kinds: the type is fixed at construction, subclasses supply GivenAnswer, and
 * an answer counts as given unless it is null or whitespace.
 */
using System;
using CalroLio.Bradarex.Library.Interfaces;
using SQLite;

namespace CalroLio.Bradarex.Library.Models
{
    public abstract class Question : Model
    {
        protected Question(QuestionType type)
        {
            Type = type;
        }

        public abstract string GivenAnswer { get; }

        public int Number { get; set; }

        public string Text { get; set; }

        public Test Test { get; set; }

        public QuestionType Type { get; private set; }

        public bool HasGivenAnswer
        {
            get
            {
                return !string.IsNullOrWhiteSpace(GivenAnswer);
            }
        }

        public Answer Answer { get; set; }

        public bool IsCorrectlyAnswered
        {
            get
            {
                // Ordinal string match against the attached Answer; with no Answer the question is
                // never correct, and a null given answer matches only a null correct answer.
                return this.Answer != null &&
                       this.Answer.CorrectAnswer == GivenAnswer;
            }
        }
    }
}
