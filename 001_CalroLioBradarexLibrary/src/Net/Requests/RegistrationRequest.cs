/*
 * Builds registration get and submit requests under the register action; neither sends a user ID,
 * so both can be built before login.
 */
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Registration form request.</summary>
    internal class RegistrationRequest : FormRequest
    {
        private RegistrationRequest(string subAction, Dictionary<int, string> model = null)
            : base("register", subAction, model) { }

        #region Static

        public static RegistrationRequest Get()
        {
            return new RegistrationRequest(SubActions.Forms.Registration_Get);
        }

        public static RegistrationRequest Submit(Dictionary<int, string> model)
        {
            // The form values become field_ post variables through the FormRequest constructor.
            return new RegistrationRequest(SubActions.Forms.Registration_Send, model);
        }

        #endregion
    }
}
