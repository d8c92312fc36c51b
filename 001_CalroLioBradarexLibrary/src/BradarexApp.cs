using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CalroLio.Bradarex.Library.Data;
using CalroLio.Bradarex.Library.Interfaces;
using CalroLio.Bradarex.Library.Interfaces.DependencyServices;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net;
using CalroLio.Bradarex.Library.Net.Requests;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using static CalroLio.Bradarex.Library.Resources.Strings;
using Styles = CalroLio.Bradarex.Library.Resources.Styles;

namespace CalroLio.Bradarex.Library
{
    /// <summary>
    /// The application every Bradarex app derives from: its server, database, settings, user and
    /// main page (the menu beside a navigation page).
    /// </summary>
    public abstract class BradarexApp : Application
    {
        private const string DATABASE_FILE = "bradarex.db3";

        public static BradarexApp Me { get; private set; }

        public abstract string Title { get; }

        /// <summary>
        /// The address of the app's web server.
        /// </summary>
        protected abstract string ServerAddress { get; }

        /// <summary>
        /// The address of the app's website, opened from the menu and the contact page.
        /// </summary>
        public abstract string WebsiteAddress { get; }

        /// <summary>
        /// The address a BradarexLink's page id is appended to.
        /// </summary>
        public abstract string PageIndexAddress { get; }

        /// <summary>
        /// The groups of logos the about page shows.
        /// </summary>
        public abstract Models.About About { get; }

        public IDeviceInfo DeviceInfo { get; }

        public Server Server { get; }

        internal Database Database { get; }

        public AppSettings AppSettings { get; }

        public ServerSettings ServerSettings { get; private set; }

        private User user;
        /// <summary>
        /// The logged-in user, null when nobody is; its id goes with every request that needs one.
        /// </summary>
        public User User
        {
            get => user;
            internal set
            {
                user = value;
                RequestWithUserID.UserID = value?.UserID ?? RequestWithUserID.NO_USER_ID;
            }
        }

        private readonly FlyoutPage mainPage;
        private readonly Views.Menu menu;

        protected BradarexApp()
        {
            Me = this;
            var localize = DependencyService.Get<ILocalize>();
            if (localize != null)
            {
                Culture = localize.GetCurrentCultureInfo();
                localize.SetLocale(Culture);
            }

            Resources = new Styles();
            DeviceInfo = DependencyService.Get<IDeviceInfo>();
            Request.DeviceInfo = DeviceInfo;
            Server = new Server(ServerAddress);
            Database = new Database(Path.Combine(DependencyService.Get<ISQLite>().DatabaseDirectory, DATABASE_FILE));
            AppSettings = Database.GetAppSettings();
            ServerSettings = Database.GetServerSettings();
            User = Database.GetUser();

            menu = new Views.Menu();
            var menuModel = new ViewModels.Menu();
            menu.ViewModel = menuModel;
            mainPage = new FlyoutPage { Flyout = menu, Detail = new NavigationPage(createStartPage()) };
            mainPage.IsPresentedChanged += (sender, e) => menu.IsShowing = mainPage.IsPresented;
            MainPage = mainPage;
            _ = menuModel.SetModel(CreateMenu());
            menu.DetailPage = CurrentPage;
        }

        public T GetResource<T>(string key) => (T)Resources[key];

        /// <summary>
        /// The menu's items: the pages, then the other actions.
        /// </summary>
        protected virtual Models.Menu CreateMenu()
        {
            var menuModel = new Models.Menu();
            menuModel.Add(
                new Models.MenuItem(menu_calendar),
                new Models.MenuItem(menu_settings),
                new Models.MenuItem(menu_contact, requiresUser: false),
                new Models.MenuItem(menu_about, requiresUser: false),
                new Models.MenuItem(menu_website, requiresUser: false, isNavigationItem: false));
            return menuModel;
        }

        /// <summary>
        /// The page a navigation item of the menu shows.
        /// </summary>
        internal virtual Page CreatePage(Models.MenuItem item)
        {
            if (item.Title == menu_calendar)
                return createCalendarPage();
            if (item.Title == menu_settings)
                return new Views.Settings { BindingContext = new ViewModels.Settings() };
            if (item.Title == menu_contact)
                return CreateView<Views.Contact>(new ViewModels.Contact(), new Contact());
            if (item.Title == menu_about)
                return CreateView<Views.AboutPage>(new ViewModels.About(), About);
            throw new NotImplementedException($"{nameof(CreatePage)} for menu item '{item.Title}'.");
        }

        /// <summary>
        /// What a menu item that is not a page does.
        /// </summary>
        internal virtual Task OnMenuAction(Models.MenuItem item)
        {
            if (item.Title == menu_website)
                return Server.OpenWebsite(WebsiteAddress);
            throw new NotImplementedException($"{nameof(OnMenuAction)} for menu item '{item.Title}'.");
        }

