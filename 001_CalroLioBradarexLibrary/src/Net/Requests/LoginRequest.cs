/*
 * Sends e-mail and hashed password under the user action; derives from Request, not
 * RequestWithUserID, so it needs no user ID.
 */
namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Request for trying to login Bradarex forum.</summary>
    internal class LoginRequest : Request
    {
        public LoginRequest(Models.User user)
            : base("user", SubActions.User.Login)
        {
            this[PostVariables.Email] = user.EmailAddress;
            this[PostVariables.Password] = user.PasswordHashed;
        }
    }
}
