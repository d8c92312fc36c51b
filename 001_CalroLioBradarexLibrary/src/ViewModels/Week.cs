using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Week : ViewModel<Models.Week> {
        public ObservableCollection<Day> Days { get; } = new ObservableCollection<Day>();

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            await FillObservableCollection(Days, Model.Tests.OrderBy(x => x.Date));
            // The Week view lays the days out when Days is announced.
            NotifyPropertyChanged(nameof(Days));
        }
    }
}
