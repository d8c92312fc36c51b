/*
 * Opens the menu on the phone and taps its items, checking the page each tap returns and, through
 * the view model of the Flyout, which item is marked selected.
 */
using System.Linq;
using CalroLio.Bradarex.Library;
using Xamarin.Forms;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>Jobs 9 to 11: the menu, the contact page and the about page.</summary>
    public class MenuTests
    {
        /// <summary>
        /// Only works while the app's MainPage is a FlyoutPage; the cast throws otherwise.
        /// </summary>
        private static Library.ViewModels.Menu menu => (Library.ViewModels.Menu)((FlyoutPage)BradarexApp.Me.MainPage).Flyout.BindingContext;

        [Fact]
        public void Menu_ShowsANavigationItemsPage_AndSelectsIt()
        {
            using var phone = new Phone(loggedIn: true);
            phone.Run("menu");
            // Exactly one item is selected after each pick, so choosing Contact clears the mark on
            // Instellingen.
            Assert.StartsWith("== Instellingen", phone.Tap("label: Instellingen"));
            Assert.Equal(new[] { "Instellingen" }, menu.NavigationItems.Where(x => x.IsSelected).Select(x => x.Title));
            phone.Run("menu");
            Assert.StartsWith("== Contact", phone.Tap("label: Contact"));
            Assert.Equal(new[] { "Contact" }, menu.NavigationItems.Where(x => x.IsSelected).Select(x => x.Title));
        }

        [Fact]
        public void Menu_UserOnlyItemsDoNothingWhenLoggedOut_WebsiteOpensTheSite()
        {
            using var phone = new Phone();
            phone.Run("menu");
            // Logged out, Kalender leaves the menu page showing, while Website still opens the
            // site and the login page stays underneath.
            Assert.StartsWith("== Menu", phone.Tap("label: Kalender"));
            Assert.Contains("open https://example.org/", phone.Tap("label: Website"));
            Assert.Contains("== Inloggen", phone.Screen);
        }

        [Fact]
        public void Contact_ShowsItsTexts_AndOpensTheWebsite()
        {
            using var phone = new Phone();
            phone.Run("menu");
            var screen = phone.Tap("label: Contact");
            Assert.Contains("label: Heb je een vraag", screen);
            // The button opens the same site address as the menu's Website item.
            Assert.Contains("open https://example.org/", phone.Tap("button: Naar de website"));
        }

        [Fact]
        public void About_ShowsNameVersionAndLogos_ALogoOpensItsSite()
        {
            using var phone = new Phone();
            phone.Run("menu");
            var screen = phone.Tap("label: Over");
            Assert.Contains("label: Spellen", screen);
            Assert.Contains("label: Versie 1.0", screen);
            Assert.Contains("label: Gemaakt door", screen);
            // The first logo opens the makers' site; the logo picked with the extra argument 1
            // opens nothing.
            Assert.Contains("open https://example.org/makers", phone.Tap("image: logo"));
            Assert.DoesNotContain("open ", phone.Tap("image: logo", 1));
        }
    }
}
