using System.Xml.Linq;
using Fendanex.Services.Xid.Models.Responses;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Mends of the lower parts (028 to 039) that a run can show, through the code the program calls.
    /// </summary>
    public class LowerPartsMendsTests
    {
        /// <summary>
        /// A failed XID reply is read as the client reads every reply (XidUserResponse over the XID
        /// document). Only a message that starts with "XID" carries a code; any other message, such as
        /// one with a colon before index 3 or a number before the colon, is kept whole as a
        /// communication error instead of throwing or naming an unrelated code.
        /// </summary>
        [Theory]
        [InlineData("DB: xid lookup failed")]
        [InlineData("Id 7: xid not valid")]
        public void FailedReplyWithoutXidPrefixIsACommunicationError(string message)
        {
            var reply = new XDocument(new XElement("XID", new XAttribute("status", "failure"), new XAttribute("message", message)));

            var response = new XidUserResponse(reply);

            Assert.Equal(XidResponseErrorCode.ServiceCommunicationError, response.Error.Code);
            Assert.Equal(message, response.Error.Message);
            Assert.True(response.XidServiceNotFunctioningProperly);
        }
    }
}
