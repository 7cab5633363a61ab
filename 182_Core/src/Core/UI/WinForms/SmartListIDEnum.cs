/*
 * Assigns each smart list an explicit integer ID, which callers pass to a smart list's Initialize,
 * as StateSmartListUI does for its state tabs. Every member states its number outright, so a
 * member can be moved or inserted anywhere in the list without changing any value, and a list is
 * identified by its value, not by its position. The two lowest values have comments saying a list
 * using them keeps no state. C# accepts two members with the same number, so a new member must
 * take a number no other member holds, or the two names become one ID.
 */
using System.Collections.Generic;

namespace Core.UI.WinForms
{
    /// <summary>
    /// The numbers are not continuous, so a cast of an integer that has no member, such as
    /// (SmartListIDEnum)70, still compiles and holds 70. Enum.IsDefined returns false for it, and
    /// ToString gives "70" rather than a name.
    /// </summary>
    public enum SmartListIDEnum
    {

        /// <summary>
        /// Do not set this property because it will prevent you from gaining access
        /// to the Reset to Defaults Column feature.
        /// </summary>
        StateNotSavedID = 0,

        /// <summary>
        /// Dont save the state of the SmartList when you set the id to this value
        /// and you are embedding a smart list inside a smart list dialog,
        /// so the parent survives id more than one can persist simultaneously.
        /// </summary>
        EmbeddedInOtherFormDontSaveStateID = 1,

        /// <summary>
        /// From here on no member has a comment of its own unless one is shown above it, so a
        /// member's meaning is only its name and the code that passes it.
        /// </summary>
        PriceListUISalesTaxSmartListID = 2,

        PriceListUISelectionSmartListID = 3,

        PriceListUIEquipmentSmartListID = 4,

        PriceListUILaborSmartListID = 5,

        PriceListUIMaterialSmartListID = 6,

        PriceListUIExtendedSmartListID = 7,

        PrintUIPrintListSmartListID = 8,

        PrintUIEmailListSmartListID = 9,
        /// <summary>
        /// Members 10 to 69 run without a break, one per value.
        /// </summary>
        XM8SearchPadSketchID = 10,
        XM8SearchPadLineItemEntryID = 11,
        XM8SearchPadSummaryMatrixID = 12,
        XM8AddressID = 13,
        XM8ClaimRepID = 14,
        XM8EstimatorID = 15,
        XM8SalesRepID = 16,
        XM8CompanyID = 17,
        XM8ReferenceID = 18,
        XM8ContractorID = 19,

        XM8ContactID = 20,
        XM8UsersID = 21,
        XM8NetAddrGroupID = 22,
        XM8PhoneID = 23,
        XM8SameAsAddressID = 24,
        XM8SameAsPhoneID = 25,
        /// <summary>
        /// StateSmartListUI uses XM8USStateID and XM8CanadaStateID for its US and Canada tabs. It
        /// uses XM8AllStateID for its all-countries tab under every address format.
        /// </summary>
        XM8USStateID = 26,
        XM8CanadaStateID = 27,
        XM8AllStateID = 28,
        XM8XfrCachesID = 29,
        XM8ActivityID = 30,
        XM8CategoryID = 31,
        XM8CategoryAllID = 32,
        XM8EstSelectorID = 33,
        XM8EstSelectorSumID = 34,
        XM8ImageTypeID = 35,
        XM8MacroID = 36,
        XM8PriceNoteID = 37,
        XM8UnitOfMeasureID = 38,
        XM8VariationID = 39,
        XM8PriceListFilterID = 40,
        XM8SketchTemplateID = 41,
        XM8JurisdictionID = 42,
        XM8CompanyHeaderID = 43,
        XM8ModelOpeningStatementID = 44,
        XM8ProjCatID = 45,
        XM8EstGroupID = 46,
        XM8PCAUSAID = 47,
        XM8TypeOfLossID = 48,
        XM8QBCompaniesID = 49,
        XM8WorkOrderID = 50,
        XM8MissingWallID = 51,
        XM8MILResultsID = 52,
        XM8AvailableReportsID = 53,
        XM8UploadedReportsID = 54,
        XM8CmpDlgID = 55,
        XM8EsptDlgID = 56,
        XM8AssemblyID = 57,
        XM8TaxID = 58,
        XM8ItemInfoActivityID = 59,
        XM8MacroItemID = 60,
        XM8RefSearchRefinerID = 61,
        XM8RefSearchResultsID = 62,
        XM8MILFilterID = 63,
        XM8ManualMergeID = 64,
        XM8CatListID = 65,
        XM8CoverageListID = 66,
        XM8InspectionLogID = 67,
        XM8ModifyItemID = 68,
        XM8ReportDefaultID = 69,

        /// <summary>
        /// The value steps from 69 to 72 here, so 70 and 71 belong to no member.
        /// </summary>
        XM8DefaultNotesID = 72,

        XM8NotesCatID = 73,

