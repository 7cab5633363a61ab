using System;

namespace Fendanex.Services.Xid.Models.Exceptions
{
    /// <summary>
    /// Application error occurred in XIDService
    /// </summary>
    public class XidApiException : Exception
    {
    }
}
