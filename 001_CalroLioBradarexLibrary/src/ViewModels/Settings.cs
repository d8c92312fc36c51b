/*
 * Lets the user change both the app's own settings and their account settings through the current
 * user model. Local-only switches write AppSettings and save at once. Switches that concern the
 * server go through change, which sends a request inside Execute and copies the new value into the
 * model or AppSettings only after Send returns. Picks are offered as action sheets on MainPage,
 * and the chosen text is mapped back to an enum value or a level. The model is app.User, set in
 * the constructor and again on resume.
 */
using CalroLio.Bradarex.Library.Commands;
using CalroLio.Bradarex.Library.Models;
using CalroLio.Bradarex.Library.Net.Requests;
using System;
using System.Linq;
using System.Threading.Tasks;
using static CalroLio.Bradarex.Library.Resources.Strings;

namespace CalroLio.Bradarex.Library.ViewModels {
    /// <summary>
    /// The settings page: the app's own settings are stored at once; the user's are sent to the
    /// server first and kept only when it agrees.
    /// </summary>
    public class Settings : ViewModel<User> {
        private static BradarexApp app => BradarexApp.Me;

        /// <summary>
        /// Holds every CalendarOrder value in ascending numeric order; it supplies the action
        /// sheet's entries and the lookup from a chosen text back to its value.
        /// </summary>
        private static readonly Models.Calendar.CalendarOrder[] orders = (Models.Calendar.CalendarOrder[])Enum.GetValues(typeof(Models.Calendar.CalendarOrder));

        public Settings() {
            // Settings does not override ModelChanged, so the base version runs synchronously and
            // the unawaited call has finished when the constructor returns.
            SetModel(app.User);
        }

        /// <summary>
        /// A local preference: it is stored on the device at once, with no server request.
        /// </summary>
        public bool GoToLatestTestOnStartup {
            get => app.AppSettings.GoToLatestTestOnStartup;
            set {
                app.AppSettings.GoToLatestTestOnStartup = value;
                app.SaveAppSettings();
            }
        }

        public string CalendarOrderText => orderText(app.AppSettings.CalendarOrder);

        private RelayCommand changeDateOrderCommand;
        public RelayCommand ChangeDateOrderCommand => changeDateOrderCommand ?? (changeDateOrderCommand = new AsyncRelayCommand(changeDateOrder, () => !IsBusy, this));

        public bool ReceiveDailyEmail {
            get => Model.ReceiveEmails;
            // If Send throws an error that Execute catches, the following lines never run, so
            // Model and the database keep the old value.
            set => change(value, Model.ReceiveEmails, async () => {
                await app.Server.Send(value ? (Request)new EnableEmailsRequest() : new DisableEmailsRequest());
                Model.ReceiveEmails = value;
                app.Database.SaveUser(Model);
            }, nameof(ReceiveDailyEmail));
        }

        public bool ReceiveDailyNotification {
            get => Model.ReceiveNotifications;
            set => change(value, Model.ReceiveNotifications, async () => {
                if (value) {
                    // Enabling registers the device's Firebase ID and token with the server before
                    // notifications are switched on; disabling needs only one request.
                    var login = new LoginForNotificationsRequest();
                    await login.AppendFirebaseDeviceID();
                    await login.AppendFirebaseToken();
                    await app.Server.Send(login);
                    await app.Server.Send(new EnableNotificationsRequest());
                } else {
                    await app.Server.Send(new DisableNotificationsRequest());
                }
                Model.ReceiveNotifications = value;
                app.Database.SaveUser(Model);
            }, nameof(ReceiveDailyNotification));
        }

        public bool NotificationSound {
            get => app.AppSettings.NotificationSound;
            // Although this lives in AppSettings, the server must accept the change before it is
            // saved locally.
            set => change(value, app.AppSettings.NotificationSound, async () => {
                await app.Server.Send(new NotificationSettingRequest(SubActions.Notifications.Sound, value));
                app.AppSettings.NotificationSound = value;
                app.SaveAppSettings();
            }, nameof(NotificationSound));
        }

        /// <summary>
        /// Falls back to the bare level number when server settings are missing or no level
        /// matches; for example, level 3 with no description shows "3".
        /// </summary>
        public string UserLevel => app.ServerSettings?.Levels.FirstOrDefault(x => x.Number == Model.Level)?.LongName ?? Model.Level.ToString();

        private RelayCommand changeLevelCommand;
        public RelayCommand ChangeLevelCommand => changeLevelCommand ?? (changeLevelCommand = new AsyncRelayCommand(changeLevel, () => !IsBusy, this));

