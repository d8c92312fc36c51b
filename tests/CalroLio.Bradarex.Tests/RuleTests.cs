/*
 * Checks, without a server, the rules the app's requests and models follow. These are which fields
 * each request posts, how months, weeks and calendar weekdays sort and compare, how form fields
 * parse numbers and check values, when questions count as answered or correct, and that the
 * client's password hash equals the server's. Requests read a static device info and user id, so
 * the constructor resets both before every test; xUnit runs each test on a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Extensions;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Requests;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>The rules the jobs rest on: what requests post, calendar grouping, forms, questions.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Stub device info. Platform is settable so one test can switch to an unknown platform;
        /// the other members return fixed values.
        /// </summary>
        internal class DeviceInfo : IDeviceInfo
        {
            public string Platform { get; set; } = "Android";
            public AppVersion AppVersion => new AppVersion("1.0");
            public string OEM => "";
            public string Model => "";
            public string OSVersion => "";
            public Task<string> GetFirebaseDeviceID() => Task.FromResult("device");
            public Task<string> GetFirebaseToken() => Task.FromResult("token");
        }

        /// <summary>
        /// Two tests overwrite these statics, so they are set again here before each test.
        /// </summary>
        public RuleTests()
        {
            Request.DeviceInfo = new DeviceInfo();
            RequestWithUserID.UserID = 7;
        }

        /// <summary>
        /// Turns a request's form body into key/value pairs. Only the values are URL-decoded, and a
        /// repeated key would make ToDictionary throw.
        /// </summary>
        private static Dictionary<string, string> posted(Request request) =>
            request.AsFormUrlEncodedContent().ReadAsStringAsync().Result.Split('&')
                .Select(x => x.Split('=')).ToDictionary(x => x[0], x => WebUtility.UrlDecode(x[1]));

        /// <summary>
        /// A test with a fixed date and level 2; the grading test expects both back as the date and
        /// level fields.
        /// </summary>
        private static Test test(params Question[] questions)
        {
            var test = new Test { Date = new DateTime(2026, 3, 7), Level = 2 };
            test.Questions.AddRange(questions);
            return test;
        }

        private static OpenQuestion open(int number, string answer)
        {
            var question = new OpenQuestion { Number = number };
            question.SetGivenAnswer(answer);
            return question;
        }

        [Fact]
        public void GradeTestRequest_PostsUserDateLevelAndTheFourAnswersByNumber()
        {
            // Questions go in as 3, 1, 4, 2 but are posted as answer1 to answer4 by Number, and
            // question 4's null answer is posted as an empty string.
            var values = posted(new GradeTestRequest(test(open(3, "c"), open(1, "a"), open(4, null), open(2, "b"))));
            // appId follows from the stub's Android platform, and appVersion from the stub's
            // version.
            Assert.Equal(("test", "sendAnswers", "ANDROID_APP_ID", "1.0"), (values["ACTION"], values["SUBACTION"], values["appId"], values["appVersion"]));
            // The user id is the static set in the constructor, and the date is posted as
            // year-month-day.
            Assert.Equal(("7", "2026-03-07", "2"), (values["userId"], values["date"], values["level"]));
            Assert.Equal(new[] { "a", "b", "c", "" }, new[] { values["answer1"], values["answer2"], values["answer3"], values["answer4"] });
        }

        [Fact]
        public void FormRequests_PostFieldsAsFieldN_PasswordChangeAddsTheStoredHash()
        {
            var user = new User { UserID = 7, PasswordHashed = "hash" };
            var data = new Dictionary<int, string> { [1] = "x", [2] = "y" };
            // A password change posts the stored hash as the old password, and each dictionary
            // entry as field_ plus its key.
            var password = posted(FormRequest.Submit(user, FormType.ChangePassword, data));
            Assert.Equal(("user", "sendForm_ChangePassword", "7", "hash", "x", "y"),
                (password["ACTION"], password["SUBACTION"], password["userId"], password["psswrdOld"], password["field_1"], password["field_2"]));

            // Without a user, registration posts no userId at all, while a nickname change posts
            // -1.
            var registration = posted(FormRequest.Submit(null, FormType.Registration, data));
            Assert.Equal(("register", "register"), (registration["ACTION"], registration["SUBACTION"]));
            Assert.False(registration.ContainsKey("userId"));
            Assert.Equal("-1", posted(FormRequest.Submit(null, FormType.ChangeNickname, data))["userId"]);
        }

        [Fact]
        public void NotificationSettingRequest_PostsTheFlagAsOneOrZero()
        {
            // The boolean is posted as "1" or "0".
            Assert.Equal("1", posted(new NotificationSettingRequest(SubActions.Notifications.Sound, true))["notificationProperty"]);
            Assert.Equal("0", posted(new NotificationSettingRequest(SubActions.Notifications.Sound, false))["notificationProperty"]);
        }

        [Fact]
        public void RequestWithUserID_BeforeLogin_Throws()
        {
            // With no user id set, the request already fails in its constructor.
            RequestWithUserID.UserID = RequestWithUserID.NO_USER_ID;
            Assert.Throws<BradarexException>(() => new CalendarRequest(1));
        }

        [Fact]
        public void Requests_RefuseAnUnknownPlatform()
        {
            Request.DeviceInfo = new DeviceInfo { Platform = "UWP" };
            // An unknown platform is refused while the request is built, not when it is sent.
            Assert.Throws<NotImplementedException>(() => new ServerSettingsRequest());
        }
    

        [Fact]
        public void Months_OrderByYearThenMonth_AndAreEqualByMonth()
        {
            // Builds a month from a single test, so the year and month number come from that
            // test's date.
            Month month(int year, int number, int day = 1) => new Month { Tests = { new Test { Date = new DateTime(year, number, day) } } };
            var months = new List<Month> { month(2026, 1), month(2025, 12), month(2025, 2) };
            months.Sort();
            // Sorting compares the year first, so month 12 of one year comes before month 1 of the
            // next.
            Assert.Equal(new[] { (2025, 2), (2025, 12), (2026, 1) }, months.Select(x => (x.Year, x.MonthNumber)));
            // Equality ignores the day within the month.
            Assert.Equal(month(2026, 1, 5), month(2026, 1, 20));
            Assert.NotEqual(month(2026, 1), month(2025, 1));
        }

        [Fact]
        public void Weeks_OrderAndEqualByNumber()
        {
            var weeks = new List<Week> { new Week { Number = 3 }, new Week { Number = 1 } };
            weeks.Sort();
            Assert.Equal(new[] { 1, 3 }, weeks.Select(x => x.Number));
            // Equality looks only at Number, not at the tests a week holds.
            Assert.Equal(new Week { Number = 3 }, new Week { Number = 3, Tests = { new Test() } });
        }

        [Fact]
        public void Calendar_WeekdaysWithTest_AreDistinctAndSorted_MondayOne()
        {
            var calendar = new Calendar();
            calendar.Tests.AddRange(new[] { new DateTime(2026, 12, 13), new DateTime(2026, 12, 9), new DateTime(2026, 12, 2) }.Select(x => new Test { Date = x }));
            // WeekdaysWithTest and its count are static, so they reflect the last calendar
            // computed. Here two Wednesdays and a Sunday give 3 and 7, with Monday as 1, and a
            // count of 2.
            calendar.ComputeWeekdaysWithTest();
            Assert.Equal(new[] { 3, 7 }, Calendar.WeekdaysWithTest);
            Assert.Equal(2u, Calendar.NumberOfWeekdaysWithTest);

            var today = new Calendar();
            // IsThereATestToday matches on the weekday: a test exactly a week back counts, and
            // yesterday's does not.
            today.Tests.Add(new Test { Date = DateTime.Now.AddDays(-7) });
            Assert.True(today.IsThereATestToday());
            today.Tests[0].Date = DateTime.Now.AddDays(-1);
            Assert.False(today.IsThereATestToday());
        }

        [Fact]
        public void FormField_NumbersAreNoValueUnlessIntegers_MandatoryIsOne()
        {
            var field = new FormField { MaxLengthString = "20", MinValueString = "abc", MandatoryString = "1" };
            // "abc" is not an integer, so MinValue is NO_VALUE, and MaxValue, never set, is
            // NO_VALUE as well.
            Assert.Equal((20, FormField.NO_VALUE, FormField.NO_VALUE, true), (field.MaxLength, field.MinValue, field.MaxValue, field.Mandatory));
            // Only "1" makes a field mandatory.
            Assert.False(new FormField { MandatoryString = "0" }.Mandatory);
        }

        [Fact]
        public void Questions_AnsweredWhenNotBlank_CorrectOnlyOnAnExactMatch()
        {
            // Whitespace alone is not an answer, but " 3" is. It is not trimmed before the
            // comparison, so it is wrong against "3".
            var question = open(1, "  ");
            Assert.False(question.HasGivenAnswer);
            question.SetGivenAnswer(" 3");
            question.Answer = new Answer { CorrectAnswer = "3" };
            Assert.True(question.HasGivenAnswer);
            Assert.False(question.IsCorrectlyAnswered);

            var choice = new MultipleChoiceQuestion { Answer = new Answer { CorrectAnswer = "2" } };
            choice.AddOption(new Option { Number = 1 });
            // A multiple choice answer is the Number of the selected option, here 2; with no
            // options the given answer is null.
            choice.AddOption(new Option { Number = 2, IsSelected = true });
            Assert.True(choice.IsCorrectlyAnswered);
            Assert.Null(new MultipleChoiceQuestion().GivenAnswer);
        }

        [Fact]
        public void PasswordHash_IsLowercaseSha256Hex_LikeTheServers()
        {
            // The client's hash is lowercase hex, and for the same password it matches what the
            // test server stores.
            Assert.Equal("ba7636373b41d9e2f21ad155e806639ad2ece9a3b7841b1c721466f4d865d212", Library.Helpers.Password.Hash("abc"));
            Assert.Equal(global::Bradarex.Server.BradarexServer.Hash("geheim1"), Library.Helpers.Password.Hash("geheim1"));
        }
    

        [Fact]
        public void FormChecks_GiveTheFieldsOwnErrorText()
        {
            // Every field gets max length 5, min value 6 and max value 99. Its error texts carry
            // its id, so the assertions can tell which field failed.
            FormField field(int id, string type, string value, string mandatory = "0") => new FormField
            {
                FieldID = id, Type = type, Value = value, MandatoryString = mandatory, MaxLengthString = "5", MinValueString = "6", MaxValueString = "99",
                ErrorWhenEmpty = $"empty {id}", ErrorWhenInvalid = $"invalid {id}", Options = new List<FormOption>()
            };
            // Runs the fields through the form view model, blocking on SetModel, and returns the
            // first error in field order, or null.
            string check(params FormField[] fields)
            {
                var form = new Library.ViewModels.Form();
                form.SetModel(new Form { Fields = fields.ToList() }).Wait();
                return form.Fields.Select(x => x.Check()).FirstOrDefault(x => x != null);
            }

            // Empty and null values pass when the field is not mandatory.
            Assert.Null(check(field(1, "text", "", "0"), field(2, "number", null)));
            Assert.Equal("empty 1", check(field(1, "text", " ", "1")));
            // A mandatory selector set to "0" counts as empty.
            Assert.Equal("empty 1", check(field(1, "selector", "0", "1")));
            // "toolong" has 7 characters, over the limit of 5. Next, 5 and 100 fall outside 6..99
            // and "x" is not a number, while 99 passes, so both bounds are inclusive.
            Assert.Equal("invalid 1", check(field(1, "text", "toolong")));
            Assert.Equal("invalid 1", check(field(1, "number", "5")));
            Assert.Equal("invalid 1", check(field(1, "number", "100")));
            Assert.Equal("invalid 1", check(field(1, "number", "x")));
            Assert.Null(check(field(1, "number", "99")));
            var repeat = field(2, "text", "abc");
            // MustMatch names the FieldID whose value this field must equal; a mismatch reports
            // this field's own error text.
            repeat.MustMatch = 1;
            Assert.Equal("invalid 2", check(field(1, "text", "abd"), repeat));
            Assert.Null(check(field(1, "text", "abc"), repeat));
        }
    }
}
