using System.Globalization;
using Fendanex.Services.Xid.Models;
using Fendanex.Services.Xid.Models.Exceptions;
using Fendanex.Services.Xid.Models.Requests;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid
{
    /// <summary>
    /// Each call opens its own WebServiceContext and disposes it before returning, so the client
    /// holds only the configuration and can be shared across callers without shared per-request
    /// state.
    /// </summary>
    public class XidClient : IXidClient
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced, so every request from one client
        /// instance uses the same configuration.
        /// </summary>
        readonly IContextConfiguration _contextConfiguration;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="contextConfiguration">Client configuration to use for requests and responses</param>
        public XidClient(IContextConfiguration contextConfiguration)
        {
            // The configuration is stored as given with no null check, so a null here only
            // surfaces when the first request builds a WebServiceContext.
            _contextConfiguration = contextConfiguration;
        }

        /// <summary>
        /// Authenticates a new user
        /// </summary>
        /// <param name="username">Username to authenticate user against</param>
        /// <param name="password">Password to authenticate user against</param>
        /// <returns>Authenticated User</returns>
        /// <exception cref="XidApiException">Application error occurred in XIDService.</exception>
        /// <exception cref="XidAuthenticationException">Authentication error occurred.</exception>
        /// <exception cref="Fendanex.Services.Models.WebServiceErrorException">Error occurred attempting to reach the service.</exception>
        public virtual XidAuthenticatedUserResponse AuthenticateUser(string username, string password)
        {
            // The using block disposes the context even when SendRequest throws, so the exceptions
            // listed above reach the caller with the context already released.
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // The return sits inside the using block, so the response is read before the
                // context is disposed.
                return context.SendRequest<XidAuthenticatedUserResponse>(
                    new XidAuthenticationRequest(username, password));
            }
        }

        /// <summary>
        /// Authenticates the user using the given ticket
        /// </summary>
        /// <param name="ticket">Ticket to authenticate against</param>
        /// <returns>Authenticated User</returns>
        public virtual XidAuthenticatedUserResponse AuthenticateTicket(XidTicket ticket)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // Members are virtual so a test double or subclass can replace a single call
                // without reaching the service.
                return context.SendRequest<XidAuthenticatedUserResponse>(new XidAuthenticateTicketRequest(ticket));
            }
        }

        /// <summary>
        /// Authenticates the user using the given ticket
        /// </summary>
        /// <param name="ticket">Ticket to authenticate against</param>
        /// <returns>Authenticated User</returns>
        public virtual XidAuthenticatedUserResponse AuthenticateTicket(string ticket)
        {
            // The string overload wraps the text in an XidTicket and delegates, so an override of
            // the XidTicket overload also changes this path, and a null string is passed through
            // as the Ticket value.
            return AuthenticateTicket(new XidTicket {Ticket = ticket});
        }

        /// <summary>
        /// Performs a user lookup against the given username
        /// </summary>
        /// <param name="username">Username of the user</param>
        /// <returns>User found by the lookup</returns>
        public virtual XidUserResponse UserLookup(string username)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // Username, long xid and XidUser lookups share one request type and differ only in
                // the constructor overload used.
                return context.SendRequest<XidUserResponse>(new XidUserLookupRequest(username));
            }
        }

        /// <summary>
        /// Performs a user lookup against the given xid
        /// </summary>
        /// <param name="xid">xid of the user</param>
        /// <returns>User found by the lookup</returns>
        public virtual XidUserResponse UserLookup(long xid)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // The xid overload takes a long, so a caller passing an int picks this overload
                // rather than the username one.
                return context.SendRequest<XidUserResponse>(new XidUserLookupRequest(xid));
            }
        }

        /// <summary>
        /// Performs a user lookup against the given xid user
        /// </summary>
        /// <param name="xidUser">xid of the user</param>
        /// <returns>User found by the lookup</returns>
        public virtual XidUserResponse UserLookup(XidUser xidUser)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // This sends a lookup built from the XidUser passed in, and returns a fresh
                // XidUserResponse rather than updating that object.
                return context.SendRequest<XidUserResponse>(new XidUserLookupRequest(xidUser));
            }
        }

        /// <summary>
        /// Creates a new user with the given data
        /// </summary>
        /// <param name="user">User to be created</param>
        /// <returns>Created user and token</returns>
        public virtual XidUserResponse CreateUser(XidFullUser user)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // Uses the same request type as CreatePlaceholderUser, and the XidFullUser
                // overload is the one that supplies the user's data.
                return context.SendRequest<XidUserResponse>(new XidCreateUserRequest(user));
            }
        }

        /// <summary>
        /// Creates a new user with data faked from the given username
        /// </summary>
        /// <param name="username">Username of the user to create</param>
        /// <returns>Created user and token</returns>
        public virtual XidUserResponse CreatePlaceholderUser(string username)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // The string overload of XidCreateUserRequest is the one used for placeholder
                // users, and only the username is supplied here.
                return context.SendRequest<XidUserResponse>(new XidCreateUserRequest(username));
            }
        }

        /// <summary>
        /// Updates the user with the data contained in the given user
        /// </summary>
        /// <param name="user">User to update and with what data</param>
        /// <returns>User and token</returns>
        public virtual XidUserResponse UpdateUser(XidFullUser user)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // UpdateUser answers with the same XidUserResponse type as CreateUser, so callers
                // can handle both results the same way.
                return context.SendRequest<XidUserResponse>(new XidUpdateUserRequest(user));
            }
        }

        /// <summary>
        /// Creates an application for a user
        /// </summary>
        /// <param name="userApplication">The user application data to create</param>
        /// <returns>Created application</returns>
        public virtual XidUserApplicationResponse CreateUserApplication(XidUserApplication userApplication)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // Create and update of an application share XidUserApplication as input and
                // XidUserApplicationResponse as output, and differ only in the request type sent.
                return context.SendRequest<XidUserApplicationResponse>(
                    new XidCreateUserApplicationRequest(userApplication));
            }
        }

        /// <summary>
        /// Updates the data of a given user application
        /// </summary>
        /// <param name="userApplication">The user application data to update</param>
        /// <returns>Updated user application</returns>
        public virtual XidUserApplicationResponse UpdateUserApplication(XidUserApplication userApplication)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                return context.SendRequest<XidUserApplicationResponse>(
                    new XidUpdateUserApplicationRequest(userApplication));
            }
        }

        /// <summary>
        /// For the given user, Creates a new ticket that never expires
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <returns>Created ticket</returns>
        public virtual XidTicketResponse CreateTicket(long xid)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // CreateTicket and CreatePasswordResetTicket both return XidTicketResponse, so the
                // type alone does not show which kind of ticket came back.
                return context.SendRequest<XidTicketResponse>(new XidCreateTicketRequest(xid));
            }
        }

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to reset a password for the user
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <returns>Created ticket</returns>
        public virtual XidTicketResponse CreatePasswordResetTicket(long xid)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // This only issues the reset ticket and sends no email. SendPasswordResetEmail
                // issues a ticket and sends the email in one request.
                return context.SendRequest<XidTicketResponse>(new XidCreatePasswordResetTicketRequest(xid));
            }
        }

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to reset a password for the user and sends the email
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <param name="culture">Culture to use when sending the email</param>
        /// <param name="useEmail2">Whether to send to xid user email or xid user email2</param>
        /// <returns>Created ticket</returns>
        public virtual XidTicketResponse SendPasswordResetEmail(long xid, CultureInfo culture, bool useEmail2 = false)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // The culture and useEmail2 are passed on unchanged, and with useEmail2 left at
                // its default of false the email goes to the user's primary address.
                return context.SendRequest<XidTicketResponse>(
                    new XidSendPasswordResetEmailRequest(xid, culture, useEmail2));
            }
        }

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to verify an email for the user and sends the email
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <param name="culture">Culture to use when sending the email</param>
        /// <returns>Created ticket</returns>
        public virtual XidTicketResponse SendEmailVerificationEmail(long xid, CultureInfo culture)
        {
            using (var context = new WebServiceContext(_contextConfiguration))
            {
                // Unlike the password reset email, this takes no choice of address.
                return context.SendRequest<XidTicketResponse>(new XidSendEmailVerificationEmailRequest(xid, culture));
            }
        }
    }
}
