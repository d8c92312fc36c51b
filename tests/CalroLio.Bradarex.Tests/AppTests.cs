using System.Linq;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>Jobs 1 to 3: start, register, log in.</summary>
    public class AppTests
    {
        /// <summary>Fills the registration form as bob with password geheim1 and sends it.</summary>
        private static string register(Phone phone, string email, string repeatedPassword, int level)
        {
            // The first tap opens the registration form from the login page; the tap at the end
            // sends the filled form.
            phone.Tap("button: Registreren");
            phone.Type("E-mailadres", email);
            phone.Type("Bijnaam", "bob");
            phone.Type("Wachtwoord =", "geheim1");
            phone.Type("Wachtwoord herhalen", repeatedPassword);
            // Number finds the element number of the picker, and the level goes in as the pick
            // index; the next test reads that same number back as the stored level.
            phone.Run($"pick {phone.Number("picker:")} {level}");
            return phone.Tap("button: Registreren");
        }

        [Fact]
        public void Start_ShowsTheLoginPageWithTheMenuBeside()
        {
            using var phone = new Phone();
            Assert.StartsWith("== Inloggen ==", phone.Screen);
            Assert.Contains("button: Registreren", phone.Screen);
            var menu = phone.Run("menu");
            Assert.Contains("label: Kalender (dimmed)", menu);
            Assert.Contains("label: Contact", menu);
        }

        [Fact]
        public void Register_ThenLogIn_ShowsTheCalendar()
        {
            using var phone = new Phone();
            register(phone, "bob@example.org", "geheim1", 2);
            Assert.Contains("[alert] Registreren: Je bent geregistreerd.", phone.Screen);

            // Single also proves the server holds exactly one user, so the form went out once.
            var user = phone.Server.Users.Single();
            Assert.Equal(("bob@example.org", "bob", 2), (user.Email, user.Nickname, user.Level));
            phone.Answer("OK");
            // The label ma, short for Monday, stands for the calendar being shown after login.
            Assert.Contains("label: ma", phone.LogIn("bob@example.org", "geheim1"));
            // After login no menu item is dimmed, unlike the logged-out menu checked in the first
            // test.
            Assert.DoesNotContain("(dimmed)", phone.Run("menu"));
            Assert.Contains("label: bob", phone.Screen);
        }

        [Fact]
        public void Register_RefusedByTheFormsOwnCheck_SendsNothing()
        {
            using var phone = new Phone();
            // The repeated password differs, so the app stops before sending, and the server ends
            // with no users.
            Assert.Contains("[alert] Fout: De wachtwoorden zijn niet gelijk.", register(phone, "bob@example.org", "anders", 1));
            Assert.Empty(phone.Server.Users);
        }

        [Fact]
        public void Register_WithATakenAddress_ShowsTheServersError()
        {
            using var phone = new Phone();
            phone.AddUser();
            // AddUser puts a user with Phone.Email on the server first, so the address is taken
            // and the alert carries the server's own text.
            Assert.Contains("[alert] Fout: Dit e-mailadres is al geregistreerd.", register(phone, Phone.Email, "geheim1", 1));
        }

        [Fact]
        public void LogIn_WrongPasswordShowsTheServersText_EmptyFieldsAreRefused()
        {
            using var phone = new Phone();
            phone.AddUser();
            // With both fields empty the alert text is not one the server sends, so the app
            // refused the tap itself.
            Assert.Contains("[alert] Fout: Vul je e-mailadres en je wachtwoord in.", phone.Tap("button: Inloggen"));
            phone.Answer("OK");
            Assert.Contains("[alert] Fout: Het e-mailadres of het wachtwoord klopt niet.", phone.LogIn(Phone.Email, "fout"));
            phone.Answer("OK");
            // Once the alerts are closed the login page is still the one shown.
            Assert.StartsWith("== Inloggen ==", phone.Screen);
        }
    }
}
