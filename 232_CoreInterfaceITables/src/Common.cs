using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Core.Data;
using Core.Data.Enums;
using Core.Sys;
using Core.Interface.IDatabase;

namespace Core.Interface.ITables
{
    #region Enumerations
    #region ISmartObject related...
    /// <summary>
    /// SmartObjectSetEnum - The different set of SmartObjectTypeEnum values.
    /// </summary>
    public enum SmartObjectSetEnum
    {
        /// <summary>
        /// Message - The set containing Message.
        /// </summary>
        Message = 0,
        /// <summary>
        /// PriceList - Any smart object related to a price list.
        /// </summary>
        PriceList = 1,
        /// <summary>
        /// Project - The set containing project.
        /// </summary>
        Project = 2,
        /// <summary>
        /// Other - Anything left that is unknown.
        /// </summary>
        Other = 3
    }

    /// <summary>
    /// SmartObjectColumnEnum - The columns shown for smart objects.
    /// </summary>
    public enum SmartObjectColumnEnum
    {
        /// <summary>
        /// Unknown is 0, so a default-initialized column value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Send = 1,
        Type = 2,
        Box = 3,
        From = 4,
        To = 5,
        DateTime = 6,
        Size = 7,
        User = 8,
        DisplayName = 9,
        ClaimNumber = 10,
        InsuredName = 11,
        FileNumber = 12,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ComplexColumn = 13,
        // Named by 112 (Ixrerio.MP.XactNet: the grid's File column), which no version of the enum held; added at the end, no number moved.
        FileName = 14
    }

