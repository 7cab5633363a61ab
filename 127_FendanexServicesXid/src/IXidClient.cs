using System.Globalization;
using Fendanex.Services.Xid.Models;
using Fendanex.Services.Xid.Models.Exceptions;
using Fendanex.Services.Xid.Models.Responses;

namespace Fendanex.Services.Xid
{
    /// <summary>
    /// Every member maps to one request to the identity service, and implementations may throw the
    /// exceptions documented on AuthenticateUser.
    /// </summary>
    public interface IXidClient
    {
        /// <summary>
        /// Authenticates a new user
        /// </summary>
        /// <param name="username">Username to authenticate user against</param>
        /// <param name="password">Password to authenticate user against</param>
        /// <returns>Authenticated User</returns>
        /// <exception cref="XidApiException">Application error occurred in XIDService.</exception>
        /// <exception cref="XidAuthenticationException">Authentication error occurred.</exception>
        /// <exception cref="Fendanex.Services.Models.WebServiceErrorException">Error occurred attempting to reach the service.</exception>
        XidAuthenticatedUserResponse AuthenticateUser(string username, string password);

        /// <summary>
        /// Authenticates the user using the given ticket
        /// </summary>
        /// <param name="ticket">Ticket to authenticate against</param>
        /// <returns>Authenticated User</returns>
        XidAuthenticatedUserResponse AuthenticateTicket(XidTicket ticket);


        /// <summary>
        /// Authenticates the user using the given ticket
        /// </summary>
        /// <param name="ticket">Ticket to authenticate against</param>
        /// <returns>Authenticated User</returns>
        XidAuthenticatedUserResponse AuthenticateTicket(string ticket);

        /// <summary>
        /// Performs a user lookup against the given username
        /// </summary>
        /// <param name="username">Username of the user</param>
        /// <returns>User found by the lookup</returns>
        XidUserResponse UserLookup(string username);

        /// <summary>
        /// Performs a user lookup against the given xid
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <returns>User found by the lookup</returns>
        XidUserResponse UserLookup(long xid);

        /// <summary>
        /// Performs a user lookup against the given xid
        /// </summary>
        /// <param name="xidUser">XID of the user</param>
        /// <returns>User found by the lookup</returns>
        XidUserResponse UserLookup(XidUser xidUser);

        /// <summary>
        /// Creates a new user with the given data
        /// </summary>
        /// <param name="user">User to be created</param>
        /// <returns>Created user and token</returns>
        XidUserResponse CreateUser(XidFullUser user);

        /// <summary>
        /// Creates a new user with data faked from the given username
        /// </summary>
        /// <param name="username">Username of the user to create</param>
        /// <returns>Created user</returns>
        XidUserResponse CreatePlaceholderUser(string username);

        /// <summary>
        /// Updates the user with the data contained in the given user
        /// </summary>
        /// <param name="user">User to update and with what data</param>
        /// <returns>User and token</returns>
        XidUserResponse UpdateUser(XidFullUser user);

        /// <summary>
        /// Creates an application for a user
        /// </summary>
        /// <param name="userApplication">The user application data to create</param>
        /// <returns>Created application</returns>
        XidUserApplicationResponse CreateUserApplication(XidUserApplication userApplication);

        /// <summary>
        /// Updates the data of a given user application
        /// </summary>
        /// <param name="userApplication">The user application data to update</param>
        /// <returns>Updated user application</returns>
        XidUserApplicationResponse UpdateUserApplication(XidUserApplication userApplication);

        /// <summary>
        /// For the given user, Creates a new ticket that never expires
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <returns>Created ticket</returns>
        XidTicketResponse CreateTicket(long xid);

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to reset a password for the user
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <returns>Created ticket</returns>
        XidTicketResponse CreatePasswordResetTicket(long xid);

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to reset a password for the user and sends the email
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <param name="culture">Culture to use when sending the email</param>
        /// <param name="useEmail2">Whether to send to xid user email or xid user email2</param>
        /// <returns>Created ticket</returns>
        XidTicketResponse SendPasswordResetEmail(long xid, CultureInfo culture, bool useEmail2 = false);

        /// <summary>
        /// For the given user, Creates a new ticket that can be used to verify an email for the user and sends the email
        /// </summary>
        /// <param name="xid">XID of the user</param>
        /// <param name="culture">Culture to use when sending the email</param>
        /// <returns>Created ticket</returns>
        XidTicketResponse SendEmailVerificationEmail(long xid, CultureInfo culture);
    }
}
