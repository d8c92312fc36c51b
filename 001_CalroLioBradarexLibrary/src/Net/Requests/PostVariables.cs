/*
 * Names of the form fields posted to the server, shared by all request classes; the class holds
 * only constants.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    internal sealed class PostVariables
    {
        /// <summary>User e-mail address.</summary>
        public const string Email = "email";

        /// <summary>User hashed password.</summary>
        public const string Password = "psswrd";

        public const string DeviceID = "deviceId";

        public const string AppID = "appId";

        public const string AppVersion = "appVersion";

        public const string APIID = "apiId";

        public const string Notification_IsLogout = "removeNotification";

        public const string SendNotification = "sendNotification";

        public const string NotificationProperty = "notificationProperty";

        public const string Level = "level";

        /// <summary>
        /// Written both by RequestWithUserID and by FormRequest.UserID, which use the same key.
        /// </summary>
        public const string UserID = "userId";

        /// <summary>
        /// TestRequest posts it as yyyy-MM-dd in the invariant culture.
        /// </summary>
        public const string Date = "date";

        public const string PasswordOld = "psswrdOld";

        /// <summary>
        /// GradeTestRequest fills these four from the questions numbered 1 to 4.
        /// </summary>
        public const string Test_Answer1 = "answer1";
        public const string Test_Answer2 = "answer2";
        public const string Test_Answer3 = "answer3";
        public const string Test_Answer4 = "answer4";
    }
}