    /// <summary>
    /// SmartObjectTypeEnum - The enum for the smart objects typenames.
    /// </summary>
    public enum SmartObjectTypeEnum
    {
        /// <summary>
        /// Unknown is -1, so Assignment becomes 0 and the unnumbered members count up from there
        /// until the next explicit value. Inserting a member mid-run shifts every later value,
        /// which changes any value already stored or exchanged.
        /// </summary>
        Unknown = -1,
        Assignment,
        CompletedEstimate,
        CorrectedEstimate,
        Estimate,
        FieldEstimate,
        ReroutedEstimate,
        FeedbackEstimate,
        Message,
        PriceList,
        ReadOnlyPriceList,
        RejectItem,
        ReplaceFile,
        ReadOnlyPriceListRequest,
        PriceListRequest,
        CompanyHeaderTable,
        /// <summary>
        /// Explicit value 16 skips 15, so no member of this enum has the value 15; every member
        /// after this one counts up from 16.
        /// </summary>
        TypeOfLossTable = 16,
        ContractorTable,
        EstimatorTable,
        GroupCodeTable,
        MacroTable,
        ModelOpeningStatement,
        PriceNoteTable,
        OperatorTable,
        PropertyClaimAgreement,
        ReferenceTable,
        SynonymTable,
        UnitTypeTable,
        SketchTemplateTable,
        Worksheet,
        /// <summary>
        /// Explicit 34 leaves a gap after Worksheet; JalterelXperts follows as 35.
        /// </summary>
        JalterelProfile = 34,
        JalterelXperts,
        /// <summary>
        /// Jumps to 42; the members after it run 43 upward until ValuationAssignment resets to 55.
        /// </summary>
        AssignmentCancellation = 42,
        StandardDatabaseTransfer,
        ContractorRotationTables,
        ContractorRotationTablesRequest,
        CompletedEstimateRequest,
        UpdateApplication,
        UpdateData,
        ZipPostalCodeTable,
        ZipPostalCodeTableRequest,
        UpdateInformation,
        UpdateRequest,
        SmartUpdate,
        /// <summary>
        /// Reset to 55, so the values between UpdateRequest's and 55 stay unassigned.
        /// </summary>
        ValuationAssignment = 55,
        CompletedValuation,
        CorrectedValuation,
        Valuation,
        SmartHomesiteEstimate,
        MasterListHistory,
        CustomFile,
        EstimateDataUpdate,
        PriceListFilterTable,
        ActionItem,
        XMLDatabaseTransfer,
        /// <summary>
        /// Explicit values from here on leave single gaps (66, 68, 70, 81, 85 and so on). New
        /// members belong at the end or in a gap with an explicit value.
        /// </summary>
        StandardZipFile = 67,
        FeatureFlagUpdate = 69,
        MILUpdate = 71,
        ReportDefinition,
        ReportTemplate,
        MILCarrierDiscounts,
        SatelliteImageUpdate,
        MILReplacement,
        FieldValuation,
        CustomItemUpdate,
        TranslationDocument,
        ReferralDocument,
        SharedPriceListPortion = 82,
        SharedPriceListPortionRequest,
        SystemSetup,
        /// <summary>
        /// Explicit 86 skips 85; CoverageTable is 87.
        /// </summary>
        CompletedValuationRequest = 86,
        CoverageTable,
        CustomDocuments,
        ValCustomFile,
        XInfoUpdate,
        RequiredCustomDocument,
        RequiredCustomDocumentRequest,
        AttachedDocuments,
        ReferToXNAddress,
        ClaimSearchFile,
        Xm8PrevLossFile,
        SmartObjectZip,
        NoteTemplate,
        ScheculableResources,
        CompanyTable,
        ContactTable,
        HiddenSchedules,
        Schedules,
        PriceListFilter,
        RoofMeasurementUpdate,
        ProjMgmtTemplate, 
        UpdateLicense,
        UsageCount,
        /// <summary>
        /// Reset to 110 after UsageCount; the members that follow count up from 111.
        /// </summary>
        SoldeFenZipCodes = 110,
        SmallUpdate,
		JalterelZipCodes,
		QRRules,
		ProjMgmtResource,
		ProjMgmtSchedule,
		DataTransfer,
        XCCCreate,
        XCCInventory,
        AerialImageUpdate,
        XCCRequestForAddtionalInfo,
        XCCAdditionalInfo,
        XCCReadyForReceipts,
        XCCReceipts,
        XCCReports,
        AgencyTable,
        TagTable,
        ProcessActivityTable,
        ContentsScopeInventory,
        XmlInstanceTable,
        ContentsScopeAssignment,
        BillingData,
        CompletedEstimateResults,
        FloodReports,
	    PackOut,
        XCCEmail,
        PropertyMeasurementUpdate,
        /// <summary>
        /// Core.Sys's copy of this enum numbers VendorUpdate 141; the same number is kept here.
        /// The members after it are named by Core.Busi.SmartObjects (151) and held by no version of
        /// the enum: they start at 152, above every number Core.Sys's copy uses.
        /// </summary>
        VendorUpdate = 141,
        ProgramUpdate = 152,
        DataUpdate,
        PostDataUpdateProgramUpdate,
        PostDataUpdateSetAllCompleted,
        UpdateDataComplete,
        None,
        Download,
        ArchiveDataRequest,
        AttachmentRequest,
        Attachment,
        InstructionData,
        CombinedPhotoUpdate,
        PhotoUpdate,
        EnumUpdate,
        UserCode,
        PostMappingDataUpdate,
        MappingDataUpdate,
        MappingDataRequest,
        RemoteDataRequest,
        ReportRequest,
        SharedQueueUpdate,
        DownloadTransactionsRequest,
        EffectiveDataRequest,
        ManualTransactionsRequest,
        ManualUpdateAllTransactionsRequest,
        UpdateAllTransactionsRequest,
        UpdateTransactionsRequest,
        UpgradeTransactionsRequest,
        GlobalData,
        GlobalDataHistory,
        SetupUpdate,
        UpdateAll,
        GlobalPolicy,
        LocalPolicy,
        InstanceSetupUpdate,
        UserUpdate,
        UserProfileUpdate,
        ProfileUpdate,
        PowerPadPostingTransaction,
        PowerPadPhotoTransaction,
        DeviceRegistration,
        DeviceDataRequest,
        DeviceDataUpdate,
        LogRequest,
        DiagnosticRequest,
        AssetDataRequest,
        AssetDataUpdate,
        AssetHistoryRequest,
        DataProvMarketplaceUsage,
        CombinedVendorUpdate,
        PreviousLossRequest,
        LanneraItemsUpdate,
        CustomPriceListRequest,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        AddWinComponent,
        RemoveWinComponent,
        All,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        FileSend = 208,
        RoofMeasurementPropertyUpdate = 209,
        WebService = 210,
        // Named by 078 (Ixrerio.Busi.DataTransfer), written against another version of the enum; names no version
        // held, added at the end, no number moved.
        Estimate300 = 211,
        Estimate310 = 212,
        Estimate320 = 213,
        EstimateBackup = 214,
        Estimate340 = 215,
        Estimate350 = 216,
        Estimate360 = 217,
        Estimate370 = 218,
        Estimate380 = 219,
        PriceList300 = 220,
        RoyalityRate = 221,
        ClaimRep = 222,
        ClaimGroupCode = 223,
        PCA = 224,
        Sketch = 225,
        Xperts = 226,
        ReportTemplate4 = 227,
        Data = 228,
        ProductPackage = 229,
        CosNewDocg = 230,
        CompletedAssignment = 231,
        Style = 232,
        Request = 233,
        New = 234,
        AgencyReviewRequest = 235,
        EstimateArchive = 236,
        EstimateLowRes = 237,
        CollaborateEstimate = 238,
        FinalEstimate = 239,
        EstimateObsolete = 240,
        XmlReport = 241,
        Photo = 242,
        EstimateBundle = 243,
        Autoexec = 244,
        EstimateXml = 245,
        EstimateDoq = 246,
        Report = 247,
        PriceListObsolete = 248,
        PLFilter = 249,
        EBRCB = 250,
        NETWORK_UPDATE = 251,
        SECURE_XACAWARE = 252,
        CONTRACTS_TODO_CONFIRMATION_REGENED = 253,
        PACK_OUT_PULL_INVENTORY = 254,
        INTERFILE = 255,
        DisplayMessageObject = 256,
        SyncDevice = 257,
        AccessoryUpdate = 258,
        SmartEstimatePackingOrder = 259,
        EstimatePackingOrder = 260,
        RegularUpdate = 261,
        XMUsageCount = 262,
        BaseData = 263,
        MessageDelete = 264,
        Line = 265,
        Labor = 266,
        Equipment = 267,
        Class = 268,
        Material = 269,
        CoreXmlLine = 270,
        CoreXmlLabor = 271,
        CoreXmlEquipment = 272,
        AccountingClassImport = 273,
        Combo = 274,
        PL = 275,
        PLUpdate = 276,
        CoreClassCode = 277,
        SystemGroupCode = 278,
        SystemModelOpeningStatement = 279,
        SystemCoverage = 280,
        SystemUnitType = 281,
        SystemReportTemplate = 282,
        SystemTag = 283,
        ProfileValue = 284,
        DeleteObject = 285,
        Image = 286,
        SystemPca = 287,
        SystemPriceNote = 288,
        SystemSketch = 289,
        SystemTypeOfLoss = 290,
        V2Coeff = 291,
        V2CoeffUpdate = 292,
        V2Discount = 293,
        V2Profile = 294,
        PolicyTranslationSmartObjectType = 295,
        XactnetReferralSmartObjectType = 296,
        SharedPricelistSmartObjectType = 297,
        ZipCode = 298,
        PricelistFilterInformationSmartObjectType = 299,
        SharedData = 300,
        IOSPackOutInventoryUpdate = 301,
        ProposalAssignment = 302,
        Cancellation = 303,
        RoofResponseProperty = 304,
        ProposalCancellation = 305,
        ProcessingInstructions = 306,
        ServerToEstimator = 307,
        CollaborateSktPLRequest = 308,
        CollaborateSktPLResponse = 309,
        CollaborateAddEstimateSummary = 310,
        CollaborateTransferImages = 311,
        IOSInventoryRequestUpdate = 312,
        PJDReferral = 313,
        EstimateRequestFormCR = 314,
        XBUDDY = 315,
        XBS = 316,
        ADDL = 317,
        Images = 318,
        ImageMetaData = 319,
        XmxSignature = 320,
        InspectionAssignment = 321,
        PayLessAssignment = 322,
        PriceRequestAssignment = 323,
        MobileCellPhonePackAssignment = 324,
        NotepadOrComment = 325,
        LaunchPackOut = 326,
        LaunchXmlImport = 327,
        LaunchProjectCompletedUpdate = 328,
        LaunchJobCompletedUpdate = 329,
        AddIn = 330,
        PRICELIST = 331,
        TW_PRICELIST = 332,
        Other = 333,
        CompanyClaimRep = 334,
        File = 335,
        WorkOrder = 336,
        BaseEventTable = 337,
        GroupCodeEventTable = 338,
        MasterInspectionTemplate = 339,
        MasterVendor = 340,
        EstimateExchange = 341,
        EnterpriseFieldAssignment = 342,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        AdminAssignment = 343,
        AdminConfig = 344,
        AllApplications = 345,
        AssignmentRequest = 346,
        AssignmentUpdate = 347,
        Bill = 348,
        BillingReport = 349,
        CreateVendor = 350,
        EMGEstimate = 351,
        EMGIntegratedPrice = 352,
        EMGReinspection = 353,
        EMGSupplement = 354,
        EsMediaSync = 355,
        EstimateReference = 356,
        EstimateReverseSupplement = 357,
        EstimateRevision = 358,
        EstimateSummary = 359,
        EstimateToBeSubmitted = 360,
        Feedback = 361,
        GenericFile = 362,
        GenericReference = 363,
        Hipro = 364,
        IMatrixMessageBoard = 365,
        InstallRequestAssignment = 366,
        JobXchange = 367,
        Journal = 368,
        Mearscripts = 369,
        MearscriptsRemove = 370,
        MearscriptsUpdate = 371,
        Moisture = 372,
        NetSendControl = 373,
        Postal = 374,
        PostalEstimatorData = 375,
        PriceListChanges = 376,
        PriceListFullReplacement = 377,
        PriceListText = 378,
        ProcedureFiles = 379,
        Profile = 380,
        ProfileCodeRequest = 381,
        ProfileMethods = 382,
        ProfilePricelistPortionRequest = 383,
        ProfileReplacement = 384,
        ProjectExport = 385,
        PropertyAndCasualty = 386,
        QuickReq = 387,
        QuickRequest = 388,
        RegisterInfo = 389,
        RemoteExport = 390,
        RequestAssignment = 391,
        RequestAssignmentList = 392,
        Scope = 393,
        SharingOutgoing = 394,
        SmartTicket = 395,
        Subscription = 396,
        TypicalEstimate = 397,
        UpdatePostal = 398,
        VendorInvFilter = 399,
        ViewFile = 400,
        ViewModified = 401,
        ViewWalkThrough = 402,
        XRegisterInfo = 403,
        XactMenu = 404,
        XactNote = 405,
        Xda = 406,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Note = 407,
        // Named by 050 (Ixrerio.Rpt.DataParse: the upload package's smart objects), which no version of the enum held; added at the end, no number moved.
        AutoUpdateXact = 408,
        Corrected = 409,
        CorrectedVal = 410,
        Datacol = 411,
        From_Busn = 412,
        InternalReferral = 413,
        OutgoingCorrectedEstimate = 414,
        OutgoingCorrectedValuationEQ = 415,
        OutgoingEstimate = 416,
        OutgoingFirstEstimateCorcon = 417,
        OutgoingReferralToCCExternal = 418,
        OutgoingValuationEQ = 419,
        Regular = 420,
        RegularVal = 421,
        // Named by 112 (Ixrerio.MP.XactNet: the payment, ISO, pack-out and assignment-sheet items its boxes sort), which no
        // version of the enum held; added at the end, no number moved.
        Invoice = 422,
        ESTLV2 = 423,
        ESTLV3 = 424,
        Check = 425,
        IsoEA = 426,
        IsoJob = 427,
        IsoTransaction = 428,
        Payment = 429,
        SourceDocument = 430,
        ManuallyEntryScheduledPayment = 431,
        TransactionDeclined = 432,
        TransactionCancelled = 433,
        TransactionExpired = 434,
        TransactionRefund = 435,
        TransactionError = 436,
        GaltavexAssignment = 437,
        ProjectAttributes = 438,
        MeridianOrderPackOut = 439,
        DxBlock = 440,
        AssignmentSheet = 441,
        Accepted = 442,
        Project = 443,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Undetermined_LimitToEstimate = 444,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        SmartUIComponent = 445,
        SmartUISettingBook = 446,
        // Named by 089 (Ixrerio.UI.DataTransfer), which no version of the enum held; added at the end, no number moved.
        SmallWork = 447,
        JobReceipt = 448,
        SpecialDocument = 449,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Zip = 450,
        PriceListAndSketch = 451,
        ReassignXAVendorAcceptance = 452,
        RejectVendorAssignment = 453,
        // Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
        ServerInfo = 454,
        Inventory = 455,
        Xm8RewriteExe = 456,
        // Named by 107 (Ixrerio.App.Helper's LaunchSpecial), which no version of the enum held; added at the end, no number moved.
        DBSchema = 457
    }
    #endregion //ISmartObject related...
    #region ISmartUpdate related...
    /// <summary>
    /// ProgramUpdateTypeEnum - The enum for the SmartUpdate types.
    /// </summary>
    public enum ProgramUpdateTypeEnum
    {
        Unknown = -1,
        Info = 0,
        Program = 1,
        /// <summary>
        /// No member has value 2, so a stored 2 does not map to a named update type.
        /// </summary>
        Data = 3,
        SmallUpdate = 4,
        // Named by Core.Busi.SmartObjects (151), which no version of the enum held; added at the end, no number moved.
        EnumUpdate = 5,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        ServicePack = 6,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Available = 7,
        CrApPack = 8,
        CurrentVersionPack = 9,
        RevisionUpdate = 10
    }
    #endregion //ISmartUpdate related...
    #region IInventory related...
    /// <summary>
    /// InventoryTargetEnum - The target of the inventory...Data or Program.
    /// </summary>
    public enum InventoryTargetEnum
    {
        /// <summary>
        /// Unknown is -1, so an uninitialized field of this type defaults to Data (0).
        /// </summary>
        Unknown = -1,
        Data = 0,
        Program = 1,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Us = 2,
        Client = 3,
        XML = 4,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ProgramExchange = 5,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Core = 6,
        Fendanex = 7,
    }

