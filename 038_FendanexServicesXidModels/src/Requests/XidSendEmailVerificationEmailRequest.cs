using System;
using System.Globalization;
using System.Xml.Linq;
using Fendanex.Services.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid.Models.Requests
{
    /// <summary>
    /// Sends a user an email with a link to support validating/authenticating their email address in XID
    /// </summary>
    public class XidSendEmailVerificationEmailRequest : XidRequest
    {
        private readonly long _xid;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Validates the culture
        /// </summary>
        private string Language
        {
            get
            {
                switch (_culture.Name)
                {
                    case "en-US":
                    case "en-GB":
                    case "fr-CA":
                        return _culture.Name.ToUpper();
                }
                // Same culture rules as the password reset email: three exact names, then fr or
                // nl, otherwise EN-US.
                switch (_culture.TwoLetterISOLanguageName)
                {
                    case "fr":
                    case "nl":
                        return _culture.TwoLetterISOLanguageName.ToUpper();
                }
                return @"EN-US";
            }
        }

        /// <summary>
        /// Sends a user an email to verify their email address.
        /// </summary>
        /// <param name="xid">The user's ID in XID</param>
        /// <param name="culture">The language to send the email in</param>
        public XidSendEmailVerificationEmailRequest(long xid, CultureInfo culture)
        {
            _xid = xid;
            _culture = culture;
        }

        protected override XElement GetRequestContents()
        {
            return new XElement(XConstants.Requests.SendEmailVerificationEmail,
                new XElement("User",
                    new XAttribute(XConstants.User.Xid, _xid),
                    new XAttribute(XConstants.Email.Language, Language)));
        }

        public override WebServiceResponse GetResponse(XDocument response)
        {
            return new XidTicketResponse(response);
        }
    }
}