        /// <summary>
        /// Category of a Price List item.
        /// </summary>
        PLCategoryID = 74,

        IPAddressVelmeRoID = 75,

        XCFileID = 76,

        XCMessageTemplateID = 77,

        XCSmartObjectInboxAllID = 78,

        XCCompanyID = 79,

        XCInventoryID = 80,

        XCMessageAllID = 81,

        XCClaimManagerNarrativeSectionSmartlistID = 82,

        XCClaimManagerNarrativeSectionTextSmartListID = 83,

        XCClaimManagerRtfTemplateID = 84,

        XCClaimManagerEmailListSmartListID = 85,

        XCClaimManagerUploadedListSmartListID = 86,

        XCClaimManagerPrintListSmartListID = 87,
        XM8ClaimUnitID = 88,

        XM8ContactGroupID = 89,

        XM8ImportantDatesID = 90,
        XM8PhotoID = 91,
        XM8RelationTypeID = 92,
        XM8SourceID = 93,
        XM8StatusID = 94,
        XM8SubRoomCodesID = 95,
        XCActivityImportID = 96,
        XCFormID = 97,
        XCCoverageID = 98,
        XCGenExpenseCodesID = 99,
        XCProcessActivityID = 100,
        XM8PCACanadaID = 101,
        XCMessageFromID = 102,
        XCMessageToID = 103,
        XCSmartObjectInboxProjectsID = 104,
        XCSmartObjectInboxPriceListsID = 105,
        XCSmartObjectInboxUpdatesID = 106,
        XCSmartObjectInboxMessagesID = 107,
        XCSmartObjectOutboxAllID = 108,
        XCSmartObjectOutboxProjectsID = 109,
        XCSmartObjectOutboxPriceListsID = 110,
        XCSmartObjectOutboxUpdatesID = 111,
        XCSmartObjectOutboxMessagesID = 112,
        XCSmartObjectSentItemsAllID = 113,
        XCSmartObjectSentItemsProjectsID = 114,
        XCSmartObjectSentItemsPriceListsID = 115,
        XCSmartObjectSentItemsUpdatesID = 116,
        XCSmartObjectSentItemsMessagesID = 117,
        IPAddressInstallID = 118,
        Xm8PaymentTrackerReceiptsID = 119,
        XpAliasListID = 120,
        RptTmpListID = 121,
        XfrTmpListID = 122,
        XCOriginID = 123,
        XCReasonID = 124,
        XCTypeID = 125,
        XM8SFPurchaseOrder = 126,

        SecurityGroupSLID = 127,

        UserID = 128,


        /// <summary>
        /// USA ZipCodes.
        /// </summary>
        ZipCodeUSAID = 129,

        /// <summary>
        /// Canada Zip Codes and Postal Codes
        /// </summary>
        ZipCodeCanadaID = 130,


        Xm8DimAllVars = 131,

        Xm8ProjectAll = 132,

        Xm8ProjectEstimates = 133,

        Xm8ProjectValuations = 134,

        /// <summary>
        /// The value steps from 134 to 136, so 135 belongs to no member.
        /// </summary>
        XNetUpdate = 136,

        SptMaterial = 137,

        SptEquipment = 138,

        SptLabor = 139,

        Xm8ProjectSelectID = 140,
        MILDepartment = 141,
        ReferralList = 142,
        ProjFilter = 143,
        ContentsSelectVendorItem = 144,
        Scenario = 145,
        ChooseItemFromRoom = 146,
        ControlCenterProject = 147,
        DashboardProject = 148,
        VendorInvoiceID = 149,
        /// <summary>
        /// The value steps from 149 to 151, so 150 belongs to no member.
        /// </summary>
        PTGroupReceipts = 151,
        Xm8LaborTaxes = 152,
        Xm8WorkersComp = 153,
        Xm8FringeBenefits = 154,
        Xm8GeneralLiability = 155,
        Xm8LaborComponent = 156,
        Xm8MaterialComponent = 157,
        Xm8EquipmentComponent = 158,
        Xm8LaborSupEv = 159,
        Xm8MaterialSupEv = 160,
        Xm8EquipmentSupEv = 161,
        Xm8ChannelIslandsStateID = 162,
        /// <summary>
        /// StateSmartListUI builds its UK tab under Xm8EnglandStateID (163) and its Ireland tab
        /// under Xm8IrelandStateID (164). It uses these only when the address format is not
        /// NorthAmerica.
        /// </summary>
        Xm8EnglandStateID = 163,
        Xm8IrelandStateID = 164,
        Xm8NorthernIrelandStateID = 165,
        Xm8ScotlandStateID = 166,
        Xm8WalesStateID = 167,
        Xm8JobViewCustomersID = 168,
        Xm8BSCInspectionLog = 169,
        /// <summary>
        /// The zip code IDs here run 170 to 174, apart from ZipCodeUSAID at 129 and ZipCodeCanadaID
        /// at 130, so the zip code lists do not share one continuous range.
        /// </summary>
        ZipCodeEnglandID = 170,
        ZipCodeIrelandID = 171,
        ZipCodeNorthernIrelandID = 172,
        ZipCodeScotlandID = 173,
        ZipCodeWalesID = 174,