    /// <summary>
    /// InventoryStatusEnum - The inventory status.
    /// </summary>
    public enum InventoryStatusEnum
    {
        /// <summary>
        /// Unknown is -1, so None (0) is the default value of an uninitialized field.
        /// </summary>
        Unknown = -1,
        None = 0,
        Notify = 1,
        Requested = 2,
        Downloaded = 3,
        Accepted = 4,
        Rejected = 5,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        InstallCompleted,
        VerifiedToInstall,
        Any,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Current,
        Ignored,
        Installed,
        InstalledCheckedIn,
        InstalledWithoutPL,
        PartiallyInstalled,
        Processing,
        Queued,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        InInbox = 17,
        InOutbox = 18,
        InUse = 19,
        NotInUse = 20,
        Processed = 21,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Default = 22,
    }
    #endregion //IInventory related...
    #region IUser related...
    /// <summary>
    /// UserColumnEnum - The enum for the standard columns...directly table column mappings.
    /// </summary>
    public enum UserColumnEnum
    {
        /// <summary>
        /// Values mirror table column positions per the summary, so reordering would break the
        /// mapping.
        /// </summary>
        Code = 0,
        Name = 1,
        Email = 2,
        Instance = 3,
        AlternateLogin = 4,
        LastLogin = 5,
        XidLogin = 6,
        // The members 243's copy of the enum adds, with its numbers.
        LicenseType = 7,
        Added = 8,
        Admin = 9,
        ContentsLicense = 10,
    }
    /// <summary>
    /// UserLoginTypeEnum - The enum of the login mappings.
    /// </summary>
    public enum UserLoginTypeEnum
    {
        /// <summary>
        /// Email is 0, so a default value of this type selects Email login. All (3) is an ordinary
        /// value here, not a flag combination.
        /// </summary>
        Email = 0,
        Alternate = 1,
        Xid = 2,
        All = 3
    }
    #endregion //IUser related...
    #region IUserRoles related...
    /// <summary>
    /// UserRolesColumnEnum - The enum of the column names...
    /// </summary>
    public enum UserRolesColumnEnum
    {
        Code = 0
    }
    #endregion //IUserRoles  related...
    #region IUserData related...
    /// <summary>
    /// UserDataType - The types of user data that can be stored.
    /// </summary>
    public enum UserDataType
    {
        //DO NOT CHANGE
        Unknown = 0,
        SmartListInfo = 1,
        XcoCcSlInfo = 2,
        XcoEwSlInfo = 3,
        SmartListDialogInfo = 4,
        WorkOrderInfo = 5,
        XactCentralUserData = 6,
        SmartList2Info = 7,
        ProjectFilter = 8,
        RemoteProjectFilter = 9,
        ControlCenterUI = 10,
        TagFilterData = 11,
        OnlinePreferences = 12,
        OnlineUserSession = 13,
        EstimateUI = 14,
        ScheduleTask = 15,
        ScheduleGanttSettings = 16,
        MSMImport = 17,
        LastUsedProjects = 18,
        AltaBexSettings = 19,
        PreferredCulture = 20,
        EstimateFilterCriteria = 21,
        LastUsed = 22,
        PriceListOptions = 23,
        XactPRM = 24,
        AltaBex = 25,
        XactContentsSearchOptions = 26,
        OnlineTriangulationGibberishFixer = 27,
        WhatsNewFeatures = 28,
        // The members 243's copy of the enum adds, with its numbers.
        UserOptions = 29,
        EstimateFiltersCriteria = 30,
        ScopeScriptLicense = 31,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        WebUser,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        ESTIMATING_UIMANAGEMENT = 33,
        // Named by 281 (Shared's project filter: saved under the one, read back under the other) for a member this enum holds under another name; added at the end as the same number, no number moved.
        Udtypeprojectfilter = ProjectFilter,
        FilterModel = ProjectFilter,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        PreferencesIndFile = 34,
        JalterelUIDoc = 35,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        DB_DESKTOP_UIDATA = 36,
        Xm8Settings = 37,
        XmUIDocument = 38,
        XmUIVersionHistory = 39,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        AdjusterSpecifiedEstimateName = 40,
        AdjusterSpecifiedLossDesc = 41,
        ClaimList = 42,
        ClaimNumbers = 43,
        CloudBackupPath = 44,
        CompanyLogo = 45,
        CostHistoryResponseFromGLCatalog = 46,
        CustomLayoutParams = 47,
        FilterCPUISR = 48,
        InspectionFilter = 49,
        LastCon = 50,
        LastDB = 51,
        PasswordCache = 52,
        PendClaimsDlgInfo = 53,
        Personal = 54,
        RecentSearchViews = 55,
        ReposPath = 56,
        ScanUpdateMediaTypePrompt = 57,
        VoiceNoteParams = 58,
        // Named by 103 (Ixrerio.MP.ControlCenter: the sketch view/edit preferences), which no version of the enum held; added at the end, no number moved.
        SmartSketchOptions = 59,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        UserPreference = 60,
    }
    #endregion //IUserData related...
    #region IListsData related...
    /// <summary>
    /// ListsType - The different types of lists we can have.
    /// </summary>
    public enum ListsType
    {
        Unknown = 0,
        AddressType = 1,
        ContactGroup = 2,
        ContactSource = 3,
        ContactStatus = 4,
        ExpenseCodes = 5,
        ImportantDateType = 6,
        PhoneType = 7,
        RelationshipType = 8,
        Units = 9,
        InitializedProfiles = 10,
        ResourceClass = 11,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        UnitDescriptions = 12,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        AvailableProfiles = 13,
        CloseableProfiles = 14,
        DeclineReason = 15,
        ILF = 16,
        InitialReserves = 17,
        InstalledProfiles = 18,
        ProfilesSelection = 19,
        QRProperties = 20,
        // Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
        Profiles = 21
    }
    /// <summary>
    /// ListsAddResults - List status when you attempt to add a value.
    /// </summary>
    public enum ListsAddResults
    {
        /// <summary>
        /// AlreadyExists is 0, so an unassigned result reads as AlreadyExists rather than Success.
        /// </summary>
        AlreadyExists = 0,
        AddError = 1,
        Success = 2
    }
    #endregion //IListsData related...
    #region ISharedInstanceSettingsData related...
    public enum SharedInstanceDataType
    {
        //DO NOT CHANGE
        Unknown = 0,
        AllowedProfileVersions = 1,
        DesiredProfileVersions = 2,
        LiveProfileVersions = 3,
        LastInstalledProfilesCRC = 4,
        VersionsLookup1 = 5,
        VersionsLookup2 = 6,
        SharedSettings = 7,
        AltaBexSuiteIDs = 8,
        AltaBexCompanyName = 9,
        // The members 243's copy of the enum adds, with its numbers.
        DatabaseVersion = 10,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        ThrSchema,
        ThrSvgCode
    }
    #endregion //ISharedInstanceSettingsData related...
    #region IInstanceData
    public enum InstanceDataType
    {
        //DO NOT CHANGE
        Unknown = 0,
        TimerSettings = 1,
        ContactLetterRTFTemplate = 2,
        NarrativeSectionText = 3,
        BackupProperties = 4,
        MILDownloadBlocked = 5,
        MILCarrierDiscounts = 6,
        UsageCounts = 7,
        ProjectFilter = 8,
        OriginalFeatureFlags = 9,
        GeneralLossRemarks = 10,
        XactNetConnectID = 11,
        DataCopiedFrom = 12,
        InstanceSettings = 13,
        ArchiveSettings = 14,
        XactContentsOptions = 15,
        TagData = 16,
        SchedulableDays = 17,
        SchedulableResources = 18,
        Schedule = 19,
        HiddenSchedules = 20,
        SchedulePhases = 21,
        ScheduleTasks = 22,
        ScheduleTemplate = 23,
        RecycleBin = 24,
        AlternateHelpPath = 25,
        RoofMeasurementXNAddr = 26,
        IHException = 27,
        TemporarySlot = 28,
        DataVersion = 29,
        AerialSketchInfoUrl = 30,
        NetAddressGroup = 31,
        ImportExportAPIUsers = 32,
        EcsDownload = 33,
        AerialSketchAllowAnyImage = 34,
        EcsDownloadList = 35,
        XCMilUpdateControl = 36,
        CompanyHeaderUpdate = 37,
        MobileProjectUpdate = 38,
        LastUploadTime = 39,
        OpenStatementUpdate = 40,
        MacroUpdate = 41,
        GroupCodeUpdate = 42,
        KeyCodeProducts = 43,
        BaseInstance = 44,
        BuildProduct = 45,
        InstanceType = 46,
        AllowedIpRanges = 47,
        LastLicenseUpdateCRC = 48,
        NoteTemplate = 49,
        MobileProjQueue = 50,
        PropertyMeasurement = 51,
        // The measurement providers' lists for property and for loss jobs (CoreStateBase reads them).
        MsrProviderListProperty = 52,
        MsrProviderListLoss = 53,
        // Named by Core.Busi.SmartObjects (151), which no version of the enum held: the map from a
        // smart object's temporary inventory slot to the slot it was renumbered to.
        SlotMap = 54,
        // Named by Core.Busi (075's MILSearchManager: the instance ID of the downloaded local MIL
        // index), which no version of the enum held; added at the end, no number moved.
        XCMILLuceneIndexInstanceID = 55,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        PriceDoc = 56,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        RoofEmail = 57,
        RoofEmailProp = 58,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        IMatrixMessageBoard = 59,
        VelmeRoInstanceData = 60,
        VersionID = 61,
        // Named by 172 (Ixrerio.Busi: the help address template of the aerial image service), which no version of the enum held; added at the end, no number moved.
        EstPlusHelpURL = 62,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ECSUrl = 63,
        ECSUrlItems = 64,
        ICSCarrierDiscounts = 65,
        MSR_OLD_COM_PROVIDERS = 66,
        MSR_PROVIDERS = 67,
        ProcedureTemplate = 68,
        ProjectMgmtProjectDurationTypeList = 69,
        TaskList = 70,
        TimelineInstanceSchedule = 71,
        WS_HOME = 72,
        // Named by 050 (Ixrerio.Rpt.DataParse: the completion service), which no version of the enum held; added at the end, no number moved.
        WiringTemplate = 73,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        FeatureSwitches = 74,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        BF3Add = 75,
        CatStrings = 76,
        CategoryMapping = 77,
        CompanyLogo = 78,
        ContactAppState = 79,
        DataCenterInfo = 80,
        DataViews = 81,
        DocumentMapping = 82,
        FileImport = 83,
        FormLayoutString = 84,
        FormatMap = 85,
        IndexedDoc = 86,
        IntegratedSearchData = 87,
        IntegratedSearchIndexName = 88,
        ItemGroup = 89,
        LiveInstances = 90,
        OnlinePrefs = 91,
        OnlineUserSession = 92,
        PreEstimateMapping = 93,
        PreservedFramesetMap = 94,
        ReconstructionAreaOrder = 95,
        RoofMeasurementXN = 96,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        XM8HelpFilePath = 97,
        // Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
        General = 98,
    }
    #endregion //IInstanceData

