/*
 * Holds the element and attribute names that the XID model classes use to build and read the
 * service's XML, grouped by the element they belong to. Request classes use the Requests names as
 * wrapper elements, and XidRequest and XidResponse pass RootElement to their base classes. The
 * model classes reference the nested names in their XmlRoot, XmlAttribute and XmlArray attributes,
 * so changing a value here changes the XML written and expected for every type that uses it.
 */
using System;

namespace Fendanex.Services.Xid.Models
{
    /// <summary>
    /// Constants for building/reading XML for XID service xml documents
    /// 
    /// Used by both request and response model classes.
    /// </summary>
    internal static class XConstants
    {
        /// <summary>
        /// Passed as the root element name to both the request and the response base classes, so
        /// requests and responses share it.
        /// </summary>
        internal const string RootElement = "XID";

        /// <summary>
        /// Attribute names of an Address element; ElementArrayName is the wrapper XidUser uses for
        /// its list of addresses.
        /// </summary>
        internal static class Address
        {
            internal const string ElementName = "Address";
            internal const string ElementArrayName = "Addresses";
            internal const string Id = "addressid";
            internal const string Address1 = "address1";
            internal const string Address2 = "address2";
            internal const string City = "city";
            internal const string StateProvince = "state_province";
            internal const string ZipPostal = "zip_postal";
            internal const string County = "county";
            internal const string Country = "country";
            internal const string IsPrimary = "is_primary";
            internal const string Type = "address_type";
        }

        /// <summary>
        /// AttributeName must stay equal to the literal "ticket" on XidTicket.Ticket, because
        /// XidAuthenticatedUserResponse reads the attribute through this constant while XidTicket
        /// binds it by the literal.
        /// </summary>
        internal static class Ticket
        {
            internal const string ElementName = "Ticket";
            internal const string AttributeName = "ticket";
        }

        internal static class Authentication
        {
            /// <summary>
            /// Read from the response root element only when the error code is
            /// InvalidLoginOrPassword.
            /// </summary>
            internal const string FailedLoginAttempts = "loginTrys";
        }

        /// <summary>
        /// Wrapper element each request class puts around its payload, for example
        /// XidAuthenticationRequest wraps its credentials in AuthorizeUser.
        /// </summary>
        internal static class Requests
        {
            internal const string AuthenticateUser = "AuthorizeUser";
            internal const string AuthenticateTicket = "AuthorizeTicket";
            internal const string UserLookup = "UserLookup";
            internal const string CreateUser = "CreateUser";
            internal const string UpdateUser = "UpdateUser";
            internal const string CreateUserApplication = "CreateUserApp";
            internal const string UpdateUserApplication = "UpdateUserApp";
            internal const string CreateTicket = "CreateTicket";
            internal const string CreatePasswordResetTicket = "CreatePwResetTicket";
            internal const string SendPasswordResetEmail = "SendPwResetEmailRequest";
            internal const string SendEmailVerificationEmail = "SendEmailValidationEmailRequest";
        }

        /// <summary>
        /// Xid ("userid") is also the attribute XidUserApplication binds its Xid to, and
        /// XUserCredentials reuses ElementName, Username and Password.
        /// </summary>
        internal static class User
        {
            internal const string ElementName = "User";
            internal const string Xid = "userid";
            internal const string Username = "login";
            internal const string Password = "password";
            internal const string FirstName = "first_name";
            internal const string LastName = "last_name";
            internal const string PhoneNumber = "phone";
            internal const string Email = "email";
            internal const string Email2 = "email2";
            internal const string CompanyName = "company_name";
            internal const string AccountCode = "account_code";
            internal const string CompanyType = "company_type";
            internal const string SecurityQuestion = "security_question";
            internal const string SecurityAnswer = "security_answer";
            internal const string Status = "status";
            internal const string IsAccountLocked = "account_lock";
            internal const string IsEmailAuthenticated = "email_authenticated";
            internal const string SecurityTier = "pwd_level_used";
            internal const string LastLogin = "last_login";
        }

        /// <summary>
        /// Language is the attribute XidSendEmailVerificationEmailRequest adds to its User element.
        /// </summary>
        internal static class Email
        {
            internal const string Language = "email_lang";
            internal const string UseEmail2 = "email_use_secondary";
        }

        /// <summary>
        /// ElementArrayName wraps the list of these elements inside XidFullUser.
        /// </summary>
        internal static class UserApplication
        {
            internal const string ElementName = "UserApp";
            internal const string ElementArrayName = "UserApps";
            internal const string Id = "userappid";
            internal const string AppId = "appid";
            internal const string AppUserKey = "appuserkey";
            internal const string AppName = "appname";
            internal const string AppDescription = "appdesc";
            internal const string LoginUrl = "loginurl";
            /// <summary>
            /// Uses pwd_level, a different attribute from the user's pwd_level_used.
            /// </summary>
            internal const string SecurityTier = "pwd_level";
        }
    }
}
