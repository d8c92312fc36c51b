/*
 * Loads the test dates of the model's level from the server, stores them in the model and regroups
 * them into Month view models, each of which splits its tests into weeks. A load runs when the
 * model is set and on RefreshCommand; a server or connection failure replaces the months with a
 * LoadError instead of throwing. The banner is fetched after the first load.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Exceptions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// The tests of the user's level as months of weeks of days, with the banner below.
    /// </summary>
    public class Calendar : ViewModel<Models.Calendar> {
        public ObservableCollection<Month> Months { get; } = new ObservableCollection<Month>();

        public Banner Banner { get; } = new Banner();

        private bool isRefreshing;
        public bool IsRefreshing {
            get => isRefreshing;
            private set {
                isRefreshing = value;
                NotifyPropertyChanged(nameof(IsRefreshing));
            }
        }

        private bool isLoaded;

        /// <summary>
        /// False until a first load has finished, so the message never flashes before data arrives,
        /// and false while an error is shown.
        /// </summary>
        public bool ShowNoTestMessage => isLoaded && !HasError && !Model.HasTests;

        public string NoTestMessage => calendar_no_tests;

        public LoadError Error { get; private set; }

        public bool HasError => Error != null;

        private RelayCommand refreshCommand;
        public RelayCommand RefreshCommand => refreshCommand ?? (refreshCommand = new AsyncRelayCommand(load, () => !IsBusy, this));

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            // The calendar loads before the banner, and a banner failure cannot affect the
            // calendar.
            await load();
            try {
                await Banner.SetModel(await BradarexApp.Me.Server.GetBanner());
            } catch (Exception e) when (e is BradarexException || e is HttpRequestException) {
                // Without a banner from the server the banner stays hidden.
            }
        }

        /// <summary>
        /// A test sent meanwhile shows done when the calendar is shown again.
        /// </summary>
        public override void OnResume() {
            // Each Day re-reads its test's Done flag, which GradeTest may have set on the same
            // Test object meanwhile.
            foreach (var day in Months.SelectMany(x => x.Weeks).SelectMany(x => x.Days))
                day.Refresh();
        }

        private async Task load() {
            IsRefreshing = true;
            try {
                // Tests are fetched before the model is touched, so a failing request leaves
                // Model.Tests as it was.
                var tests = await BradarexApp.Me.Server.GetTestDates(Model.Level);
                Model.Order = BradarexApp.Me.AppSettings.CalendarOrder;
                Model.Tests.Clear();
                Model.Tests.AddRange(tests);
                Model.ComputeWeekdaysWithTest();
                Error = null;

                // Grouping by year and month puts, e.g., two tests of the same month into one
                // Month; the sort uses Models.Month's own ordering.
                var months = Model.Tests
                    .GroupBy(x => new { x.Date.Year, x.Date.Month })
                    .Select(x => new Models.Month { Tests = x.ToList() })
                    .OrderBy(x => x)
                    .ToList();
                // The same setting also reverses the week order inside each Month.
                if (BradarexApp.Me.AppSettings.CalendarOrderHasWeeksDescending)
                    months.Reverse();
                await FillObservableCollection(Months, months);
            } catch (Exception e) when (e is BradarexException || e is HttpRequestException) {
                // Connection failures show the localized connection message around the exception
                // text; server errors show the server's text as is.
                Error = new LoadError(e is HttpRequestException ? string.Format(error_connection, e.Message) : e.Message);
                Months.Clear();
            } finally {
                // Runs on success and failure alike, so the refresh indicator always stops and the
                // no-test message can appear.
                isLoaded = true;
                IsRefreshing = false;
                // IsRefreshing notifies itself; these derived properties need an explicit
                // notification.
                NotifyPropertyChanged(nameof(Error), nameof(HasError), nameof(ShowNoTestMessage));
            }
        }

        public class LoadError {
            public string Text { get; }

            public LoadError(string text) {
                Text = text;
            }
        }
    }
}
