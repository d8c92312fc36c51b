/*
 * Does a test the way a user would: opens the first scheduled day, answers each question through
 * its web view, sends the answers and reads the explanation page. Each step checks both the screen
 * and what the server received. Also covers sending an incomplete test, opening a link from the
 * explanation, and the dialog for a day already done.
 */
using System.Linq;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>Jobs 6, 7 and 12: doing a test, the explanation, the tutorial popup.</summary>
    public class TestPageTests
    {
        /// <summary>
        /// Logs in and taps the first day of the level 1 schedule.
        /// </summary>
        private static Phone openFirstTest()
        {
            var phone = new Phone(loggedIn: true);
            phone.Tap($"label: {phone.Server.Schedule(1).First().Day}");
            return phone;
        }

        /// <summary>Answers every question: open ones wrong ("0"), multiple choice with option 1.</summary>
        private static void answerAll(Phone phone)
        {
            for (var i = 0; i < 4; i++)
            {
                // Skip i picks the i-th line holding "image: progress_", which opens question i+1.
                phone.Tap("image: progress_", i);
                // A screen containing "[[" gets "1" and any other gets "0", sent through js to the
                // web element.
                phone.Run($"js {phone.Number("web:")} {(phone.Screen.Contains("[[") ? "1" : "0")}");
            }
        }

        [Fact]
        public void DoATest_SendIt_TheExplanationMarksEachAnswer()
        {
            using var phone = openFirstTest();
            Assert.Contains("1 image: progress_current_unanswered", phone.Screen);
            Assert.Contains("image: send_off", phone.Screen);
            answerAll(phone);
            Assert.Contains("image: send_on", phone.Screen);
            // Counts answered lines, leaving out unanswered ones, whose text also contains
            // "answered".
            Assert.Equal(4, phone.Screen.Split('\n').Count(x => x.Contains("answered [tap]") && !x.Contains("unanswered")));

            var screen = phone.Tap("image: send_on");
            Assert.StartsWith("== Uitleg", screen);
            var sent = phone.Server.Users[0].Answers.Single();
            // The server stored one answer set, keyed by the first scheduled day.
            Assert.Equal(phone.Server.Schedule(1).First(), sent.Key.Item1);
            Assert.All(sent.Value, x => Assert.Contains(x, new[] { "0", "1" }));
            Assert.Contains("Jouw antwoord: ", screen);
            Assert.Contains("Goede antwoord: ", screen);
            // The current progress image follows the verdict shown on the screen.
            Assert.Contains(screen.Contains("Goed!") ? "progress_current_correct" : "progress_current_incorrect", screen);
            // Back on the calendar, exactly one day ends in the done mark; Single fails on none or
            // more.
            Assert.Equal("✓", phone.Run("back").Split('\n').Select(x => x.Split(": ").Last()).Single(x => x == "✓"));
        }

        [Fact]
        public void SendingAnIncompleteTest_AsksFirst()
        {
            using var phone = openFirstTest();
            Assert.Contains("[alert] Toets niet af", phone.Tap("image: send_off"));
            phone.Answer("Annuleren");
            Assert.StartsWith("== Toets", phone.Screen);
            // Cancelling sends nothing to the server.
            Assert.Empty(phone.Server.Users[0].Answers);

            phone.Tap("image: send_off");
            Assert.StartsWith("== Uitleg", phone.Answer("Versturen"));
            // Sending anyway stores an empty string for each of the four questions.
            Assert.Equal(new[] { "", "", "", "" }, phone.Server.Users[0].Answers.Single().Value);
        }

        [Fact]
        public void ALinkInTheExplanation_OpensItsPage()
        {
            using var phone = openFirstTest();
            answerAll(phone);
            phone.Tap("image: send_on");
            // Walks through the four questions until one shows the further-reading line; if none
            // does, the assertion below fails.
            for (var i = 0; i < 4 && !phone.Screen.Contains("Meer uitleg over dit onderwerp?"); i++)
                phone.Tap("image: progress_", i);
            var screen = phone.Run($"js {phone.Number("web:")} 0");
            Assert.Matches(@"open https://example\.org/(index\.php\?page=\d+|uitleg/)", screen);
        }

        [Fact]
        public void ADoneDay_ShowsTheDialogOnce_ThenTheTest()
        {
            using var phone = new Phone();
            var day = phone.Server.Schedule(1).First();
            phone.AddUser().Answers[(day, 1)] = new[] { "", "", "", "" };
            phone.LogIn(Phone.Email, Phone.Password);

            // The user already answered this day, so the first tap shows the done dialog.
            var dialog = phone.Tap($"label: {day.Day}");
            Assert.Contains("label: Toets al gemaakt", dialog);
            Assert.StartsWith("== Toets", phone.Tap("button: OK"));
            phone.Run("back");
            // The second tap goes straight to the test.
            Assert.StartsWith("== Toets", phone.Tap($"label: {day.Day}"));
        }
    }
}
