using Xunit;

namespace Ixrerio.Tests
{
    // Only rejections: no valid key is made here.
    public class XwKeyTests
    {
        [Theory]
        [InlineData("ABC", 1)]            // not eleven characters
        [InlineData("ABCDEFGHIJK", 1000)] // type above 999
        [InlineData("ABCDE FGHIJ", 1)]    // a character below '0'
        public void EncryptRefusesBadInput(string cdKey, int companyType)
        {
            Assert.False(XwKey.EncryptCdKey(cdKey, out string encrypted, (ushort)companyType));
            Assert.Null(encrypted);
        }

        [Theory]
        [InlineData("0000000000")]           // not twenty digits
        [InlineData("0000000000000000000a")] // lowercase is not hex here
        [InlineData("000000000000000000G0")] // not a hex digit
        [InlineData("00000000000000000001")] // checksum does not match
        public void DecryptRefusesBadInput(string encrypted)
        {
            Assert.False(XwKey.DecryptCdKey(out string cdKey, encrypted, out short companyType));
        }
    }
}
