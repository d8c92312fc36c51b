namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Registers or unregisters the email the current user is logged on, for updates.</summary>
    internal abstract class EmailRequest : RequestWithUserID
    {
        /// <summary>
        /// Both subclasses use the "user" action and carry the user ID. Only the subaction differs.
        /// </summary>
        public EmailRequest(string subaction) : base("user", subaction) { }
    }

    internal class EnableEmailsRequest : EmailRequest
    {
        public EnableEmailsRequest() : base(SubActions.User.Emails_Register) { }
    }

    internal class DisableEmailsRequest : EmailRequest
    {
        public DisableEmailsRequest() : base(SubActions.User.Emails_Unregister) { }
    }
}
