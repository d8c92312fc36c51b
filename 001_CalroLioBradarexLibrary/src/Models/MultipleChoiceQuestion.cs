/*
 * Multiple-choice question whose given answer is the number of the first selected option as text,
 * or null when none is selected; options are added through AddOption, which links each back to
 * this question.
 */
using System.Collections.Generic;
using CalroLio.Bradarex.Library.Interfaces;

namespace CalroLio.Bradarex.Library.Models
{
    public class MultipleChoiceQuestion : Question
    {
        private List<Option> options = new List<Option>();

        public override string GivenAnswer
        {
            get
            {
                var selectedOption = options.Find(x => x.IsSelected);

                if (selectedOption == null)
                {
                    return null;
                }
                else
                {
                    // An option numbered 2 yields "2", the form compared with
                    // Answer.CorrectAnswer.
                    return selectedOption.Number.ToString();
                }
            }
        }

        public IReadOnlyList<Option> Options
        {
            get
            {
                return options;
            }
        }

        public MultipleChoiceQuestion() : base(QuestionType.MultipleChoice) { }

        internal void AddOption(Option option)
        {
            option.Question = this;
            options.Add(option);
        }
    }
}
