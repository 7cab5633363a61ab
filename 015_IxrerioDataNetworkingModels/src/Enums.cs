namespace Ixrerio.Data.NetworkingModels
{
    public enum XidResponseCode
    {
        Success = 0,
        BadInput = 1,
        XidServerFailure = 2,
        UserNotFound = 3,
        InvalidRequest = 4,
        Failure = 5,
        UserDoesNotExist = 6,
        AlternateEmailDoesNotExist = 7,
        FailedToSendEmail = 8,
        UserAlreadyExists = 9,
        XidResponseError = 10,
    }

    public enum XidParamError
    {
        None = 0,
        InvalidEmail = 1,
        BlankFirstName = 2,
        BlankLastName = 3,
        InvalidPassword = 4,
        InvalidPhoneNumber = 5,
        BlankEmail = 6,
        BlankPassword = 7,
        BlankPhoneNumber = 8,
        EmailsDontMatch = 9,
        PasswordsDontMatch = 10,
        BlankOriginalPassword = 11,
        BlankConfirmPassword = 12,
        IncorrectPassword = 13
    }

    /// <summary>
    /// Values start at 2001 rather than 0, so a default NotificationType is not a named member.
    /// </summary>
    public enum NotificationType
    {
        SmartObject = 2001,
        ProgramUpdate = 2002,
        Instance = 2003,
        Fendanex = 2004,
        User = 2005,
        PricingTask = 2006,
        XCOItem = 2007,
        WeatherAlert = 2008,
        // Named by 103 (Ixrerio.MP.ControlCenter: the dashboard's notification icons and actions), which no version of the enum held; added at the end, no number moved.
        ALERT,
        XACT_NOTE,
        XACT_NOTE_CLOSED,
        CUSTOM_MESSAGE,
        EstimateServicesBungieUpdated,
        EstimateServicesSploUpdated,
        // Named by 037 (Ixrerio.UI.Converters: the notification foreground), which no version of the enum held; added at the end, no number moved.
        PastDueAssignment,
        TaskProgress
    }

    /// <summary>
    /// Members after New take implicit values, so Read is 1 and Dismissed is 2; reordering them
    /// changes stored or exchanged numbers.
    /// </summary>
    public enum NotificationStatus
    {
        New = 0,
        Read,
        Dismissed,
        // Named by 281 (Shared's notifications), which no version of the enum held; added at the end, no number moved.
        NewAndUnregistered,
        Unread,
        Cleared,
        // Named by 103 (Ixrerio.MP.ControlCenter: the dashboard's notification list and history), which no version of the enum held; added at the end, no number moved.
        Pending,
        Actioned,
        Complete,
        NotActionable,
        Processed,
        Unprocessed,
        // Named by 037 (Ixrerio.UI.Converters: the notification status foreground), which no version of the enum held; added at the end, no number moved.
        Overdue,
        Archived
    }

    public enum TypeOfLossFilterStatus
    {
        Success = 0,
        NotFound = 1
    }

    /// <summary>
    /// No explicit values, so G0, G1 and G2 are 0, 1 and 2 by declaration order.
    /// </summary>
    public enum Region
    {
        G0,
        G1,
        G2
    }

    /// <summary>
    /// Success is not zero here: it sits at 10 because members take implicit sequential values, so
    /// inserting or reordering any member above it renumbers Success and everything after it.
    /// </summary>
    public enum LoginState
    {
        Failure = 0,
        BadInput,
        UserDoesNotExist,
        IncorrectPassword,
        FendanexIdNeedsEmailVerification,
        XidIsZero,
        XidServerNotFunctioning,
        PasswordComplexityNotMet,
        PasswordExpired,
        ExceededMaximumLoginAttempts,
        Success,
        ElevatedCredentialDoesntExist,
        LordeVexCredentialDoesntExist,
        InvalidIpRange,
        FailedToGetXidLock,
        AvailableLicenseExceeded,
        LatchExpired,
        AccountDisabled,
        LockedOut,
        NoInstanceFound,
        SoftwareUpdateNeeded,
        // Named by 281 (Shared's sign-in) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        OK = Success,
        LoggedIn = Success,
        LogInFailed = Failure,
        PasswordIncorrect = IncorrectPassword,
        UserNameNotFound = UserDoesNotExist,
        FendanexIDNeedsEmailVerification = FendanexIdNeedsEmailVerification,
        XIDIsZero = XidIsZero,
        XIDServerNotFunctioning = XidServerNotFunctioning,
        ExceededMaxLoginAttempts = ExceededMaximumLoginAttempts,
        InvalidIPRange = InvalidIpRange,
        FailedToGetXIDLock = FailedToGetXidLock,
        AvailableLicensesExceeded = AvailableLicenseExceeded,
        NewerVersionRequired = SoftwareUpdateNeeded,
        CompanyAccountDisabled = AccountDisabled,
        // Named by 281 (Shared's sign-in), which no version of the enum held; added at the end, no number moved.
        None = SoftwareUpdateNeeded + 1,
        OnlineInstanceRequired,
        CompanyTermDateExpired,
        NoSubExpiredOnDateUNUSED,
        PasswordIncorrectUNUSED,
        UserNameNotFoundUNUSED,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        NoProductionVersions,
    }
}
