using System;

namespace Shared.Project
{
    /// <summary>
    /// Exception that has a message intended for user display
    /// </summary>
    public class MessageException : Exception
    {
        /// <summary>
        /// Create a message exception
        /// </summary>
        public MessageException(string message = "", Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
