/*
 * Checks how the XID models read an error message into a code and text, and how request objects
 * write their User element: the e-mail language chosen from a culture, the secondary e-mail flag,
 * and leaving out a blank password.
 */
using System.Globalization;
using System.Xml.Linq;
using Fendanex.Services.Xid.Models.Requests;
using Fendanex.Services.Xid.Models.Responses;
using Xunit;

namespace Ixrerio.Tests
{
    public class XidModelsTests
    {
        /// <summary>
        /// A known XID code name before the colon gives that code and the text after ": ". An
        /// unknown name or a blank message gives ServiceCommunicationError with the message kept
        /// whole.
        /// </summary>
        [Theory]
        [InlineData("XIDUserNotFound: no such user", XidResponseErrorCode.UserNotFound, "no such user")]
        [InlineData("XIDNoSuchCode: odd", XidResponseErrorCode.ServiceCommunicationError, "XIDNoSuchCode: odd")]
        [InlineData(" ", XidResponseErrorCode.ServiceCommunicationError, " ")]
        public void ErrorMessagesSplitIntoCodeAndText(string message, XidResponseErrorCode code, string text)
        {
            var error = new XidResponseError(message);

            Assert.Equal(code, error.Code);
            Assert.Equal(text, error.Message);
        }

        /// <summary>
        /// en-GB keeps its region, fr-FR is sent as plain FR, and de-DE falls back to EN-US.
        /// </summary>
        [Theory]
        [InlineData("en-GB", "EN-GB")]
        [InlineData("fr-FR", "FR")]
        [InlineData("de-DE", "EN-US")]
        public void PasswordResetEmailGoesOutInASupportedLanguage(string culture, string language)
        {
            XElement user = XElement.Parse(new XidSendPasswordResetEmailRequest(12, new CultureInfo(culture), true).ToString(1))
                .Element("SendPwResetEmailRequest").Element("User");

            Assert.Equal("12", (string)user.Attribute("userid"));
            Assert.Equal(language, (string)user.Attribute("email_lang"));
            // The true constructor argument comes out as email_use_secondary="Y".
            Assert.Equal("Y", (string)user.Attribute("email_use_secondary"));
        }

        [Fact]
        public void AuthenticationLeavesOutABlankPassword()
        {
            // A password of one space is treated as blank, so the User element has no password
            // attribute at all.
            XElement user = XElement.Parse(new XidAuthenticationRequest("ann", " ").ToString(1)).Element("AuthorizeUser").Element("User");

            Assert.Equal("ann", (string)user.Attribute("login"));
            Assert.Null(user.Attribute("password"));
        }
    }
}
