using CalroLio.Bradarex.Library.Extensions;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Month : ViewModel<Models.Month> {
        public string Name => Model.Name;

        public ObservableCollection<Week> Weeks { get; } = new ObservableCollection<Week>();

        /// <summary>
        /// One week per Monday-to-Sunday span, numbered by the weeks since the calendar's start, in
        /// the order the settings name.
        /// </summary>
        protected override async Task ModelChanged() {
            await base.ModelChanged();
            var weeks = Model.Tests
                .GroupBy(x => x.Date.Date.AddDays(1 - x.Date.GetDayOfWeekNumber()).Ticks / System.TimeSpan.TicksPerDay / 7)
                .Select(x => new Models.Week { Number = (int)x.Key, Tests = x.ToList() })
                .OrderBy(x => x)
                .ToList();
            if (BradarexApp.Me.AppSettings.CalendarOrderHasWeeksDescending)
                weeks.Reverse();
            await FillObservableCollection(Weeks, weeks);
        }
    }
}
