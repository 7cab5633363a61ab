/*
 * Checks the HTML built for parts of a notification. The company header embeds the logo as a
 * base64 data URI sized from the document, and it uses up one image id only when a logo is
 * present. The claim rep block HTML-encodes its fields, lays them out as table columns, and yields
 * an empty string for an empty rep.
 */
using Core.Busi.SollaTro;
using Core.Data.SollaTro;
using Xunit;

namespace Ixrerio.Tests
{
    public class NotificationTests
    {
        // After 188's NUnit NotificationImageTests.TestSizes, through the company header that sizes
        // its logo from the document (the image's size setters are internal).
        [Fact]
        public void CompanyHeader_LogoGetsTheDocumentsSizeOnItsWrapper_AndTakesAnImageId()
        {
            var header = new CompanyHeaderDoc();
            header.SetLogo(new byte[] { 0, 1, 2, 3 }, 20, 20, "jpg", "title");
            // Passed by ref: a header with a logo moves it from 5 to 6, and a header with no logo
            // leaves it unchanged.
            int imageId = 5;

            var html = new NotificationCompanyHeader(header, ref imageId, true).GetHtml();

            Assert.Contains("<div style='width:20px;height:20px;'><img style='width:20px;display:block;' src='data:image/jpeg;base64,AAECAw=='", html);
            Assert.Equal(6, imageId);
            new NotificationCompanyHeader(new CompanyHeaderDoc(), ref imageId, true);
            Assert.Equal(6, imageId);
        }

        [Fact]
        public void ClaimRepInfo_EncodesTheFields_AndPairsTheLeftAndRightColumnsInOneRow()
        {
            var rep = new ClaimRepDoc { Name = "Ann & Co", Email = "ann@example.com" };

            var html = new NotificationClaimRepInfo(rep).GetHtml();

            Assert.Contains("<td valign='top'>Ann &amp; Co</td><td width='75px'/>", html);
            Assert.Contains("<td valign='top'>ann@example.com</td></tr></table></p>", html);
            Assert.Equal("", new NotificationClaimRepInfo(new ClaimRepDoc()).GetHtml());
        }
    }
}
