namespace Core.Data
{
    /// <summary>
    /// An enumeration that defines various Applications used throughout the Fendanex product suite
    /// </summary>
    public enum ApplicationEnum
    {
        /// <summary>
        /// Values are explicit and not in order, with gaps between them, so pick a new value by
        /// checking the whole list rather than adding one to the last.
        /// </summary>
        Unknown = 0,
        Jalterel = 1,
        XactCentral = 5,
        Sketch = 10,
        SoldeFen = 7,
        MIL = 12,
        Valuation = 13,
        Language = 14,
        Version = 15,
        Maintenance = 16,
        Feature = 17,
        HistoricalVersion = 18,
        AltaBex = 19,
        PLTestApp = 100,
        DBSetupApp = 101,
        ReportDesigner = 102,
        Backup = 103,
        Timer = 104,
        Migrate = 105,
        DataCollection = 106,
        DataServer = 107,
        QualityAgent = 108,
        XactContents = 110,
        DataMigrationTool = 111,
        /// <summary>
        /// 384 is 3 × 128, so it keeps that rule; any replacement value must stay a multiple of
        /// 128.
        /// </summary>
        XactContentsMobile = 384, // Must be multiple of 128 - See FeatureHelper.Instance.Initialize()
        // Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
        None = -1,
        XactNet = 400,
        XactRemodel = 401,
        LordeVex = 402,
        Other = 403,
        Literal = 404,
        Fendanex = 405,
        MultiIndustryLater = 406,
        Connect = 407,
        // Named by Core.Busi.SmartObjects (151), which no version of the enum held; added at the end, no number moved.
        FENSALIX = 408,
        Service = 409,
        Proxy = 410,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        Normal = 411,
        System = 412,
        SystemDemo = 413,
        CalendarEditor = 414,
        Bridge = 415,
        DESKTOP_LZ = 416,
        // Named by Core.MP (196), which no version of the enum held; added at the end, no number moved.
        CSOpen = 417,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Xact7 = 418,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        APP_DIRECT,
        APP_EX,
        APP_I_C,
        APP_I_C_IND,
        APP_I_P,
        APP_I_T,
        APP_LEARN,
        AllSource,
        ConstructionReplacement,
        Contractor,
        EnvoyDesktop,
        ExpressScope,
        FRCField,
        FRCFieldSmall,
        FRCMobile,
        FRCMobileSmall,
        FormGen,
        JalterelField,
        JalterelMobile,
        JalterelMobileSmall,
        MATERIAL,
        MaintenanceX,
        Manager,
        QuickEst,
        R2K,
        RESTAURANT,
        TransporterSync,
        UnlimitedLicense,
        VIEWER,
        VelmeRoAdmin,
        XNA,
        XactMobile,
        XactRxCE,
        XactView,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        XMEplus,
        XMEstimatePlus,
        Jalterel_R1,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        All = 456,
        EagleClaims = 457,
        Estimating = 458,
        Ixrerio = 459,
        PC = 460,
        PCVoice = 461,
        Scope = 462,
        XACTCONTACT = 463,
        // Named by 085 (XCDownloadApplet), which no version of the enum held; added at the end, no number moved.
        CustomXact = 464,
        // Named by 128 (XCDownload), which no version of the enum held; added at the end, no number moved.
        XcDownload = 465,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Explorer = 466,
        // Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
        Adjuster = 467,
        // Named by 084 (ComSurrogates: the project-import surrogate), which no version of the enum held; added at the end, no number moved.
        ImportService = 468,
        // Named by 119 (xnetcommunicate.exe), which no version of the enum held; added at the end, no number moved.
        XNetCommunicate = 469,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        Core = 470,
        // Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
        FieldApp = 471,
        SmallUpdate = 472
    }
}