    #region ISpecialtyLists specific...
    public enum ProfileListType
    {
        /// <summary>
        /// Only Unknown is numbered, so PriceNotes is 1 and each later member takes the next value
        /// in source order. Reordering or inserting here changes the numbers of every member after
        /// that point.
        /// </summary>
        Unknown = 0,
        PriceNotes,
        SubroomCode,
        ProfileCompany,
        //Valuations
        Coverage,
        SupplementReason,
        CorrectionReason,
        SubCoverageHome,
        SubCoverageComm,
        SubCoverageHomeStructural,
        AddlCoverageStructural,
        AddlCoverageOtherStructures,
        AddlCoverageContents,
        AddlCoverageStructuralComm,
        AddlCoverageOtherStructuresComm,
        AddlCoverageContentsComm,
        ReservedEstimateName,
        // The members 243's copy of the enum adds, with its numbers.
        SubCoverageHomeStructuralFema,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        COLOR,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        AgreedSubLimit = 19,
        EQSubLimit = 20,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        ImportList = 21,
        PriceNoteReplaceCodes = 22,
        // Named by 281 (Shared's supplement and correction reasons) for members this enum holds under another name; added at the end as the same numbers, no number moved.
        TYPE_SUPPLEMENT_REASONS = SupplementReason,
        TYPE_CORRECTION_REASONS = CorrectionReason,
        SupplementReasonList = SupplementReason,
        CorrectionReasonList = CorrectionReason,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        AdjusterErrorReasons = 23,
        CLCategory = 24,
        CommercialTaxMap = 25,
        DiscountReason = 26,
        GLCategory = 27,
        HelpTypes = 28,
        NotesTextPasteInDisallowed = 29,
        PriceListPasteInDisallowed = 30,
        ResidentialTaxMap = 31,
        TaxZIP = 32,
        TypeOfContent = 33,
        UnderwritingQuestion = 34,
        UserRoles = 35,
        Wtrcat1 = 36
    }
    #endregion //ISpecialtyLists specific...

