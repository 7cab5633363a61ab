using System.Runtime.Serialization;
using System.Xml.Linq;
using Fendanex.Services.Models;

namespace Fendanex.Services.Xid.Models.Responses
{
    /// <summary>
    /// Models the XID response
    /// </summary>
    [DataContract]
    public abstract class XidResponse : WebServiceResponse
    {
        /// <summary>
        /// Indicates if there was an error returned from that service
        /// </summary>
        [DataMember]
        public readonly XidResponseError Error;

        /// <summary>
        /// Returns true if there was a web service communication error (eg service didn't respond, 
        /// threw exception, etc)
        /// </summary>
        public bool XidServiceNotFunctioningProperly
        {
            get
            {
                // Both a blank message and an unparseable message map to
                // ServiceCommunicationError, so either one counts here.
                return Error != null
                    && (Error.Code == XidResponseErrorCode.ServiceCommunicationError
                        || Error.Code == XidResponseErrorCode.UnknownException);
            }
        }

        protected XidResponse(XDocument response)
            : base(XConstants.RootElement, response)
        {
            // Error stays null on success, and the subclasses rely on that null check.
            if (Success) return;
            Error = new XidResponseError(Message);
        }
    }
}
