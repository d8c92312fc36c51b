/*
 * Runs the client's requests against a live test server, one exchange family per test, and checks
 * that the local database keeps its data across reopening. Each test gets a new server on a free
 * port with Today pinned, and one seeded user with id 4. The static request user id and device
 * info are set to match; Dispose stops the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Bradarex.Server;
using CalroLio.Bradarex.Library.Data;
using CalroLio.Bradarex.Library.Exceptions;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Requests;
using Xunit;
using Client = CalroLio.Bradarex.Library.Net.Server;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>The client against the replacement server, one exchange family each; the database.</summary>
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// Today is fixed, so the list of test dates up to today does not depend on when the suite
        /// runs.
        /// </summary>
        private readonly BradarexServer server = new BradarexServer(Phone.FreePort()) { Today = new DateTime(2026, 12, 9) };
        private readonly Client client;

        public ServerTests()
        {
            server.Start();
            client = new Client(server.Address);
            Request.DeviceInfo = new RuleTests.DeviceInfo();
            // Seeded with the same credentials and hash as the login helper below, so the right
            // password logs in.
            server.Users.Add(new global::Bradarex.Server.User { Id = 4, Email = "anna@example.org", Nickname = "anna", Level = 1, PasswordHash = BradarexServer.Hash("geheim1") });
            // Matches the seeded user's Id, so requests that carry the user id address this user.
            RequestWithUserID.UserID = 4;
        }

        public void Dispose() => server.Dispose();

        /// <summary>
        /// Builds the login model from the client's hash of the given password.
        /// </summary>
        private static Library.Models.User user(string password) =>
            new Library.Models.User { EmailAddress = "anna@example.org", PasswordHashed = Library.Helpers.Password.Hash(password) };

        [Fact]
        public async Task Settings_AndBanner()
        {
            var settings = await client.GetServerSettings();
            Assert.False(settings.HasGroups);
            Assert.Equal(new[] { "Niveau 1: basis", "Niveau 2: gevorderd", "Niveau 3: expert" }, settings.Levels.Select(x => x.LongName));
            var banner = await client.GetBanner();
            Assert.Equal(("https://example.org/aanbieding", "https://example.org/images/banner.png"), (banner.Url, banner.Image));
        }

        [Fact]
        public async Task Login_RightFillsTheUser_WrongThrowsTheServersText()
        {
            var anna = await client.Login(user("geheim1"));
            Assert.Equal((4, "anna", 1, false), (anna.UserID, anna.Nickname, anna.Level, anna.ReceiveEmails));
            // A wrong password throws, and the server's own message becomes the exception text.
            var wrong = await Assert.ThrowsAsync<BradarexException>(() => client.Login(user("fout")));
            Assert.Equal("Het e-mailadres of het wachtwoord klopt niet.", wrong.Message);
        }

        [Fact]
        public async Task RegistrationForm_IsReadWithItsRules_AndRegisters()
        {
            var form = await client.GetForm(FormType.Registration);
            Assert.Equal(("Registreren", FormType.Registration, 6), (form.Title, form.Type, form.Fields.Count));
            // The fourth field must equal field id 3; the values below use keys 3 and 4 for the
            // password and its repeat.
            Assert.Equal(3, form.Fields[3].MustMatch);
            Assert.Equal(new[] { "0", "1", "2", "3" }, form.Fields[4].Options.Select(x => x.Value));
            Assert.Equal((6, 120), (form.Fields[5].MinValue, form.Fields[5].MaxValue));

            // Keys are field ids, and field 5's "3" becomes the new user's level.
            var values = new Dictionary<int, string> { [1] = "bob@example.org", [2] = "bob", [3] = "wacht1", [4] = "wacht1", [5] = "3", [6] = "" };
            await client.SendForm(null, FormType.Registration, values);
            var bob = server.Users.Single(x => x.Email == "bob@example.org");
            Assert.Equal((BradarexServer.Hash("wacht1"), 3), (bob.PasswordHash, bob.Level));
            // Sending the same values again, now that this email exists, must fail.
            await Assert.ThrowsAsync<BradarexException>(() => client.SendForm(null, FormType.Registration, values));
        }

        [Fact]
        public async Task TestDates_AreTheScheduledWeekdaysUpToToday()
        {
            var tests = await client.GetTestDates(1);
            // The expected dates all fall on Mondays, Wednesdays and Fridays and end at the pinned
            // Today. None is answered yet, and level 3 gets no dates at all.
            Assert.Equal(new[] { "23-11", "25-11", "27-11", "30-11", "02-12", "04-12", "07-12", "09-12" }, tests.Select(x => x.Date.ToString("dd-MM")));
            Assert.All(tests, x => Assert.False(x.Done));
            Assert.Empty(await client.GetTestDates(3));
        }

        [Fact]
        public async Task Test_IsFetchedGradedAndThenDone()
        {
            // The last date is the pinned day's test.
            var test = (await client.GetTestDates(1)).Last();
            // GetTest fills the questions into the test object passed in.
            await client.GetTest(test);
            Assert.Equal(new[] { 1, 2, 3, 4 }, test.Questions.Select(x => x.Number));
            var choice = test.Questions.OfType<MultipleChoiceQuestion>().First();
            // The open question gets "0", which the grading below marks wrong, and the choice
            // question gets whichever of the two option texts it offers.
            choice.Options.First(x => x.Text == "fiets" || x.Text == "Amsterdam").IsSelected = true;
            test.Questions.OfType<OpenQuestion>().First().SetGivenAnswer("0");

            // Grading updates the same test in place: Done, correctness and explanations.
            await client.GradeTest(test);
            Assert.True(test.Done);
            Assert.True(choice.IsCorrectlyAnswered);
            // Ordering by Type puts the answered open question, which is wrong, before the correct
            // multiple choice one.
            Assert.Equal(new[] { false, true }, test.Questions.Where(x => x.HasGivenAnswer).OrderBy(x => x.Type).Select(x => x.IsCorrectlyAnswered));
            Assert.All(test.Questions, x => Assert.NotEmpty(x.Answer.Explanation));
            Assert.True((await client.GetTestDates(1)).Last().Done);
            // The server keeps one answer set per test, with unanswered questions stored as empty
            // strings.
            Assert.Equal(test.Questions.Select(x => x.GivenAnswer ?? ""), server.Users[0].Answers.Single().Value);
        }

        [Fact]
        public void Database_KeepsSettingsUserAndAppSettings()
        {
            // A new file in the temp folder, so the check starts from an empty database.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db3");
            var database = new Database(path);
            database.SaveServerSettings(new ServerSettings { Levels = new List<LevelDescription> { new LevelDescription { Number = 2, LongName = "twee" } } });
            database.SaveUser(new Library.Models.User { UserID = 4, Nickname = "anna" });
            // Saving again with the same UserID replaces the first record, so the second nickname
            // is read back.
            database.SaveUser(new Library.Models.User { UserID = 4, Nickname = "ann" });
            var settings = database.GetAppSettings();
            settings.RemovedDialogs = new List<Guid> { RemovableDialog.TestAlreadyDoneDialogID };
            settings.CalendarOrder = Calendar.CalendarOrder.WeeksDescending_DaysDescending;
            database.SaveAppSettings(settings);

            // A second instance on the same path shows the data reached the file.
            var reopened = new Database(path);
            Assert.Equal("twee", reopened.GetServerSettings().Levels.Single().LongName);
            Assert.Equal("ann", reopened.GetUser().Nickname);
            Assert.True(reopened.GetAppSettings().CalendarOrderHasDaysDescending);
            Assert.Equal(RemovableDialog.TestAlreadyDoneDialogID, reopened.GetAppSettings().RemovedDialogs.Single());
            // After DeleteUser, no user is read back.
            reopened.DeleteUser();
            Assert.Null(reopened.GetUser());
        }
    }
}
