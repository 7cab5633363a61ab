/*
 * Base for XID requests; passes the root element name to the base class.
 */
using Fendanex.Services.Models;

namespace Fendanex.Services.Xid.Models.Requests
{
    public abstract class XidRequest : WebServiceRequest
    {
        protected XidRequest()
            : base(XConstants.RootElement)
        {

        }
    }
}
