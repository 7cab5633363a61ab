using System;
using System.Linq;
using System.Xml.Linq;
using Fendanex.Services.Xid.Models.Requests;

namespace Fendanex.Services.Xid.Models.Responses
{
    /// <summary>
    /// A user's basic information, plus some extra (for authentication)
    /// </summary>
    public class XidAuthenticatedUserResponse : XidUserResponse
    {
        /// <summary>
        /// The number of days the user has until they need to change 
        /// their password (only when <see cref="XidResponse.Error"/> contains
        /// a <see cref="XidResponseErrorCode.PasswordExpiring"/> error code)
        /// </summary>
        public int? DaysUntilPasswordExpiration { get; private set; }

        /// <summary>
        /// The number of failed login attempts, as tracked by XID
        /// </summary>
        public long? FailedLoginAttempts { get; private set; }

        /// <summary>
        /// A ticket that can be used to authenticate the user using <see cref="XidAuthenticateTicketRequest"/>
        /// (as opposed to using their username/password through <see cref="XidAuthenticationRequest"/>)
        /// </summary>
        public string Ticket { get; private set; }

        public XidAuthenticatedUserResponse(XDocument response)
            : base(response)
        {
            ExtractDaysUntilPasswordExpiration();
            ExtractFailedLoginAttempts();
            ExtractTicket();
        }

        /// <summary>
        /// Fills the value only for a PasswordExpiring error. For example, "Password expires in 7
        /// days" gives 7.
        /// </summary>
        private void ExtractDaysUntilPasswordExpiration()
        {
            if (Error == null
                || Error.Code != XidResponseErrorCode.PasswordExpiring
                || String.IsNullOrWhiteSpace(Error.Message))
            {
                return;
            }

            // Extract the last contiguous set of digits from the string
            var end = Error.Message.LastIndexOfAny(new[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' });
            var start = end;
            while (start > 0 && Char.IsDigit(Error.Message[start - 1])) --start;
            var length = 1 + end - start;

            int days;
            // A run of digits too long for an int fails TryParse, and the property stays null.
            if (start >= 0 && Int32.TryParse(Error.Message.Substring(start, length), out days))
            {
                DaysUntilPasswordExpiration = days;
            }
        }

        private void ExtractFailedLoginAttempts()
        {
            // The count is taken from the root element's "loginTrys" attribute, and only for
            // InvalidLoginOrPassword.
            if (Error == null || Error.Code != XidResponseErrorCode.InvalidLoginOrPassword || RootElement == null)
            {
                return;
            }

            var failedAttemptsAttribute = RootElement.Attribute(XConstants.Authentication.FailedLoginAttempts);
            long failedAttempts;
            if (failedAttemptsAttribute != null && Int64.TryParse(failedAttemptsAttribute.Value, out failedAttempts))
            {
                FailedLoginAttempts = failedAttempts;
            }
        }

        private void ExtractTicket()
        {
            if (ContentElement == null) return;

            // Looks at the same first child as the User parsing in the base class, and reads its
            // "ticket" attribute if there is one.
            var ticketElement = ContentElement.Elements().FirstOrDefault();
            if (ticketElement == null) return;

            var ticket = ticketElement.Attribute(XConstants.Ticket.AttributeName);
            if (ticket != null)
            {
                Ticket = ticket.Value;
            }
        }
    }
}
