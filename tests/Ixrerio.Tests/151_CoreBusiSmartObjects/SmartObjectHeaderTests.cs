using Core.Busi.SmartObjects;
using Core.Interface.ITables;
using Xunit;

namespace Ixrerio.Tests
{
    public class SmartObjectHeaderTests
    {
        // The Attrib line names the general and specific type; an Opr of REQ makes the same pair
        // a request (TypeInfo's rule for request objects).
        [Fact]
        public void AttribLineGivesTheTypeAndOprReqTurnsItIntoTheRequest()
        {
            var estimate = new SmartObject();
            estimate.ReadDownloadedHeader("From     XACTNET\r\nTo       ME\r\nAttrib   EST,CMP\r\n");
            var request = new SmartObject();
            request.ReadDownloadedHeader("From     XACTNET\r\nTo       ME\r\nAttrib   EST,CMP\r\nOpr      REQ\r\n");

            Assert.Equal(SmartObjectTypeEnum.CompletedEstimate, estimate.Type);
            Assert.Equal(SmartObjectTypeEnum.CompletedEstimateRequest, request.Type);
            Assert.Equal("XACTNET", request.Sender);
            Assert.Equal(new[] { "ME" }, request.Recipients);
        }
    }
}
