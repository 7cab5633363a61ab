namespace Core.Data
{
    /// <summary>
    /// The values are implicit, so NotOnline is the default zero value.
    /// </summary>
    public enum BuildOnlineEnum
    {
        NotOnline,
        OnlineServer,
        OnlineClient,
        // Named by Core.Busi.SmartObjects (151), which no version of the enum held; added at the end, no number moved.
        XWare,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        Demo,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Online,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        Offline,
        ApInternet,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        Contents,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        Connect = 9,
        Fendanex = 10,
        // Named by 142 (Ixrerio.MP.EWD: the distribute-claim and claim dashboard switches), which no version of the enum held; added at the end, no number moved.
        XM8CarrierEdition = 11,
    }

    /// <summary>
    /// Value 5 is skipped; Global is 6.
    /// </summary>
    public enum BuildProductEnum
    {
        Unknown = 0,
        Jalterel = 1,
        Remodelers = 2,
        SolveLio = 3,
        Online = 4,
        Global = 6,
        // Practice and on: named by 095, 120, 153, 232 and 240, held by no version of the enum; added at the end, no number moved.
        Practice = 7,
        PatientManagement = 8,
        HOM = 9,
        Pocket = 10,
        Envision = 11,
        None = 12,
        EasyJalterel = 13,
        Standalone = 14,
        RealManage = 15,
        AdEx = 16,
        QuoteConsult = 17,
        AbsolutePsa = 18,
        PsaLinkTimeAr = 19,
        Mortgage = 20,
        Timer = 21,
        LordeVex = 22,
        XactNet = 23,
        lazarus = 24,
        Garvidor = 25,
        Beacon = 26,
        FENSALIX = 27,
        UNC = 28,
        TS = 29,
        // Named by Core.Busi.SmartObjects (151), which no version of the enum held; added at the end, no number moved.
        Servu = 30,
        // Named by Ixrerio.Data (017), which no version of the enum held; added at the end, no number moved.
        NinjaSketch = 31,
        Calgary = 32,
        // Named by 194_IxrerioDataProjDoc, which no version of the enum held; added at the end, no number moved.
        HomeWizardUK = 33,
        UK_Home_Designer = 34,
        // Named by Core.Db.Tables (186), which no version of the enum held; added at the end, no number moved.
        Kodiak = 35,
        // Named by Ixrerio.Busi.PaymentTracker (168), which no version of the enum held; added at the end, no number moved.
        PropertyEval = 36,
        // Named by 125 (Ixrerio.Busi.EstimateData), which no version of the enum held; added at the end, no number moved.
        Restoration = 37,
        // Named by 133 (Core.Busi.VelmeRo), which no version of the enum held; added at the end, no number moved.
        InstallDeckRestricted = 38,
        InstallDeckSolveLio = 39,
        InstallDeckEncompass = 40,
        Service = 41,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        ENGLAND = 42,
        // Named by 115, which no version of the enum held; added at the end, no number moved.
        XactContents = 43,
        XactClassic = 44,
        ResInsure = 45,
        UnitecPricing = 46,
        // Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
        QA = 47,
        // Named by 044 (Core.App.QualityAgent), which no version of the enum held; added at the end, no number moved.
        PANELLOGIC = 48,
        // Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
        AnyProduct = 49,
        ProductionBuildsVariant = 50,
        QuarovelEagleClaims = 51,
        QuarovelWorkSheet = 52,
        Utility = 53,
        // Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
        Rx = 54,
        xr1 = 55,
        ixrerio = 56,
        RMD = 57,
        XtractRebate = 58,
        XE = 59,
        XA = 60,
        IXRERIO_UK = 61,
        // Named by 155 (Core.App.Database), which no version of the enum held; added at the end, no number moved.
        Pro = 62,
        Assessment = 63,
        // Named by 055's Database.GetDefaultDatabaseName (joined for 129 and 155), which no version of the enum held; added at the end, no number moved.
        XM = 64,
        // Named by 209 (Ixrerio.MP.Contact), which no version of the enum held; added at the end, no number moved.
        Val = 65,
        // Named by 025 (Ixrerio.Rpt.ProjAB), which no version of the enum held; added at the end, no number moved.
        EstimateUKTwo = 66,
        // Named by 050 (Ixrerio.Rpt.DataParse), which no version of the enum held; added at the end, no number moved.
        ClassicAcclaim = 67,
        // Named by 130 (Ixrerio.MP.Global's project list), which no version of the enum held; added at the end, no number moved.
        SurvXPunch_SC = 68,
        ePLDocsOnline = 69,
        Base = 70,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        Contractor = 71,
        // Named by 041, which no version of the enum held; added at the end, no number moved.
        STARSweb = 72,
        // Named by 031 (Ixrerio.App.FieldApp: AppDatabase), which no version of the enum held; added at the end, no number moved.
        XactMobile = 73,
        // Named by 029 (Ixrerio.UI.Reporting: the designer's centimetre display), which no version of the enum held; added at the end, no number moved.
        XactTool = 74,
        // Named by 143 (Scheduler: its time pickers show a 24-hour clock for it), which no version of the enum held; added at the end, no number moved.
        Data = 75,
        // Named by 227 (Ixrerio.UI: the estimate manager and its login and price-list windows), which no version of the enum held; added at the end, no number moved.
        PelvevexLossCollect = 76,
        XvAgent = 77,
        // Named by 107 (Ixrerio.App.Helper's FirstTime), which no version of the enum held; added at the end, no number moved.
        UK = 78,
        Fusion = 79,
        // Named by 107 (Ixrerio.App.Helper's LaunchSpecial), which no version of the enum held; added at the end, no number moved.
        Shared = 80,
        // Named by 275 (EldeRex's contact editor), which no version of the enum held; added at the end, no number moved.
        UKSketch = 81
    }
}
