/*
 * Names the numeric error codes that Xid responses carry. Each member has an explicit integer
 * value, so casting a received number to this enum gives the matching name. Numbers with no member
 * still cast, but give unnamed values.
 */
namespace Fendanex.Services.Xid.Models.Responses
{
    /// <summary>
    /// No member has the value 0, so default(XidResponseErrorCode) and any uninitialized field of
    /// this type hold an unnamed value.
    /// </summary>
    public enum XidResponseErrorCode
    {
        /// <summary>
        /// This is the only negative code, kept apart from the positive run that starts at 1.
        /// </summary>
        ServiceCommunicationError = -1,
        InternalXmlwriterError = 1,
        InvalidXmlFormat = 2,
        UnableToCreateUser = 3,
        UnableToUpdateUser = 4,
        UnableToCreateUserApp = 5,
        UnableToUpdateUserApp = 6,
        UserNotFound = 7,
        NoAppFound = 8,
        UserAlreadyExists = 9,
        DatabaseError = 10,
        InvalidRequest = 11,
        XmlParse = 12,
        UnknownException = 13,
        InvalidAuthorizationHash = 14,
        InvalidNumberOfChildXmlElements = 15,
        InvalidRequestSource = 16,
        MissingRequiredData = 17,
        MultipleUsersMatch = 18,
        InvalidUserId = 19,
        InvalidAppId = 20,
        UserAppAlreadyExists = 21,
        InvalidLoginOrPassword = 22,
        NoAppsFound = 23,
        LoginCredentialCheckError = 24,
        PasswordError = 25,
        InvalidXmlRequest = 26,
        InvalidInputValue = 27,
        AddressIdDoesntBelongToUser = 28,
        RequestTypeNotAvailable = 29,
        LoginExceededMaxFailAttempts = 30,
        InvalidUserAppId = 31,
        EmailAddressAlreadyUsed = 32,
        UserAccountLocked = 33,
        InvalidTicket = 34,
        InvalidStatus = 35,
        PasswordDoesntMeetRequirements = 36,
        PasswordUsedInPastFive = 37,
        PasswordPreviouslyUsedToday = 38,
        InvalidSecurityTier = 39,
        PasswordExpired = 40,
        PasswordExpiring = 41,
        /// <summary>
        /// The value 42 has no member, so casting 42 gives an unnamed value and Enum.IsDefined
        /// returns false for it.
        /// </summary>
        LoginExceededMaxFailAttemptsMustResetPassword = 43
    }
}