        public string UserName => Model.Nickname;

        private RelayCommand changeNicknameCommand;
        public RelayCommand ChangeNicknameCommand => changeNicknameCommand ?? (changeNicknameCommand = new AsyncRelayCommand(() => openForm(FormType.ChangeNickname), () => !IsBusy, this));

        private RelayCommand changePasswordCommand;
        public RelayCommand ChangePasswordCommand => changePasswordCommand ?? (changePasswordCommand = new AsyncRelayCommand(() => openForm(FormType.ChangePassword), () => !IsBusy, this));

        private RelayCommand resetTutorialsCommand;
        public RelayCommand ResetTutorialsCommand => resetTutorialsCommand ?? (resetTutorialsCommand = new AsyncRelayCommand(resetTutorials, () => !IsBusy, this));

        public string StopAccountDescription => string.Format(settings_stop_account_description, Model.EmailAddress);

        private RelayCommand stopAccountCommand;
        public RelayCommand StopAccountCommand => stopAccountCommand ?? (stopAccountCommand = new AsyncRelayCommand(stopAccount, () => !IsBusy, this));

        /// <summary>
        /// The user may have changed meanwhile, e.g. a new nickname.
        /// </summary>
        public override void OnResume() {
            // Keeps the previous model when no user is logged in, so the bindings never see a null
            // model.
            if (app.User != null)
                SetModel(app.User);
        }

        /// <summary>
        /// Runs the change unless the value is the same; a failed change is announced, so the switch
        /// goes back to the stored value.
        /// </summary>
        private async void change(bool value, bool current, Func<Task> send, string propertyName) {
            // An unchanged value sends nothing, but the property is still announced so the switch
            // shows the stored value.
            if (value != current)
                await Execute(send);
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// The resource text holds one '|'-separated segment per CalendarOrder, in numeric order;
        /// the value 1 maps to the second segment.
        /// </summary>
        private static string orderText(Models.Calendar.CalendarOrder order) => settings_calendar_orders.Split('|')[(int)order];

        private async Task changeDateOrder() {
            var choice = await app.MainPage.DisplayActionSheet(settings_calendar_order_title, button_cancel, null, orders.Select(orderText).ToArray());
            // Cancelling returns a text that is not in the list, so FirstOrDefault yields the
            // enum's default value; comparing that value's text with the choice detects the
            // cancel.
            var order = orders.FirstOrDefault(x => orderText(x) == choice);
            if (orderText(order) != choice)
                return;
            app.AppSettings.CalendarOrder = order;
            app.SaveAppSettings();
            NotifyPropertyChanged(nameof(CalendarOrderText));
        }

        private async Task changeLevel() {
            // Without server settings the list is empty, so the sheet offers only the cancel
            // button.
            var levels = app.ServerSettings?.Levels ?? new System.Collections.Generic.List<LevelDescription>();
            var choice = await app.MainPage.DisplayActionSheet(settings_account_changelevel_title, button_cancel, null, levels.Select(x => x.LongName).ToArray());
            var level = levels.FirstOrDefault(x => x.LongName == choice);
            // No level matches when the sheet was cancelled.
            if (level == null)
                return;
            await Execute(async () => {
                await app.Server.Send(new ChangeLevelRequest(level.Number));
                Model.Level = level.Number;
                app.Database.SaveUser(Model);
            });
            // Announced even after a failed request, so the shown level always matches
            // Model.Level.
            NotifyPropertyChanged(nameof(UserLevel));
        }

        /// <summary>
        /// Runs inside Execute, so the page is busy while the form page is pushed.
        /// </summary>
        private Task openForm(FormType type) => Execute(() => app.Navigation.PushAsync(BradarexApp.CreateView<Views.Forms.Form>(new Form(), new Models.Form(type))));

        private async Task resetTutorials() {
            // Tutorial.close adds dialog IDs to RemovedDialogs; emptying the list lets every
            // tutorial show again.
            app.AppSettings.RemovedDialogs = new System.Collections.Generic.List<Guid>();
            app.SaveAppSettings();
            await app.MainPage.DisplayAlert(settings_reset_tutorials_title, settings_reset_tutorials_done, button_ok);
        }

        private async Task stopAccount() {
            // The account is logged out only when the user picks the yes button.
            if (await app.MainPage.DisplayAlert(settings_stop_account_title, StopAccountDescription, button_yes, button_no))
                await Execute(app.LogOut);
        }
    }
}