    #region Locking
    /// <summary>
    /// LockTypeEnum - The kinds of locks that can be held.
    /// </summary>
    public enum LockTypeEnum
    {
        /// <summary>
        /// Exclusive is 0 and None is 3, so a default-initialized field of this type is Exclusive,
        /// not None.
        /// </summary>
        Exclusive = 0,
        Modify = 1,
        Shared = 2,
        None = 3,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Export = 4,
        Normal = 5,
        SAVE = 6,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        NonMFN_DB1 = 7,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Any = 8,
        DeleteLock = 9,
        Editing = 10,
        ExcludeProject = 11,
        ExportWriteToDb = 12,
        ForCurrentUser = 13,
        IgnoreExclusive = 14,
        IihImport = 15,
        LockInUse = 16,
        Locked = 17,
        LookForUsersWhoHaveItOpen = 18,
        PL = 19,
        ProtectedRead = 20,
        Reg = 21,
        ThisSessionEdit = 22,
        Unknown = 23,
        Url = 24,
        User = 25,
        Write = 26,
        // Named by 005 (Ixrerio.MP.ProjMan: the schedule and resource locks), which no version of the enum held; added at the
        // end, no number moved.
        Permanent = 27,
        Temporary = 28,
        // Named by 093, which no version of the enum held; added at the end, no number moved.
        AUTOFILL = 29,
        // Named by 142 (Ixrerio.MP.EWD), which no version of the enum held; added at the end, no number moved.
        NoChoiceSupervisorLocked = 30,
        // Named by 197 (Ixrerio.MP.EW), which no version of the enum held; added at the end, no number moved.
        New = 31,
        // Named by 074 (XV.UI: the valuation writer's owner, interview, results and save-as pages), which no version of the enum held; added at the end, no number moved.
        EST_MGMT = 32,
        ESTIMATE = 33,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        EstimateWriter = 34,
        ExclusiveTemp = 35,
        Indeterminate = 36,
        Modal = 37,
        One = 38,
        Print = 39,
        UnlockedModel = 40,
        UnlockedModelToAdd = 41,
        Zero = 42,
        // Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
        Session = 43
    }
    #endregion //Locking

