/*
 * Defines the data-contract replies of the Xid service. An abstract base adds an error record to
 * the shared web service response, and two subclasses add a payload: one carries a full user and
 * the other a ticket. The error record pairs a numeric code from the enum below with a message
 * string.
 */
using System.Runtime.Serialization;

namespace Fendanex.Services.Xid.Models.Responses
{


    /// <summary>
    /// Is abstract, so a reply is always one of the concrete subclasses, each carrying this Error
    /// next to its own payload field.
    /// </summary>
    [DataContract]
    public abstract class XidResponse : Fendanex.Services.Models.WebServiceResponse
    {
        [DataMember]
        public readonly XidResponseError Error;
    }
    [DataContract]
    public class XidUserResponse : XidResponse
    {
        [DataMember]
        public readonly XidFullUser User;
    }
    [DataContract]
    public class XidTicketResponse : XidResponse
    {
        [DataMember]
        public readonly XidTicket Ticket;
    }



    [DataContract]
    public class XidResponseError
    {
        [DataMember]
        public readonly XidResponseErrorCode Code;
        [DataMember]
        public readonly string Message;
    }
    /// <summary>
    /// Values count up by one from the explicit 1, so InvalidXmlFormat is 2 and PasswordExpiring is
    /// 41. No member holds 42, and the last member is pinned to 43.
    /// </summary>
    public enum XidResponseErrorCode
    {
        /// <summary>
        /// This is the only negative code. A Code field left at its default holds 0, which matches
        /// no member.
        /// </summary>
        ServiceCommunicationError = -1,
        InternalXmlwriterError = 1,
        InvalidXmlFormat,
        UnableToCreateUser,
        UnableToUpdateUser,
        UnableToCreateUserApp,
        UnableToUpdateUserApp,
        UserNotFound,
        NoAppFound,
        UserAlreadyExists,
        DatabaseError,
        InvalidRequest,
        XmlParse,
        UnknownException,
        InvalidAuthorizationHash,
        InvalidNumberOfChildXmlElements,
        InvalidRequestSource,
        MissingRequiredData,
        MultipleUsersMatch,
        InvalidUserId,
        InvalidAppId,
        UserAppAlreadyExists,
        InvalidLoginOrPassword,
        NoAppsFound,
        LoginCredentialCheckError,
        PasswordError,
        InvalidXmlRequest,
        InvalidInputValue,
        AddressIdDoesntBelongToUser,
        RequestTypeNotAvailable,
        LoginExceededMaxFailAttempts,
        InvalidUserAppId,
        EmailAddressAlreadyUsed,
        UserAccountLocked,
        InvalidTicket,
        InvalidStatus,
        PasswordDoesntMeetRequirements,
        PasswordUsedInPastFive,
        PasswordPreviouslyUsedToday,
        InvalidSecurityTier,
        PasswordExpired,
        PasswordExpiring,
        LoginExceededMaxFailAttemptsMustResetPassword = 43
    }
}
