/*
 * Checks the calendar against the dates the server's own Schedule gives, then the banner, the
 * calendar for a level without tests and for a server that is gone, and builds some views and view
 * models directly with no screen in between.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CalroLio.Bradarex.Library.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace CalroLio.Bradarex.Tests
{
    /// <summary>Jobs 4 and 5: the calendar and the banner.</summary>
    public class CalendarTests
    {
        [Fact]
        public void Calendar_ShowsTheLevelsTestsAsMonthsOfDays_DoneDaysMarked()
        {
            using var phone = new Phone();
            var schedule = phone.Server.Schedule(1).ToList();
            // Marking the second scheduled date of level 1 as answered makes the server report
            // that test as done; what the four answers hold does not matter.
            phone.AddUser().Answers[(schedule[1], 1)] = new[] { "", "", "", "" };
            var screen = phone.LogIn(Phone.Email, Phone.Password);

            // Each screen line is cut to the text after its last ': ', leaving label texts such as
            // month names, day numbers and the tick.
            var shown = screen.Split('\n').Select(x => x.Split(": ").Last()).ToList();
            var months = schedule.Select(x => x.ToString("MMMM")).Distinct().ToList();
            // Month names come in order of first use and each only once, so every month of the
            // schedule gets one heading.
            Assert.Equal(months, shown.Where(months.Contains).Distinct());
            // Every scheduled day number shows, in order, and no other line is a bare number.
            Assert.Equal(schedule.Select(x => x.Day.ToString()), shown.Where(x => int.TryParse(x, out _)));
            Assert.Single(shown, "✓");
            // The tick lies between the first and second day labels, so the mark of the done
            // second date is placed ahead of its own day number.
            Assert.True(screen.IndexOf("✓") > screen.IndexOf($"label: {schedule[0].Day}\n") && screen.IndexOf("✓") < screen.IndexOf($"label: {schedule[1].Day}\n"));
            Assert.Contains("image: https://example.org/images/banner.png [tap]", screen);
            Assert.Contains("open https://example.org/aanbieding", phone.Tap("image: https://example.org"));
        }

        [Fact]
        public void Calendar_WithoutTests_SaysSo_AndAFailureShowsTheError()
        {
            // For a level without questions Schedule yields no dates at all, which is the case
            // this text covers.
            using var phone = new Phone(loggedIn: true, level: 3);
            Assert.Contains("label: Er zijn nog geen toetsen voor jouw niveau.", phone.Screen);

            // Closing the server's listener makes the refresh fail, and the error text must
            // replace the empty-calendar text rather than sit beside it.
            phone.Server.Dispose();
            var screen = phone.Run("refresh");
            Assert.Contains("label: De server is niet bereikbaar", screen);
            Assert.DoesNotContain("nog geen toetsen", screen);
        }

        [Fact]
        public void AList_FilledRightAfterItIsBound_ShowsEachItemOnce()
        {
            using var phone = new Phone();
            var items = new ObservableCollection<string>();
            // The list is built straight in code, and the items are added only after ItemsSource
            // is set.
            var list = new Library.Views.BindableStackLayout { ItemTemplate = new DataTemplate(typeof(Label)), ItemsSource = items };
            items.Add("a");
            items.Add("b");
            // The children are read after one more phone command; each added item must be there
            // once, in order, with none doubled.
            phone.Run("menu");
            Assert.Equal(new[] { "a", "b" }, list.Children.Select(x => x.BindingContext));
        }

        [Fact]
        public void AWeek_GivenOtherDays_ShowsOnlyThoseDays()
        {
            using var phone = new Phone(loggedIn: true);
            var view = new Library.Views.Week();
            var schedule = phone.Server.Schedule(1).ToList();
            // The same view gets a second week with two dates after one with three, so this needs
            // at least five scheduled days.
            foreach (var dates in new[] { schedule.Take(3), schedule.Skip(3).Take(2) })
            {
                var week = new Library.ViewModels.Week();
                week.SetModel(new Library.Models.Week { Tests = dates.Select(x => new Library.Models.Test { Date = x, Level = 1 }).ToList() }).Wait();
                view.BindingContext = week;
            }
            // Two grid children means the three days of the first week were dropped when the new
            // binding context came.
            Assert.Equal(2, ((Grid)view.Content).Children.Count);
        }

        [Fact]
        public void Banner_WithAMalformedImage_IsHidden()
        {
            var banner = new Banner();
            // Wait blocks until the task of SetModel ends, so the properties are read after it
            // ran.
            banner.SetModel(new Library.Models.Banner { Image = "geen adres", Url = "https://example.org/" }).Wait();
            // An image value that is no address hides the banner and leaves Image null, though Url
            // is valid.
            Assert.False(banner.IsValidBanner);
            Assert.Null(banner.Image);
        }
    }
}
