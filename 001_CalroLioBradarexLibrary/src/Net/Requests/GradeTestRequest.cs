/*
 * Submits the given answers of a test's questions numbered 1 to 4 as answer1 through answer4.
 */
using CalroLio.Bradarex.Library.Models;
using System.Linq;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    internal class GradeTestRequest : TestRequest
    {
        public GradeTestRequest(Test test) : base(test, SubActions.Test.SendAnswers)
        {
            // Each lookup expects a question with that number; FirstOrDefault returns null
            // otherwise, and reading GivenAnswer then throws.
            this[PostVariables.Test_Answer1] = test.Questions.FirstOrDefault(x => x.Number == 1).GivenAnswer;
            this[PostVariables.Test_Answer2] = test.Questions.FirstOrDefault(x => x.Number == 2).GivenAnswer;
            this[PostVariables.Test_Answer3] = test.Questions.FirstOrDefault(x => x.Number == 3).GivenAnswer;
            this[PostVariables.Test_Answer4] = test.Questions.FirstOrDefault(x => x.Number == 4).GivenAnswer;
        }
    }
}
