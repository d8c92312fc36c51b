/*
 * Base for form requests: copies numbered form values into post variables and maps a FormType to
 * the matching get or submit request. Get builds a request with no field values to fetch a form;
 * Submit carries the user's field values.
 */
using System;
using System.Collections.Generic;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Base class for all form requests.</summary>
    internal abstract class FormRequest : Request
    {
        protected const int NO_USER_ID = -1;

        public string UserID
        {
            get
            {
                return this[PostVariables.UserID];
            }
            set
            {
                this[PostVariables.UserID] = value;
            }
        }

        public FormRequest(string action, string subaction, Dictionary<int, string> model = null)
            : base(action, subaction)
        {
            // Key 3 with value "x" becomes post variable field_3 = "x"; a null model adds no
            // fields.
            if (model != null)
            {
                foreach (int key in model.Keys)
                {
                    this[$"field_{key}"] = model[key];
                }
            }
        }

        #region Static

        internal static FormRequest Get(Models.FormType formType)
        {
            switch (formType)
            {
                case Models.FormType.ChangeNickname:
                    return ChangeNicknameRequest.Get();
                case Models.FormType.ChangePassword:
                    return ChangePasswordRequest.Get();
                case Models.FormType.Registration:
                    return RegistrationRequest.Get();
                default:
                    // Form types without a case here throw instead of sending an unknown request.
                    throw new NotImplementedException($"{nameof(FormRequest)}.{nameof(Get)} with form type '{formType}'.");
            }
        }

        internal static FormRequest Submit(Models.User user, Models.FormType formType, Dictionary<int, string> data)
        {
            // A missing user becomes -1, which the nickname submit posts as "-1".
            int userID = user == null ? NO_USER_ID : user.UserID;

            switch (formType)
            {
                case Models.FormType.ChangeNickname:
                    return ChangeNicknameRequest.Submit(data, userID);
                case Models.FormType.ChangePassword:
                    // Reads user.PasswordHashed, so this case needs a non-null user.
                    return ChangePasswordRequest.Submit(data, userID, user.PasswordHashed);
                case Models.FormType.Registration:
                    // Registration takes no user, so no user ID is sent.
                    return RegistrationRequest.Submit(data);
                default:
                    throw new NotImplementedException($"{nameof(FormRequest)}.{nameof(Submit)} with form type '{formType}'.");
            }
        }

        #endregion
    }
}