    #region IBackup
    /// <summary>
    /// Each base flag is a distinct power of two so they can be OR-combined and tested with bitwise
    /// AND.
    /// </summary>
    [Flags()]
    public enum SerializeFlags
    {
        None = 0,
        LoadAllData = 1,
        SkipOriginals = 2,
        SkipIfUnchanged = 4,
        /// <summary>
        /// Combined preset whose value is 1 | 2 = 3; it includes LoadAllData and SkipOriginals but
        /// not SkipIfUnchanged.
        /// </summary>
        ServerToClient = LoadAllData | SkipOriginals,
        /// <summary>
        /// Combined preset whose value is 2 | 4 = 6; it shares SkipOriginals with ServerToClient
        /// but omits LoadAllData.
        /// </summary>
        ClientToServer = SkipOriginals | SkipIfUnchanged,
        /// <summary>
        /// Leaves out the lookup documents the user cache can load again (postal time zones,
        /// inappropriate words).
        /// </summary>
        PruneData = 8,
        /// <summary>
        /// The state travels to or from the ERP link (the user cache writes its ERP documents).
        /// </summary>
        ForERP = 16,
    }
    #endregion

    /// <summary>
    /// Integer identifiers for licensed products and features. The constants are not in numeric
    /// order, so new values have to be checked against all existing ones for duplicates.
    /// </summary>
    public static class SuiteID
    {
        public const Int32 Jalterel = 1;
        public const Int32 XactCentral = 2;
        public const Int32 Sketch = 46;
        public const Int32 AerialImageryLicenseAgreement = 239;
        public const Int32 AerialImageryTools = 226;
        public const Int32 Citrix = 134;
        public const Int32 FilterToFlooring = 150;
        public const Int32 JobViewIntegration = 163;
        public const Int32 TimeAndMaterial = 170;
        public const Int32 PSAExport = 171;
        //Export Sections...
        public const Int32 ProjectXmlExportHeader = 177;
        public const Int32 ProjectXmlExportCoversheet = 178;
        public const Int32 ProjectXmlExportCoverages = 179;
        public const Int32 ProjectXmlExportLineItems = 180;
        public const Int32 ProjectXmlExportLineItemBreakdown = 181;
        public const Int32 ProjectXmlExportRecapByRoom = 182;
        public const Int32 ProjectXmlExportRecapByCategory = 183;
        public const Int32 ProjectXmlExportReportTotals = 184;
        public const Int32 ProjectManagement = 191;
        /// <summary>
        /// Out of numeric order relative to its neighbours; the value 338 is not part of the
        /// 177–199 run around it.
        /// </summary>
        public const Int32 ImportExportAPI = 338;
        public const Int32 LanneRa = 196;
        public const Int32 EagleView = 197;
        public const Int32 GeoEstimator = 198;
        public const Int32 Demo = 199;
        public const Int32 AltaBex = 205;
        public const Int32 SketchRoofExport = 244;
        public const Int32 Mobile = 364;
        public const Int32 FemaFloodProjectType = 374;
        public const Int32 LimitedAccess = 375;
        public const Int32 RoofRequestNonAssignment = 376;
        public const Int32 Valuations360 = 377;
    }

    #region IReportData
    /// <summary>
    /// ReportTemplateFilterEnum - The templates in the database are filter into two distinct categories
    /// custom and permanent.
    /// </summary>
    public enum ReportTemplateFilterEnum
    {
        /// <summary>
        /// Unknown is 0, so a filter field that is never set matches neither Permanent nor Custom.
        /// </summary>
        Unknown = 0,
        Permanent = 1,
        Custom = 2,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        CLAIM = 3,
        TEST = 4
    }
    #endregion //IReportData
    #endregion //Enumerations
}
