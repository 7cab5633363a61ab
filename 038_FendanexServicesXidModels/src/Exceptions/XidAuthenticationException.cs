using System;

namespace Fendanex.Services.Xid.Models.Exceptions
{
    /// <summary>
    /// Authentication error occurred
    /// </summary>
    public class XidAuthenticationException : Exception
    {
    }
}
