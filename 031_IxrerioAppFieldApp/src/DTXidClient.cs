/*
 * Wraps each overridden XidClient call in a handler that swallows any exception and returns a
 * response built from a null XDocument instead. Callers of these methods therefore receive a
 * response object rather than an exception. This covers user authentication, the three user
 * lookups, user and placeholder creation, user-application updates and ticket creation. Every
 * override delegates straight to the base implementation and adds nothing when it succeeds.
 */
using Core.Busi;
using System;
using System.Xml.Linq;
using Fendanex.Services;
using Fendanex.Services.Xid;
using Fendanex.Services.Xid.Models;
using Fendanex.Services.Xid.Models.Responses;

namespace Ixrerio.App.FieldApp
{
    /// <summary>
    /// Add try catch block to avoid XIDClient throwing XMLException when the service returns an Invalid Token exception
    /// </summary>
    public class DTXidClient : XidClient
    {
        /// <summary>
        /// Passes the configuration straight to XidClient; no state of its own is kept.
        /// </summary>
        public DTXidClient(IContextConfiguration contextConfiguration) : base(contextConfiguration) { }

        public override XidAuthenticatedUserResponse AuthenticateUser(string username, string password)
        {
            try
            {
                // Any exception type is caught here, not only XML parsing errors, and the
                // exception itself is discarded.
                return base.AuthenticateUser(username, password);
            }
            catch (Exception)
            {
                // default(XDocument) is null, so the returned response is constructed around no
                // document at all.
                return new XidAuthenticatedUserResponse(default(XDocument));
            }
        }

        public override XidUserResponse UserLookup(string username)
        {
            try
            {
                // Same pattern for the lookup by user name; the numeric-id and XidUser overloads
                // below follow it too.
                return base.UserLookup(username);
            }
            catch (Exception)
            {
                return new XidUserResponse(default(XDocument));
            }
        }

        public override XidUserResponse UserLookup(long xid)
        {
            try
            {
                return base.UserLookup(xid);
            }
            catch (Exception)
            {
                return new XidUserResponse(default(XDocument));
            }
        }

        public override XidUserResponse UserLookup(XidUser xidUser)
        {
            try
            {
                return base.UserLookup(xidUser);
            }
            catch (Exception)
            {
                return new XidUserResponse(default(XDocument));
            }
        }

        public override XidUserResponse CreateUser(XidFullUser user)
        {
            try
            {
                // A failed creation surfaces as a response over a null document, with the original
                // exception's type and message not passed on.
                return base.CreateUser(user);
            }
            catch (Exception)
            {
                return new XidUserResponse(default(XDocument));
            }
        }

        public override XidUserResponse CreatePlaceholderUser(string username)
        {
            try
            {
                return base.CreatePlaceholderUser(username);
            }
            catch (Exception)
            {
                return new XidUserResponse(default(XDocument));
            }
        }

        public override XidUserApplicationResponse UpdateUserApplication(XidUserApplication userApplication)
        {
            try
            {
                // Failures in the base update are converted into an application response over a
                // null document.
                return base.UpdateUserApplication(userApplication);
            }
            catch (Exception)
            {
                return new XidUserApplicationResponse(default(XDocument));
            }
        }

        public override XidTicketResponse CreateTicket(long xid)
        {
            try
            {
                // Ticket creation follows the same rule; nothing from the caught exception reaches
                // the caller.
                return base.CreateTicket(xid);
            }
            catch (Exception)
            {
                return new XidTicketResponse(default(XDocument));
            }
        }
    }
}
