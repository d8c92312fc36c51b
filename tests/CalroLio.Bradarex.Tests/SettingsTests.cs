using System;
using System.IO;
using System.Linq;
using System.Threading;
using CalroLio.Bradarex.Library;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>Job 8: each setting, with the server's record where a request is sent.</summary>
    public class SettingsTests
    {
        /// <summary>
        /// Logs in at the given level and opens the settings page from the menu.
        /// </summary>
        private static Phone openSettings(int level = 1, string dataFile = null)
        {
            var phone = new Phone(loggedIn: true, level: level, dataFile: dataFile);
            phone.Run("menu");
            phone.Tap("label: Instellingen");
            return phone;
        }

        /// <summary>Taps the switch of the setting with that name.</summary>
        private static string toggle(Phone phone, string setting)
        {
            // The search starts at the first line holding the setting's name and takes the next
            // switch line; that line's leading number is the element to tap. First throws if no
            // switch follows.
            var line = phone.Screen.Split('\n').SkipWhile(x => !x.Contains(setting)).First(x => x.Contains("switch:"));
            return phone.Run($"tap {line.Split(' ')[0]}");
        }

        private static string showCalendar(Phone phone)
        {
            phone.Run("menu");
            return phone.Tap("label: Kalender");
        }

        [Fact]
        public void GoToLatestTestOnStartup_OpensTodaysTestWhenTheAppStarts()
        {
            var data = Path.GetTempFileName();
            // A copy of the server data in which every weekday has a test, so there is one on
            // whatever day the test runs.
            File.WriteAllText(data, File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.xml")).Replace("weekdays=\"1,3,5\"", "weekdays=\"1,2,3,4,5,6,7\""));
            using var phone = openSettings(dataFile: data);
            Assert.Contains("switch: on", toggle(phone, "Direct naar de toets"));
            // After the restart, the app opens today's test directly, and its title carries
            // today's date.
            Assert.StartsWith($"== Toets {DateTime.Today:dd-MM-yyyy}", phone.Restart());
        }

        [Fact]
        public void CalendarOrder_IsChosenFromTheFourOrders_AndTheCalendarFollows()
        {
            using var phone = openSettings();
            // The chooser offers the four orders plus a cancel option.
            Assert.Contains("[choose] Volgorde -> Weken oplopend, dagen oplopend | Weken oplopend, dagen aflopend | Weken aflopend, dagen oplopend | Weken aflopend, dagen aflopend | Annuleren", phone.Tap("label: Volgorde"));
            Assert.Contains("label: Weken aflopend, dagen aflopend", phone.Answer("Weken aflopend, dagen aflopend"));
            // Day numbers are the lines whose text after the last ": " is an integer. With weeks
            // and days both descending, they appear in the schedule's reverse order, so days 2, 4
            // and 7 would show as 7, 4, 2.
            var days = showCalendar(phone).Split('\n').Select(x => x.Split(": ").Last()).Where(x => int.TryParse(x, out _)).Select(int.Parse);
            var schedule = phone.Server.Schedule(1).Select(x => x.Day).ToList();
            Assert.Equal(schedule.AsEnumerable().Reverse(), days);
        }

        [Fact]
        public void DailyEmailAndNotifications_AreSentToTheServer()
        {
            using var phone = openSettings();
            toggle(phone, "Dagelijkse e-mail");
            // The server's user object is read after each toggle, so its flags show what each
            // request set.
            var user = phone.Server.Users[0];
            Assert.True(user.Emails);
            Assert.Contains("switch: on", toggle(phone, "Dagelijkse melding"));
            Assert.True(user.Notifications);
            // Turning notifications on also gives the server a device id.
            Assert.NotNull(user.DeviceId);
            toggle(phone, "Dagelijkse e-mail");
            Assert.False(user.Emails);
        }

        [Fact]
        public void NotificationSound_HiddenOnAndroid_StillWorks()
        {
            using var phone = openSettings();
            // The sound switch is not on this screen, so it is set on the current page's view
            // model directly.
            Assert.DoesNotContain("Geluid", phone.Screen);
            ((Library.ViewModels.Settings)BradarexApp.Me.CurrentPage.BindingContext).NotificationSound = true;
            // No command returns after this change, so the server flag is polled up to 50 times at
            // 100 ms each.
            for (var i = 0; i < 50 && !phone.Server.Users[0].Sound; i++)
                Thread.Sleep(100);
            Assert.True(phone.Server.Users[0].Sound);
            Assert.True(BradarexApp.Me.AppSettings.NotificationSound);
        }

        [Fact]
        public void ChangeLevel_IsSent_AndTheCalendarShowsTheNewLevel()
        {
            using var phone = openSettings();
            // Tapping the current level opens the level chooser.
            phone.Tap("label: Niveau 1: basis");
            Assert.Contains("label: Niveau 3: expert", phone.Answer("Niveau 3: expert"));
            Assert.Equal(3, phone.Server.Users[0].Level);
            // The server has no tests for level 3, so the calendar shows its empty message.
            Assert.Contains("Er zijn nog geen toetsen voor jouw niveau.", showCalendar(phone));
        }

        [Fact]
        public void ChangeNickname_ThroughItsForm_ShowsTheNewName()
        {
            using var phone = openSettings();
            phone.Tap("label: Bijnaam");
            phone.Type("Bijnaam", "annie");
            var screen = phone.Tap("button: Opslaan");
            Assert.StartsWith("== Instellingen", screen);
            Assert.Contains("label: annie", screen);
            Assert.Equal("annie", phone.Server.Users[0].Nickname);
            // The menu shows the new nickname too.
            Assert.Contains("label: annie", phone.Run("menu"));
        }

        [Fact]
        public void ChangePassword_ThroughItsForm_LogsOut_AndTheNewPasswordLogsIn()
        {
            using var phone = openSettings();
            phone.Tap("label: Wachtwoord wijzigen");
            // Number matches by substring; the search text ends in " =", which the repeat entry's
            // label cannot contain because "herhalen" follows "wachtwoord" there.
            phone.Type("Nieuw wachtwoord =", "nieuw12");
            phone.Type("Nieuw wachtwoord herhalen", "nieuw12");
            // A changed password ends the session, and the alert is dismissed before logging in
            // again.
            Assert.Contains("[alert] Wachtwoord wijzigen: Je wachtwoord is gewijzigd.", phone.Tap("button: Opslaan"));
            phone.Answer("OK");
            // The old password is now refused, while the new one gets past the login page.
            Assert.Contains("[alert] Fout: Het e-mailadres", phone.LogIn(Phone.Email, Phone.Password));
            phone.Answer("OK");
            Assert.DoesNotContain("== Inloggen", phone.LogIn(Phone.Email, "nieuw12"));
        }

        [Fact]
        public void ResetTutorials_ShowsTheDoneTestDialogAgain()
        {
            using var phone = new Phone();
            var day = phone.Server.Schedule(1).First();
            // Answers stored under the first scheduled day and level 1 mark that day as done for
            // this user.
            phone.AddUser().Answers[(day, 1)] = new[] { "", "", "", "" };
            phone.LogIn(Phone.Email, Phone.Password);
            phone.Tap($"label: {day.Day}");
            // The done dialog shows only once, so seeing it again below proves the reset worked.
            phone.Tap("button: OK");
            phone.Run("menu");
            phone.Tap("label: Instellingen");
            Assert.Contains("[alert] Uitleg opnieuw tonen", phone.Tap("label: Uitleg opnieuw tonen"));
            phone.Answer("OK");
            showCalendar(phone);
            Assert.Contains("label: Toets al gemaakt", phone.Tap($"label: {day.Day}"));
        }

        [Fact]
        public void StopAccount_AsksFirst_ThenLogsOut()
        {
            using var phone = openSettings();
            phone.Tap("label: Stoppen");
            // Answering no keeps the settings page. Answering yes logs out, clears the server's
            // device id, and stays logged out across a restart.
            Assert.StartsWith("== Instellingen", phone.Answer("Nee"));
            phone.Tap("label: Stoppen");
            Assert.StartsWith("== Inloggen", phone.Answer("Ja"));
            Assert.Null(phone.Server.Users[0].DeviceId);
            Assert.StartsWith("== Inloggen", phone.Restart());
        }

        [Fact]
        public void AFailedChange_ShowsTheError_AndKeepsTheStoredValue()
        {
            using var phone = openSettings();
            // With the server gone, the switch request fails, and after the alert is dismissed the
            // switch is back off.
            phone.Server.Dispose();
            Assert.Contains("[alert] Fout: De server is niet bereikbaar", toggle(phone, "Dagelijkse e-mail"));
            Assert.Contains("switch: off", phone.Answer("OK"));
        }
    }
}
