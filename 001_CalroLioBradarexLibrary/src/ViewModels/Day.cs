using CalroLio.Bradarex.Library.Commands;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Day : ViewModel<Models.Test> {
        /// <summary>
        /// The short weekday name, e.g. "ma".
        /// </summary>
        public string Name => Model.Date.ToString("ddd");

        public int Number => Model.Date.Day;

        public bool Done => Model.Done;

        private RelayCommand clickCommand;
        public RelayCommand ClickCommand => clickCommand ?? (clickCommand = new AsyncRelayCommand(() => Execute(() => BradarexApp.Me.OpenTest(Model)), () => !IsBusy, this));

        /// <summary>
        /// Called when the test has been sent, so the day shows done.
        /// </summary>
        internal void Refresh() => NotifyPropertyChanged(nameof(Done));
    }
}
