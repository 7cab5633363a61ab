using System;

namespace Shared.Data
{
    /// <summary>
    /// Enum that is used to show the status code of an operation.
    /// It is far less expensive to pass an integer across process
    /// boundaries rather than an exception object.
    /// 
    /// </summary>
    public enum DataResultType
    {
        /// <summary>
        /// No status was returned.
        /// </summary>
        None = 0,

        /// <summary>
        /// Operation was successful.
        /// </summary>
        Success,

        /// <summary>
        /// An error occurred in the operation.
        /// </summary>
        Error,
    }
}
