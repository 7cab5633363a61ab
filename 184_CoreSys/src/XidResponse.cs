/*
 * Data-contract result types for Xid requests: a base carrying a success flag, a message and a
 * numeric error code, and subclasses that add a user, a user-app link, a list of applications or a
 * ticket. The ERR_ constants give the meanings of ErrorCode values, and one property groups two of
 * them as server failures. The KnownType attributes let a data contract serializer accept the
 * listed types in place of the declared ones when reading these objects.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Core.Sys
{
    [DataContract]
    public class XidResponse
    {
        #region Constant properties

        /// <summary>
        /// ErrorCode holds one of these; -1 and ERR_UNKNOWN_EXCEPTION (13) are the two
        /// XIDServerNotFunctioningProperly checks, and the rest run from 1 to 41 without gaps.
        /// </summary>
        public const int ERR_JALTEREL_COMMUNICATION_ERROR = -1;
        public const int ERR_INTERNAL_XMLWRITER_ERROR = 1;
        public const int ERR_INVALID_XML_FORMAT = 2;
        public const int ERR_UNABLE_TO_CREATE_USER = 3;
        public const int ERR_UNABLE_TO_UPDATE_USER = 4;
        public const int ERR_UNABLE_TO_CREATE_USER_APP = 5;
        public const int ERR_UNABLE_TO_UPDATE_USER_APP = 6;
        public const int ERR_USER_NOT_FOUND = 7;
        public const int ERR_NO_APP_FOUND = 8;
        public const int ERR_USER_ALREADY_EXISTS = 9;
        public const int ERR_DATABASE_ERROR = 10;
        public const int ERR_INVALID_REQUEST = 11;
        public const int ERR_XML_PARSE = 12;
        public const int ERR_UNKNOWN_EXCEPTION = 13;
        public const int ERR_INVALID_AUTHORIZATION_HASH = 14;
        public const int ERR_INVALID_NUMBER_OF_CHILD_XML_ELEMENTS = 15;
        public const int ERR_INVALID_REQUEST_SOURCE = 16;
        public const int ERR_MISSING_REQUIRED_DATA = 17;
        public const int ERR_MULTIPLE_USERS_MATCH = 18;
        public const int ERR_INVALID_USER_ID = 19;
        public const int ERR_INVALID_APP_ID = 20;
        public const int ERR_USER_APP_ALREADY_EXISTS = 21;
        public const int ERR_INVALID_LOGIN_OR_PASSWORD = 22;
        public const int ERR_NO_APPS_FOUND = 23;
        public const int ERR_LOGIN_CREDENTIAL_CHECK_ERROR = 24;
        public const int ERR_PASSWORD_ERROR = 25;
        public const int ERR_INVALID_XML_REQUEST = 26;
        public const int ERR_INVALID_INPUT_VALUE = 27;
        public const int ERR_ADDRESS_ID_DOESNT_BELONG_TO_USER = 28;
        public const int ERR_REQUEST_TYPE_NOT_AVAILABLE = 29;
        public const int ERR_LOGIN_EXCEEDED_MAX_FAIL_ATTEMPTS = 30;
        public const int ERR_INVALID_USERAPP_ID = 31;
        public const int ERR_EMAIL_ADDRESS_ALREADY_USED = 32;
        public const int ERR_USER_ACCOUNT_LOCKED = 33;
        public const int ERR_INVALID_TICKET = 34;
        public const int ERR_INVALID_STATUS = 35;
        public const int ERR_PASSWORD_DOESNT_MEET_REQUIREMENTS = 36;
        public const int ERR_PASSWORD_USED_IN_PAST_FIVE = 37;
        public const int ERR_PASSWORD_PREVIOUSLY_USED_TODAY = 38;
        public const int ERR_INVALID_SECURITY_TIER = 39;
        public const int ERR_PASSWORD_EXPIRED = 40;
        public const int ERR_PASSWORD_EXPIRING = 41;
        #endregion

        #region Properties

        [DataMember]
        public bool Success { get; set; }
        [DataMember]
        public string Message { get; set; }
        /// <summary>
        /// Defaults to 0, which matches none of the ERR_ constants.
        /// </summary>
        [DataMember]
        public int ErrorCode { get; set; }

        #endregion

        // this property will return true if the server failed, despite the value of Success
        public bool XIDServerNotFunctioningProperly
        {
            get
            {
                return ErrorCode == ERR_JALTEREL_COMMUNICATION_ERROR || ErrorCode == ERR_UNKNOWN_EXCEPTION;
            }
        }

    }

    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class XidResponseWithUserApp : XidResponse
    {
        [DataMember]
        public XidUserApp UserApp { get; set; }

    }

    [DataContract]
    public class XidResponseWithUser : XidResponse
    {
        [DataMember]
        public XidUser User { get; set; }

        /// <summary>
        /// The as-cast returns null when User is null or a plain XidUser rather than an
        /// XidFullUser, so callers must check the result.
        /// </summary>
        public XidFullUser GetFullUser()
        {
            return User as XidFullUser;
        }
    }

    [KnownType(typeof(XidResponseWithUser))]
    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class CreateUserResponse : XidResponseWithUser
    {

    }

    [KnownType(typeof(XidResponseWithUser))]
    [DataContract]
    [KnownType(typeof(XidResponse))]
    public class UpdateUserResponse : XidResponseWithUser
    {

    }

    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class CreateAppUserResponse : XidResponse
    {

    }

    [KnownType(typeof(XidResponse))]
    [KnownType(typeof(XidResponseWithUser))]
    [KnownType(typeof(XidUser))]
    [DataContract]
    public class AuthorizeUserResponse : XidResponseWithUser
    {
        /// <summary>
        /// A response built here reads DaysUntilPasswordExpiration as -1 until assigned; data
        /// contract deserialization does not run constructors, so a deserialized response lacking
        /// that member holds 0 instead.
        /// </summary>
        public AuthorizeUserResponse()
        {
            DaysUntilPasswordExpiration = -1;
            FailedLoginTries = 0;
        }

        [DataMember]
        public int DaysUntilPasswordExpiration { get; set; }

        [DataMember]
        public int FailedLoginTries { get; set; }

        [DataMember]
        public string Ticket { get; set; }
    }

    [KnownType(typeof(XidResponse))]

    [DataContract]
    public class UserLookupResponse : XidResponseWithUser
    {

    }

    [KnownType(typeof(XidApplication))]
    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class XidResponseWithApps : XidResponse
    {
        /// <summary>
        /// Objects built in code start with an empty list; a deserialized instance gets only what
        /// the data carried, since the constructor is not run then.
        /// </summary>
        public XidResponseWithApps()
        {
            Apps = new List<XidApplication>();
        }
        [DataMember]
        public List<XidApplication> Apps { get; set; }
    }

    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class AppLookupResponse : XidResponse
    {

    }

    [KnownType(typeof(XidResponse))]
    [DataContract]
    public class CreateTicketResponse : XidResponse
    {
        [DataMember]
        public string Ticket { get; set; }
    }
}
