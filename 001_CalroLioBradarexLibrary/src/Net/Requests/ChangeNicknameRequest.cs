/*
 * Builds the nickname form's get and submit requests under the user action; the private
 * constructor leaves creation to the two factories.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Nickname change form request.</summary>
    internal class ChangeNicknameRequest : FormRequest
    {
        private ChangeNicknameRequest(string subAction, Dictionary<int, string> model = null) : base("user", subAction, model) { }

        #region Static

        public static ChangeNicknameRequest Get()
        {
            return new ChangeNicknameRequest(SubActions.Forms.ChangeName_Get);
        }

        public static ChangeNicknameRequest Submit(Dictionary<int, string> model, int userID)
        {
            // UserID is assigned after the base constructor has copied the form fields, so it is
            // added alongside them.
            return new ChangeNicknameRequest(SubActions.Forms.ChangeName_Submit, model)
            {
                UserID = userID.ToString()
            };
        }

        #endregion
    }
}
