using CalroLio.Bradarex.Library.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace CalroLio.Bradarex.Library.ViewModels {
    public class Menu : ViewModel<Models.Menu> {
        private const string LOGO = "CalroLio.Bradarex.Library.Resources.Images.logo.png";

        public ImageSource Logo => ImageSource.FromResource(LOGO, typeof(Menu).Assembly);

        public string Username => BradarexApp.Me.User?.Nickname;

        public string EmailAddress => BradarexApp.Me.User?.EmailAddress;

        public ObservableCollection<MenuItem> NavigationItems { get; } = new ObservableCollection<MenuItem>();

        public ObservableCollection<MenuItem> MenuItems { get; } = new ObservableCollection<MenuItem>();

        private MenuItem tappedItem;
        private Page detailPage;
        /// <summary>
        /// Pushed by the view: the page the detail shows. The tapped navigation item is the
        /// selected one; a page shown otherwise (e.g. after logging in) selects none.
        /// </summary>
        public Page DetailPage {
            get => detailPage;
            set {
                detailPage = value;
                foreach (var item in NavigationItems)
                    item.IsSelected = item == tappedItem;
                tappedItem = null;
            }
        }

        /// <summary>
        /// Pushed by the view: whether the menu is shown.
        /// </summary>
        public bool IsShowing { get; set; }

        /// <summary>
        /// Pushed by the view: whether the menu may be opened.
        /// </summary>
        public bool CanOpen { get; set; }

        private RelayCommand menuItemTappedCommand;
        public RelayCommand MenuItemTappedCommand => menuItemTappedCommand ?? (menuItemTappedCommand = new AsyncRelayCommand(item => onTapped((MenuItem)item), () => !IsBusy, this));

        protected override async Task ModelChanged() {
            await base.ModelChanged();
            await FillObservableCollection(NavigationItems, Model.MenuItems.Where(x => x.IsNavigationItem));
            await FillObservableCollection(MenuItems, Model.MenuItems.Where(x => !x.IsNavigationItem));
        }

        /// <summary>
        /// The user logged in or out: the name, address and enabled items follow.
        /// </summary>
        internal void UpdateItems() {
            NotifyPropertyChanged(nameof(Username), nameof(EmailAddress));
            foreach (var item in NavigationItems.Concat(MenuItems))
                item.Refresh();
        }

        private async Task onTapped(MenuItem item) {
            if (!item.IsEnabled)
                return;

            await Execute(async () => {
                if (item.Model.IsNavigationItem) {
                    tappedItem = item;
                    BradarexApp.Me.ShowDetail(BradarexApp.Me.CreatePage(item.Model));
                } else {
                    await BradarexApp.Me.OnMenuAction(item.Model);
                }

                if (item.Model.CloseMenu)
                    BradarexApp.Me.CloseMenu();
            });
        }
    }

    public class MenuItem : ViewModel<Models.MenuItem> {
        public string Title => Model.Title;

        public string IconResource => Model.IconResource;

        private bool isSelected;
        public bool IsSelected {
            get => isSelected;
            set {
                isSelected = value;
                NotifyPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// An item that requires a user does nothing while nobody is logged in.
        /// </summary>
        public bool IsEnabled => !Model.RequiresUser || BradarexApp.Me.User != null;

        internal void Refresh() => NotifyPropertyChanged(nameof(IsEnabled));
    }
}
