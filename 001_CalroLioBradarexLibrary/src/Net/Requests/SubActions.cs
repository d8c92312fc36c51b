/*
 * Groups the subaction strings by server area in nested classes that hold only constants; each
 * request pairs one of them with an action string, and the server reads the two together.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    internal sealed class SubActions
    {
        #region Inclosures

        public sealed class General
        {
            public const string GetServerSettings = "settings";
        }

        public sealed class User
        {
            /// <summary>
            /// login also appears under Notifications; the action, user or notification, tells the
            /// two apart.
            /// </summary>
            public const string Login = "login";
            public const string Change_Level = "changeLevel";
            public const string Emails_Register = "emails_register";
            public const string Emails_Unregister = "emails_unregister";
        }

        public sealed class Forms
        {
            /// <summary>
            /// Nickname and password forms are sent with the user action.
            /// </summary>
            public const string ChangeName_Get = "getForm_ChangeName";
            public const string ChangeName_Submit = "sendForm_ChangeName";
            public const string ChangeEmail_Get = "getForm_ChangeEmail";
            public const string ChangeEmail_Submit = "sendForm_ChangeEmail";
            public const string ChangePassword_Get = "getForm_ChangePassword";
            public const string ChangePassword_Submit = "sendForm_ChangePassword";
            public const string Feedback_Get = "getForm_Feedback";
            public const string Feedback_Submit = "sendForm_Feedback";
            /// <summary>
            /// Registration values are sent with the register action instead.
            /// </summary>
            public const string Registration_Get = "getForm";
            public const string Registration_Send = "register";
        }

        /// <summary>
        /// Used with the notification action by the notification request classes.
        /// </summary>
        public sealed class Notifications
        {
            public const string Login = "login";
            public const string Logout = "logout";
            public const string Enable = "enable";
            public const string Disable = "disable";
            public const string Sound = "sound";
            public const string Vibration = "vibration";
            public const string Light = "light";
        }

        public sealed class Calendar
        {
            /// <summary>
            /// Sent with the test action by CalendarRequest.
            /// </summary>
            public const string Get = "getTestDates";
        }

        public sealed class Test
        {
            /// <summary>
            /// Both go with the test action; TestRequest adds the date and level that identify the
            /// test.
            /// </summary>
            public const string Get = "getTest";
            public const string SendAnswers = "sendAnswers";
        }

        public sealed class Banner
        {
            public const string Get = "getBanner";
        }

        #endregion
    }
}
