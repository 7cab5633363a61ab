using System;
using System.Runtime.Serialization;

namespace Fendanex.Services.Xid.Models.Responses
{
    /// <summary>
    /// Models an error returned by the XID webservice
    /// </summary>
    [DataContract]
    public class XidResponseError
    {
        /// <summary>
        /// Error details contained within the XID response
        /// </summary>
        [DataMember]
        public readonly XidResponseErrorCode Code;

        /// <summary>
        /// Error message contained within the XID request
        /// </summary>
        [DataMember]
        public readonly string Message;
        
        /// <summary>
        /// Expects messages shaped like "XID&lt;Code&gt;: text"; for example, "XIDPasswordExpiring:
        /// 5 days" gives PasswordExpiring and "5 days".
        /// </summary>
        public XidResponseError(string message)
        {
            if (String.IsNullOrWhiteSpace(message))
            {
                Code = XidResponseErrorCode.ServiceCommunicationError;
                Message = message;
                return;
            }

            var xidOffset = message.IndexOf(@"xid", StringComparison.OrdinalIgnoreCase);
            var colonOffset = message.IndexOf(':');
            XidResponseErrorCode code;
            if (((xidOffset == 0) && (colonOffset >= 3))
                && Enum.TryParse(message.Substring(3, colonOffset - 3).Trim(), out code))
            {
                Code = code;
                Message = message.Substring(colonOffset + 1).Trim();
                return;
            }

            // If we don't know, just return it as-is
            Code = XidResponseErrorCode.ServiceCommunicationError;
            // The message is kept whole, prefix included, when it can't be parsed.
            Message = message;
        }

    }

}