        NoteTemplate = 175,
        XM8XfrNoteTemplateID = 176,
        XM8CategoryAllCmpID = 177,
        XM8SelectorAllCmpID = 178,
        /// <summary>
        /// The value steps from 178 to 183, so 179 to 182 belong to no member.
        /// </summary>
        XM8SubCoverageListID = 183,
        AdvancePayments = 184,
        ResourceClassID = 185,
        ScheduleID = 186,
        SchedulePhases = 187,
        ScheduleEstimates = 188,
        ScheduleTasks = 189,
        ScheduleTemplates = 190,
        SchedulePhasesCurrent = 191,
        ScheduleTasksCurrent = 192,
        ScheduleConflicts = 193,
        ScheduleReadOnlySelectionID = 194,
        ResourceSched = 195,

        XM8AgencyID = 196,
        /// <summary>
        /// The value steps from 196 to 198, so 197 belongs to no member.
        /// </summary>
        EBRCB = 198,
        /// <summary>
        /// This member and XM8MILResultsWSourceID, XM8ModifyItemIDContentsQty,
        /// XM8ModifyItemIDContentsSublimit and XM8MILResultsIDWithBestPrice each hold a value of
        /// their own. None of them reuses the number of the similarly named member above, such as
        /// 2, 52 or 68.
        /// </summary>
        PriceListUISalesTaxTDSmartListID = 199,
        XM8MILResultsWSourceID = 200,
        /// <summary>
        /// The value steps from 200 to 202, so 201 belongs to no member.
        /// </summary>
        Xm8RecycleBin = 202,
        Xm8SketchRegionOpts = 203,
        ScheduleTasksMilestone = 204,
        ScheduleAssignmentListID = 205,

        XM8ModifyItemIDContentsQty = 206,

        XM8ModifyItemIDContentsSublimit = 207,

        XM8SearchPadGeneralQuote = 208,

        XM8MILResultsIDWithBestPrice = 209,
        LinList = 210,
        LinListLabor = 211,
        LinListMaterials = 212,
        LinListEquipment = 213,
        LinListOthers = 214,

        /// <summary>
        /// The XM8XfrCaches members from here run 215 to 236 without a break. XM8XfrCachesID sits
        /// apart from them at 29.
        /// </summary>
        XM8XfrCachesProjectID = 215,

        XM8XfrCachesArchivedProjectID = 216,

        XM8XfrCachesPriceListID = 217,

        XM8XfrCachesarchivedPriceListID = 218,

        XM8XfrCachesSketchTemplateID = 219,

        XM8XfrCachesPLFilterID = 220,

        XM8XfrCachesProcessActivityID = 221,

        XM8XfrCachesMacroID = 222,

        XM8XfrCachesResourcesID = 223,

        XM8XfrCachesScheduleID = 224,

        XM8XfrCachesCompHeaderID = 225,

        XM8XfrCachesReportTemplateID = 226,

        XM8XfrCachesModelOpenID = 227,

        XM8XfrCachesEstimatorID = 228,

        /// <summary>
        /// XfrCache for Reference.
        /// </summary>
        XM8XfrCachesReferenceID = 229,

        XM8XfrCachesAgencyID = 230,

        XM8XfrCachesContractorID = 231,

        XM8XfrCachesContactID = 232,

        XM8XfrCachesCompanyID = 233,

        XM8XfrCachesSysTblID = 234,

        XM8XfrCachesNoteTemplateID = 235,

        XM8XfrCachesProjMgmtTemplateID = 236,

        Xm8LaborMinimum = 237,

        // Named by 102 (Ixrerio.UI.PLCompareMerge), which no version of the enum held; added at the end, no number moved.
        Assemblies = 238,

        SmartSource = 239,

        SmartSelPLMatCmp = 240,

        SmartSelPLMatSptCmp = 241,

        SmartSelPLLaborCmp = 242,

        SmartSelPLLaborSptCmp = 243,

        SmartSelPLEquCmp = 244,

        SmartSelPLEquSptCmp = 245,

        SmartSelPLLabMin = 246,

        SmartSelPLLaborBurdenCmp = 247,

        SmartSelPLFringeBenefitsCmp = 248,

        SmartSelPLGeneralLiabCmp = 249,

        /// <summary>
        /// The members from here to the end are appended above the previous highest value.
        /// QBCustomers at 252 is the highest, so 253 is the first number above every member.
        /// </summary>
        SmartSelPLWorkersComp = 250,

        // Named by 029 (Ixrerio.UI.Reporting's estimate list), which no version of the enum held; added at the end, no number moved.
        RptList = 251,
        // Named by 132 (Ixrerio.UI.ThirdParty), which no version of the enum held; added at the end, no number moved.
        QBCustomers = 252
    }
}
