/*
 * Requests one test by the date and level its base class posts.
 */
using CalroLio.Bradarex.Library.Models;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    internal class GetTestRequest : TestRequest
    {
        public GetTestRequest(Test test) : base(test, SubActions.Test.Get) { }
    }
}
