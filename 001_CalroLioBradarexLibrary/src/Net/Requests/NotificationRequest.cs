using CalroLio.Bradarex.Library.Extensions;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>
    /// Every notification request uses the "notification" action and needs RequestWithUserID.UserID
    /// to be set.
    /// </summary>
    internal abstract class NotificationRequest : RequestWithUserID
    {
        public NotificationRequest(string subaction) : base("notification", subaction) { }
    }

    internal class LoginForNotificationsRequest : NotificationRequest
    {
        public LoginForNotificationsRequest() : base(SubActions.Notifications.Login) { }
    }

    internal class EnableNotificationsRequest : NotificationRequest
    {
        public EnableNotificationsRequest() : base(SubActions.Notifications.Enable) { }
    }

    internal class DisableNotificationsRequest : NotificationRequest
    {
        public DisableNotificationsRequest() : base(SubActions.Notifications.Disable) { }
    }

    internal class LogoutForNotificationsRequest : NotificationRequest
    {
        public LogoutForNotificationsRequest() : base(SubActions.Notifications.Logout) { }
    }

    /// <summary>Notification settings that the user wants to enable or disable in the app.</summary>
    internal class NotificationSettingRequest : NotificationRequest
    {
        /// <summary>
        /// The flag is converted with ToBradarexString and sent under NotificationProperty. The
        /// subaction picks the server action.
        /// </summary>
        public NotificationSettingRequest(string subaction, bool value) : base(subaction)
        {
            this[PostVariables.NotificationProperty] = value.ToBradarexString();
        }
    }
}
