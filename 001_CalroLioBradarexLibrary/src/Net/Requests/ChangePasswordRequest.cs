/*
 * Builds the password form's get and submit requests under the user action; the submit carries the
 * form fields, the user ID and the current hashed password.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Password change form request.</summary>
    internal class ChangePasswordRequest : FormRequest
    {
        /// <summary>
        /// Stored under the old-password key; reading it on a request where it was never set throws
        /// KeyNotFoundException from the dictionary.
        /// </summary>
        public string PasswordHashed
        {
            get
            {
                return this[PostVariables.PasswordOld];
            }
            set
            {
                this[PostVariables.PasswordOld] = value;
            }
        }

        private ChangePasswordRequest(string subAction, Dictionary<int, string> model = null) : base("user", subAction, model) { }

        #region Static

        public static ChangePasswordRequest Get()
        {
            return new ChangePasswordRequest(SubActions.Forms.ChangePassword_Get);
        }

        public static ChangePasswordRequest Submit(Dictionary<int, string> model, int userID, string passwordHashed)
        {
            // Both properties are set after the base constructor has copied the form fields.
            return new ChangePasswordRequest(SubActions.Forms.ChangePassword_Submit, model)
            {
                UserID = userID.ToString(),
                PasswordHashed = passwordHashed
            };
        }

        #endregion
    }
}
