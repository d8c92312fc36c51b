using System;

namespace CalroLio.Bradarex.Library.Exceptions
{
    /// <summary>
    /// A failure whose message is meant for the user, such as the server's own error text.
    /// </summary>
    public class BradarexException : Exception
    {
        public BradarexException(string message) : base(message)
        {
        }
    }
}
