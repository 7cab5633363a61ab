using Jalterel.Core.Calculations;
using Xunit;

namespace Ixrerio.Tests
{
    public class RtfConvertMends97Tests
    {
        [Fact]
        public void AFieldEndingInABareXAfterADivisionSignConvertsWithoutThrowing()
        {
            // An editor note (assignment stamp 'õ') holding a field "øù1 ... X" and a '÷' before it: the '÷' is
            // removed and the field is cut on the changed text. The marked HTML form gives an empty RTF text.
            Assert.Equal("", RtfConvert.MleAndHtmlToRtf("õ÷÷øù1 a b c dX"));
        }
    }
}