        /// <summary>
        /// The page on top of the detail's navigation.
        /// </summary>
        internal Page CurrentPage => ((NavigationPage)mainPage.Detail).CurrentPage;

        internal INavigation Navigation => mainPage.Detail.Navigation;

        internal static TView CreateView<TView>(IViewModel viewModel, IModel model) where TView : Views.View, new()
        {
            // The model is set before the view binds; what SetModel then loads arrives later.
            _ = viewModel.SetModel(model);
            return new TView { ViewModel = viewModel };
        }

        /// <summary>
        /// Shows the page as the detail's only page and closes the menu.
        /// </summary>
        internal void ShowDetail(Page page)
        {
            mainPage.Detail = new NavigationPage(page);
            mainPage.IsPresented = false;
            menu.DetailPage = page;
        }

        internal void CloseMenu() => mainPage.IsPresented = false;

        private Page createStartPage()
        {
            if (User == null)
                return CreateView<Views.Login>(new ViewModels.Login(), new User());
            return createCalendarPage();
        }

        private Page createCalendarPage() => CreateView<Views.Calendar>(new ViewModels.Calendar(), new Models.Calendar { Level = User.Level, Order = AppSettings.CalendarOrder });

        /// <summary>
        /// Logs the user in with the server, stores them and shows the calendar.
        /// </summary>
        internal async Task LogIn(User loginUser)
        {
            User = await Server.Login(loginUser);
            Database.SaveUser(User);

            if (User.ReceiveNotifications)
            {
                var request = new LoginForNotificationsRequest();
                await request.AppendFirebaseDeviceID();
                await request.AppendFirebaseToken();
                await Server.Send(request);
            }

            ((ViewModels.Menu)menu.ViewModel).UpdateItems();
            ShowDetail(createStartPage());
        }

        /// <summary>
        /// Logs the user out of the notifications, forgets them and shows the login page.
        /// </summary>
        internal async Task LogOut()
        {
            await Server.Send(new LogoutForNotificationsRequest());
            Database.DeleteUser();
            User = null;
            ((ViewModels.Menu)menu.ViewModel).UpdateItems();
            ShowDetail(createStartPage());
        }

        /// <summary>
        /// Reads the user's data from the server again, e.g. after the nickname changed.
        /// </summary>
        internal async Task RefreshUser()
        {
            User = await Server.Login(User);
            Database.SaveUser(User);
            ((ViewModels.Menu)menu.ViewModel).UpdateItems();
        }

        internal void SaveAppSettings() => Database.SaveAppSettings(AppSettings);

        /// <summary>
        /// Shows the dialogs the user has not removed in the tutorial popup, and returns when it
        /// closes.
        /// </summary>
        internal async Task ShowDialogs(params RemovableDialog[] dialogs)
        {
            var removed = AppSettings.RemovedDialogs;
            var shown = dialogs.Where(x => !removed.Contains(x.ID)).ToArray();
            if (shown.Length == 0)
                return;

            var tutorial = new ViewModels.Tutorial();
            await tutorial.SetModel(new Models.Tutorial(shown));
            await PopupNavigation.Instance.PushAsync(new Views.Tutorial { BindingContext = tutorial });
            await tutorial.Closed;
        }

        /// <summary>
        /// Opens the test of a calendar day; a test already done first says so.
        /// </summary>
        internal async Task OpenTest(Models.Test test)
        {
            if (test.Done)
                await ShowDialogs(RemovableDialog.CreateTestAlreadyDoneDialog(test));

            var viewModel = new ViewModels.Test();
            await viewModel.SetModel(test);
            await Navigation.PushAsync(new Views.Test { BindingContext = viewModel });
        }

        protected override async void OnStart()
        {
            await onStartOrResume();

            if (User != null && AppSettings.GoToLatestTestOnStartup)
                await openTodaysTest();
        }

        protected override async void OnResume()
        {
            await onStartOrResume();
        }

        private async Task onStartOrResume()
        {
            DependencyService.Get<IClearNotifications>()?.ClearAllNotifications();
            try
            {
                ServerSettings = await Server.GetServerSettings();
                Database.SaveServerSettings(ServerSettings);
            }
            catch (Exception e) when (e is Exceptions.BradarexException || e is System.Net.Http.HttpRequestException)
            {
                // The stored settings stay in use until the server can be reached.
            }
        }

        /// <summary>
        /// Opens the latest test when the user's calendar has a test today.
        /// </summary>
        private async Task openTodaysTest()
        {
            try
            {
                var calendar = new Models.Calendar { Level = User.Level };
                calendar.Tests.AddRange(await Server.GetTestDates(User.Level));
                if (calendar.IsThereATestToday())
                    await OpenTest(calendar.Tests.OrderBy(x => x.Date).Last());
            }
            catch (Exception e) when (e is Exceptions.BradarexException || e is System.Net.Http.HttpRequestException)
            {
                // The calendar shows the same failure.
            }
        }
    }
}
