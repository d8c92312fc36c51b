using CalroLio.Bradarex.Library.Exceptions;

namespace CalroLio.Bradarex.Library.Net.Requests
{
    /// <summary>Class contains <see cref="Request"/> values that require a user ID.</summary>
    internal abstract class RequestWithUserID : Request
    {
        /// <summary>
        /// -1 means "not set", so a real user ID of -1 cannot be used.
        /// </summary>
        internal const int NO_USER_ID = -1;

        /// <summary>
        /// Static, so one ID serves the whole process and every request built after it is set.
        /// </summary>
        private static int userID = NO_USER_ID;

        /// <summary>ID from <see cref="Models.User"/>.</summary>
        internal static int UserID
        {
            get
            {
                if (userID == NO_USER_ID)
                {
                    throw new BradarexException($"You should set the {nameof(RequestWithUserID)}.{nameof(UserID)} before making a request that requires it.");
                }

                return userID;
            }
            set
            {
                userID = value;
            }
        }

        public RequestWithUserID(string action, string subaction) : base(action, subaction)
        {
            // Reading UserID throws BradarexException while it is still -1, so these requests fail
            // at construction before login.
            this[PostVariables.UserID] = UserID.ToString();
        }
    }
}
