namespace Ixrerio.Data.NetworkingModels
{
    /// <summary>
    /// Codes go in blocks of a hundred by area: 100 system, 200 user, 300 Xid, 500 Xactnet, 600
    /// price list, 700 project, 800 assignment, 900 XSS, 1000 general.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// Zero means success; any other value is an error.
        /// </summary>
        NoError = 0,

        //System level error codes
        SoftwareOutOfDate = 100,
        /// <summary>
        /// The numbers are exchanged with the server, so changing any value breaks matching on the
        /// other side.
        /// </summary>
        PasswordExpired = 101,
        PasswordComplexityNotMet = 102,
        IncorrectPassword = 103,
        MaximumLoginAttempts = 104,
        AccountLocked = 105,
        InsufficientPrivileges = 106,
        AvailableLicensesExceeded = 107,
        LoginFailure = 108,
        InvalidIPRange = 109,

        InvalidUser = 200,
        UserDoesNotExist = 201,

        XidUserDoesNotExist = 300,
        XidIsZero = 301,
        FendanexIdNeedsEmailVerification = 302,
        XidServerFailure = 303,
        XidResponseError = 304,
        FailedToSendEmail = 305,
        XidUserAlreadyExists = 306,

        NoInstanceFound = 400,

        MissingHeaderFile = 500,
        XactNetAddressNotRegistered = 501,
        XactNetCommunicationError = 502,
        XactNetMFNError = 503,
        XactNetAddressAlreadyRegistered = 504,

        NoPricelistItems = 600,
        PricelistNotFound = 601,
        PricelistRequested = 602,
        CheckpointPriceListRequired = 603,
        CheckpointPriceListNotFound = 604,
        PricelistLoadFailed = 605,
        TranslationDocDoesNotExists = 606,

        ProjectRenameError = 700,
        ProjectNotFound = 701,
        ProjectCheckedOutStatusReleased = 702,
        ProjectLoadFailed = 703,
        ProjectSaveFailed = 704,
        ProjectNotAnAssignment = 705,
        ProjectDeleteFailed = 706,
        ProjectOwnershipError = 707,
        ProjectStatusClosed = 708,
        ProjectStatusLockBroken = 709,
        ProjectStatusComplete = 710,
        ProjectFilterLoadFailed = 711,
        ProjectFilterUpdateFailed = 712,
        RoofMeasurementRequestFailed = 713,
        AttachmentAddFailed = 714,
        ThumbnailCreateFailed = 715,
        SupplementalInfoNeeded = 716,
        ProjectUploadFailed = 717,
        ProjectExistsInDifferentInstance = 718,
        ProjectIdUpdated = 719,
        ProjectStatusReassigned = 720,

        AssignmentNotFound = 800,
        AssignmentAlreadyAccepted = 801,
        AssignmentUnableToRetrieve = 802,
        CompletedAssignmentDeleteError = 803,
        PendingAssignmentDeleteError = 804,
        InvalidRejectReason = 805,

        XSSUploadFailed = 900,
        XSSCredentialNotFound = 901,
        XSSError = 902,

        SystemError = 1000,
        InvalidInput = 1001,
        /// <summary>
        /// The 1000 block covers general failures that are not tied to one area.
        /// </summary>
        DuplicateError = 1002,
        Timeout = 1003,
        NotFound = 1004,
        DeserializationError = 1005,
        SerializationError = 1006,

        SmartObjectNotFound = 1100,
        SmartObjectAcceptFailed = 1101,
        SmartObjectCreationFailed = 1102,
        SmartObjectRejectionFailed = 1103,

        FileIOFailed = 1200,
        FileZipFailed = 1201,
        FileNotExists = 1202,

        WriteLockFailure = 1300,
        ReadLockFailure = 1301,

        /// <summary>
        /// The 2000 block covers controller, profile settings and archive errors.
        /// </summary>
        MultipleControllersFound = 2000,
        ProfileSettingsNotFound = 2001,
        ArchiveValuationFailed = 2002,

        // Named by 260, 262 and 039, which no version of the enum held; added at the end, no number moved.
        // No error code given: the same value as NoError.
        None = NoError,
        // Named by 281 (Shared's ProjectStatusModel: a throttled project lock counts as an ownership change), which no
        // version of the enum held; added at the end, no number moved.
        LockTrottled = 2003,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Ixrerio_EstimateProcess_LockException = 2004,
    }
}
