/*
 * Loads per-option overrides from one registry path into nullable static flags and exposes them as
 * read-only properties. The static constructor and ResetOverrides each arm a one-shot check, so
 * the first GetRegValue call of a load runs Init. If the path or its CRC value is missing, every
 * read returns null. If the stored checksum does not match one computed from today's date, Init
 * throws. If it matches, each option reads its own value, where a positive number means true.
 * Options can also be replaced in memory through SetOverrides with an enum-keyed dictionary, and
 * GetCopyOfOverrides exports them the same way; both reach the fields by reflection, using an
 * underscore plus the enum name.
 */
using System;
using Core.Sys;

namespace Core.Interface.ITables
{
    /// <summary>
    /// All state is static and there are no instance members, so an instance created through the
    /// implicit constructor gives nothing to read. The type initializer runs before the first
    /// access to any static member and performs the whole first load.
    /// </summary>
    public class AvailableOverrides
    {
        #region MemberVariables
        /// <summary>
        /// The registry path passed to every Sys.Registry call in this class. Init checks that it
        /// exists and reads the checksum from it, and GetRegValue reads each option's value from
        /// it. Changing this string moves the checksum and all option values together.
        /// </summary>
        public const string AVAIL_OVERRIDE_MODE_PATH = "AvailOverride";

        /// <summary>
        /// Name of the value under AvailOverride that holds the checksum Init compares with the one
        /// computed for today. It is private, and Init is its only reader.
        /// </summary>
        private const string AVAIL_CRC_CHECK = "CRC";

        /// <summary>
        /// Holds each option's override as last loaded. The value is true when its registry text
        /// parsed to a number above zero and false for zero or below. It is null when the value is
        /// missing, blank or unparsed, or when Init found no override path or checksum.
        /// OverrideField finds these fields by an underscore plus an enum name. Renaming one
        /// therefore cuts it off from SetOverrides with a dictionary and from GetCopyOfOverrides,
        /// with no compile error.
        /// </summary>
        private static bool? _AccumRemovalWithCat;
        private static bool? _ActivateDemo;
        private static bool? _ActivityAutoUpload;
        private static bool? _ActivityDaycard;
        private static bool? _ActivityReport;
        private static bool? _AddAndReturnLicenses;
        private static bool? _AdditionalChargesTaxAs;
        private static bool? _AdditionalCoverages;
        private static bool? _AddPlCatsThruEst;
        private static bool? _AddProfiles;
        private static bool? _AddressEnabledForAsgn;
        private static bool? _AdjFileNumVisible;
        private static bool? _AdjusterIsSurveyor;
        private static bool? _AdjustingFieldOffice;
        private static bool? _AdminReports;
        private static bool? _AerialImageryLicenseAgreement;
        private static bool? _AerialImageryTools;
        private static bool? _AerialSketchAllowAnyImage;
        private static bool? _AgentCode;
        private static bool? _AllFeeCalcTypes;
        private static bool? _AllowAssignedBeforeEntered;
        private static bool? _AllowCreationOfMacros;
        private static bool? _AllowEditingSystemNarrativeSections;
        private static bool? _AllowMessages;
        private static bool? _AllowModifyMacros;
        private static bool? _AllowModifyPolicyTypes;
        private static bool? _AllowRoofRequestNonAssignments;
        private static bool? _AlwaysDefaultToAdminScreen;
        private static bool? _AlwaysShowExcludedInComponents;
        private static bool? _ApplyDefaultBundles;
        private static bool? _AppraisalForm;
        private static bool? _AsgnedDateReceive;
        private static bool? _AskIfUsingLANNERA;
        private static bool? _AssemblyXperts;
        private static bool? _AssignmentClaimNumberEnable;
        private static bool? _AssignmentDateOfLoss;
        private static bool? _AssignmentImport;
        private static bool? _AssignmentPolicyNumberEnable;
        private static bool? _AssignmentReferral;
        private static bool? _AssignmentTransferAndRemove;
        private static bool? _AutoAttachTemplateDocs;
        private static bool? _AutoCreateProject;
        private static bool? _AutoCreateUser;
        private static bool? _AutoFillTimeForAdminDate;
        private static bool? _AutoUpload;
        private static bool? _BranchFileNum;
        private static bool? _BreakEstimateLock;
        private static bool? _BSC;
        private static bool? _CalculationXperts;
        private static bool? _CatastropheCode;
        private static bool? _CatastropheCodeRequired;
        private static bool? _CatCodeAsClaimGroupCode;
        private static bool? _CatCodeForAsgn;
        private static bool? _CauseOfLossRequired;
        private static bool? _ChangePassword;
        private static bool? _ChangeUsersSecurityGroups;
        private static bool? _ChecklistInsideClaimHandler;
        private static bool? _ChecklistInsideRep;
        private static bool? _ChecklistRequired;
        private static bool? _CheckpointPlMatching;
        private static bool? _CheckpointPriceList;
        private static bool? _CheckpointPriceListEnabled;
        private static bool? _CheckValidCatastrophe;
        private static bool? _CheckValidClaimNum;
        private static bool? _CheckValidPolicyNum;
        private static bool? _CheckValidWaterLoss;
        private static bool? _Claimant;
        private static bool? _ClaimManager;
        private static bool? _ClaimNumberRequiredOnAssignment;
        private static bool? _ClaimNumberRequiredOnNonAssignment;
        private static bool? _ClaimNumInEldavio;
        private static bool? _ClaimRep;
        private static bool? _ClaimReports;
        private static bool? _ClaimStatusDropDown;
        private static bool? _ClientInfoInsteadOfInsuredInfo;
        private static bool? _ClientName;
        private static bool? _ClosingStatement;
        private static bool? _CollaborateAsgn;
        private static bool? _CompareMergePriceLists;
        private static bool? _CompareMergePriceListsVisible;
        private static bool? _ComponentsTabInEstimate;
        private static bool? _ConstructionDesignManagement;
        private static bool? _ContactInspectTimeRequired;
        private static bool? _ContactLastFirstName;
        private static bool? _Contractor;
        private static bool? _CopyEstimatesAll;
        private static bool? _CopyEstimatesUser;
        private static bool? _CopyPriceLists;
        private static bool? _CopyPriceListsVisible;
        private static bool? _CoverageApplyTo;
        private static bool? _CoverageCoinsITVEnable;
        private static bool? _CoverageCoinsITVShow;
        private static bool? _CoverageFactor;
        private static bool? _CoverageLimitOverageCheck;
        private static bool? _CoverageRemovalForAssignments;
        private static bool? _CoverageReplacedWithLimits;
        private static bool? _CoverageReserve;
        private static bool? _Coverages;
        private static bool? _GaltavexClaimReports;
        private static bool? _GaltavexMenu;
        private static bool? _CreateEstimatesUser;
        private static bool? _CreatePriceLists;
        private static bool? _CreatePriceListsVisible;
        private static bool? _CreditItem;
        private static bool? _CustomColumnHeaders;
        private static bool? _CustomDocs;
        private static bool? _DataTransfer;
        private static bool? _DataTransferBackupRestore;
        private static bool? _DateComparisons;
        private static bool? _DateContacted;
        private static bool? _DateContentsCompleted;
        private static bool? _DateEntered;
        private static bool? _DateEstAssigned;
        private static bool? _DateEstCompleted;
        private static bool? _DateInspected;
        private static bool? _DateJobBegan;
        private static bool? _DateJobCompleted;
        private static bool? _DateJobContracted;
        private static bool? _DateOfLoss;
        private static bool? _DateOfLossIfEmptyOnAsgn;
        private static bool? _DateProjectedComplete;
        private static bool? _DateProjectedStart;
        private static bool? _DateReceived;
        private static bool? _DateReceiveIfEmptyOnAsgn;
        private static bool? _Decks;
        private static bool? _Deductible;
        private static bool? _DeductibleChangesForAssignments;
        private static bool? _DeductibleCheckBeforeComplete;
        private static bool? _DeductibleCheckBeforePT;
        private static bool? _DefaultEstimatorFromClaimRep;
        private static bool? _DefaultPriceList;
        private static bool? _DefaultSearchPadToDiv;
        private static bool? _DefaultUpgradeItemsToPwi;
        private static bool? _Degrees;
        private static bool? _DeleteActivityReportEntries;
        private static bool? _DeleteAsgn;
        private static bool? _DeleteContacts;
        private static bool? _DeleteEstimatesAll;
        private static bool? _DeleteEstimatesUser;
        private static bool? _DeleteOutboxObjects;
        private static bool? _DeletePriceLists;
        private static bool? _Denial;
        private static bool? _DepAddonsIsChecked;
        private static bool? _DepMatIsChecked;
        private static bool? _DepNonMatIsChecked;
        private static bool? _DepreciateAddonsEnabled;
        private static bool? _DepreciateLaborMinimums;
        private static bool? _DepreciateMatEnabled;
        private static bool? _DepreciateNonMatEnabled;
        private static bool? _DepreciateRemovalEnabled;
        private static bool? _DepreciateTaxesEnabled;
        private static bool? _Depreciation;
        private static bool? _DepreciationInGlobalChangesWizard;
        private static bool? _DepreciationOptions;
        private static bool? _DepRemovalIsChecked;
        private static bool? _DepTaxesIsChecked;
        private static bool? _DisableContentsCatSelReviewAutoSuggest;
        private static bool? _DistributeMarketConditionsCB;
        private static bool? _Divisions;
        private static bool? _DMOBSCZeroHours;
        private static bool? _EBRCB;
        private static bool? _EditEstimatesAll;
        private static bool? _EditEstimatesUser;
        private static bool? _EditPolicyNumber;
        private static bool? _EditPriceLists;
        private static bool? _EditReports;
        private static bool? _EmailVendorItemLinks;
        private static bool? _EstimatedOnsiteCheckbox;
        private static bool? _Estimator;
        private static bool? _ExcelItemExport;
        private static bool? _ExcludeLineItemNotesInPaymentTrackerReport;
        private static bool? _ExcludeRecDepr;
        private static bool? _ExistingProposed;
        private static bool? _FactorEstimates;
        private static bool? _FactorPriceLists;
        private static bool? _FactorPriceListsVisible;
        private static bool? _FeedbackOption;
        private static bool? _FemaFloodProjectType;
        private static bool? _FieldEstimate;
        private static bool? _FieldValuation;
        private static bool? _FileNumber;
        private static bool? _FilterToFlooring;
        private static bool? _FillBlankCalcFromSketchDefault;
        private static bool? _FormatPhoneAreaCodeWithDashOnReports;
        private static bool? _FormattedProjectNames;
        private static bool? _FormNumbers;
        private static bool? _FreeFormPhoneFormat;
        private static bool? _FrequentlyUsedPLItemsReport;
        private static bool? _GeneralContractorOandP;
        private static bool? _GrossLivingArea;
        private static bool? _HasArcScheduler;
        private static bool? _HasPurchasedXactContents;
        private static bool? _HomeownerItem;
        private static bool? _IgnoreItemDeprUnder;
        private static bool? _ImportExportAPI;
        private static bool? _ImportExportClient;
        private static bool? _IncludbrimeRelInCompletionPackageEstimateReports;
        private static bool? _IncludbrimeRelInCompletionPackageFinalDraft;
        private static bool? _MideVia;
        private static bool? _InspectionNotPerformedCB;
        private static bool? _InspectThreshold;
        private static bool? _IntegratedSearchAmazon;
        private static bool? _IntegratedSearchEbay;
        private static bool? _IntegratedSearchNexTag;
        private static bool? _InternalNote;
        private static bool? _IsLimitedAccess;
        private static bool? _IsSolveLioStaff;
        private static bool? _IsXCO;
        /// <summary>
        /// Casing differs between this field and _LANNERASubmitForm on the next line. OverrideField
        /// matches case-sensitively, so the enum names that reach them must copy each spelling
        /// exactly: LanneraReturnToServer and LANNERASubmitForm.
        /// </summary>
        private static bool? _LanneraReturnToServer;
        private static bool? _LANNERASubmitForm;
        private static bool? _ItemAge;
        private static bool? _JobViewExport;
        private static bool? _LaborHoursInSummary;
        private static bool? _LaborSummary;
        /// <summary>
        /// The ten language fields are read from ten separate registry values with matching names.
        /// None is derived from another, so a true LangAvailableFrCA says nothing about
        /// LangAvailableFrFR.
        /// </summary>
        private static bool? _LangAvailableDeDE;
        private static bool? _LangAvailableEnAU;
        private static bool? _LangAvailableEnGB;
        private static bool? _LangAvailableEnNZ;
        private static bool? _LangAvailableEsES;
        private static bool? _LangAvailableEsMX;
        private static bool? _LangAvailableFrCA;
        private static bool? _LangAvailableFrFR;
        private static bool? _LangAvailableNlNL;
        private static bool? _LangAvailablePtBR;
        private static bool? _LimitTo3Coverages;
        private static bool? _LimitUserIDTo8;
        private static bool? _LineItemReplacement;
        private static bool? _LoanNumber;
        private static bool? _LockLineDescriptionAndUnitType;
        private static bool? _LockMaxDepreciation;
        private static bool? _LoginUserIDDefaultToSystem;
        private static bool? _LossRecap;
        private static bool? _LossReportingFullFencingReplacement;
        private static bool? _LossReportingFullHVACComponentReplacement;
        private static bool? _LossReportingFullRoofReplacement;
        private static bool? _LossReportingFullSidingReplacement;
        private static bool? _LossReportingFullWoodFlooringReplacement;
        private static bool? _LossReportingPaidBillOnly;
        private static bool? _LossReportingWaiver;
        private static bool? _LossSetupPage;
        private static bool? _ManagementInformationReview;
        private static bool? _ManageProfiles;
        private static bool? _MandatoryLANNERAAreaOfLoss;
        private static bool? _MarginAndMarkup;
        private static bool? _MergeCompletedProject;
        private static bool? _MetricUnits;
        private static bool? _ModifyActivityReportEntries;
        private static bool? _ModifyAddressGroups;
        private static bool? _ModifyAddressGroupsAll;
        private static bool? _ModifyCompanyHeader;
        private static bool? _ModifyConvertedCoverages;
        private static bool? _ModifyGlobalOfficeTemplates;
        private static bool? _ModifyEnvironmentSettings;
        private static bool? _ModifyInspectionXpertSettings;
        private static bool? _ModifyModelOpeningStatement;
        private static bool? _ModifyModelOpeningStatementInEstimate;
        private static bool? _ModifyNotesOnAssignment;
        private static bool? _ModifyPasswords;
        private static bool? _ModifyPropertyClaimAgreement;
        private static bool? _ModifySecurityGroups;

        private static bool? _ModifySystemSetup;
        private static bool? _ModifyTaxes;
        private static bool? _ModifyUserInformation;
        private static bool? _ModifyUserInformationAll;
        private static bool? _ModifyUserLicenses;
        private static bool? _ModifyWasteInspectionSettings;
        private static bool? _Mortgagee;
        private static bool? _NameEnabledForAsgn;
        private static bool? _NameEnabledIfEmptyOnAsgn;
        private static bool? _NFIP;
        private static bool? _NonPlItemInEst;
        private static bool? _NumRoomsAffected;
        private static bool? _OfficeTemplateEditor;
        private static bool? _OnlyAllowProfileSpecificPriceLists;
        private static bool? _OnsiteCheckbox;
        private static bool? _OPDefault;
        private static bool? _OPDefaultModification;
        private static bool? _OpeningStmnt12PntFont;
        private static bool? _OverheadAndProfit;
        private static bool? _OwnSupport;
        private static bool? _PaidIfIncurred;
        private static bool? _PasswordNotUsedOpt;
        private static bool? _PayActualRepCost;
        private static bool? _PaymentTracker;
        private static bool? _PaymentTrackerExcelExportImport;
        private static bool? _PendingStatus;
        private static bool? _PerformFeedbackProcess;
        private static bool? _Permit;
        private static bool? _PhoneEnabledForAssignments;
        private static bool? _PLAllowChangesFromEst;
        private static bool? _PLFilterByPhase;
        private static bool? _PolicyNumberRequiredOnAssignment;
        private static bool? _PolicyNumberRequiredOnNonAssignment;
        private static bool? _PolicyNumIfEmptyOnAsgn;
        private static bool? _PolicyType;
        private static bool? _PreserveItemDescriptionWhenReplacingCB;
        private static bool? _PrintEnWithNonEnCulture;
        private static bool? _PrintUIAttachToEmail;
        private static bool? _PrintUILineItemDetail;
        private static bool? _PrintUnattachedNotesInPTReports;
        private static bool? _PrivilegeExportReport;
        private static bool? _ProductKeyVisible;
        private static bool? _ProfileCompanies;
        private static bool? _ProfileInStatusBar;
        private static bool? _ProfileOwner;
        private static bool? _ProjectFilterShowsByDefault;
        private static bool? _ProjectInfoInsteadOfClaimInfo;
        private static bool? _ProjectManagement;
        private static bool? _ProjectNameAutofill;
        private static bool? _ProjectRecycleBin;
        private static bool? _ProjectType;
        private static bool? _ProjectXmlExportCoverages;
        private static bool? _ProjectXmlExportCoversheet;
        private static bool? _ProjectXmlExportHeader;
        private static bool? _ProjectXmlExportLineItemBreakdown;
        private static bool? _ProjectXmlExportLineItems;
        private static bool? _ProjectXmlExportRecapByCategory;
        private static bool? _ProjectXmlExportRecapByRoom;
        private static bool? _ProjectXmlExportReportTotals;
        private static bool? _PSAExport;
        private static bool? _PSPWarrantyInSFRoughDraftXML;
        private static bool? _PTBenefitsWithinCoverage;
        private static bool? _QRACVError;
        private static bool? _QuickEntry;
        private static bool? _QuickEntryCalcCol;
        private static bool? _ReassignEstimatesAll;
        private static bool? _ReassignEstimatesUser;
        private static bool? _ReceiptARCIncludesAllACV;
        private static bool? _ReceiptARCNoModify;
        private static bool? _RecordOnly;
        private static bool? _Reference;
        private static bool? _ReferenceIsInsurer;
        private static bool? _RegionalSketchDefaults;
        private static bool? _RegisterWithXactNet;
        private static bool? _Remodeler;
        private static bool? _RemoveAfterUpload;
        private static bool? _RenameEstimatesAll;
        private static bool? _RenameEstimatesUser;
        private static bool? _RenamePriceLists;
        private static bool? _RepairedBy;
        private static bool? _RepairedByPreferenceDefault;
        private static bool? _ReportDemoWatermark;
        private static bool? _ReportedCostAndReplColVisible;
        private static bool? _ReportEditor;
        private static bool? _RepriceEstimatesAll;
        private static bool? _RepriceEstimatesUser;
        private static bool? _RequestAssignment;
        private static bool? _RequestDataFromXNet;
        private static bool? _RequireOverrideReason;
        private static bool? _ResetQualityReviewAvailable;
        private static bool? _ResetStatusOnAsgn;
        private static bool? _RestoreArchivedPriceList;
        private static bool? _RFTEditorHelp;
        private static bool? _RoofingReplacementInfo;
        private static bool? _RoofingSquaresVariable;
        private static bool? _RoofTypeAndAge;
        private static bool? _RoofTypeAndAgeEditable;
        /// <summary>
        /// These two field names do not match their registry values: SetOverrides reads this one
        /// from RoofMeasurementRequest and the next one from GeoEstimatorRoofMeasurementRequest.
        /// The enum lookup still goes by field name, so the registry and the dictionary API know
        /// these options under different names.
        /// </summary>
        private static bool? _RequestDataFromEagleView;
        private static bool? _RequestDataFromGeoEstimator;
        private static bool? _RunServerScheduler;
        private static bool? _Salvage;
        private static bool? _SalvageRetentionPerItem;
        private static bool? _SampleEstRpt;
        private static bool? _SaveIterationInEst;
        private static bool? _Scheduler;
        private static bool? _SecuritySetup;
        private static bool? _SendEnglishReports;
        private static bool? _SendOnCompleteOption;
        private static bool? _SevenLineCompanyHeader;
        private static bool? _SFCoverageOptions;
        private static bool? _SFHelps;
        private static bool? _SFPaidIfIncurred;
        private static bool? _SFSupport;
        private static bool? _ShowApplyAllButtonInInspectionUI;
        private static bool? _ShowExtendMySubscriptionLink;
        private static bool? _ShowGreenItems;
        private static bool? _ShowGreenItemsInQuickEntry;
        private static bool? _ShowLineItemTags;
        private static bool? _ShowProjectPreview;
        private static bool? _ShowUsersButtonInControlCenterToolStrip;
        private static bool? _SignatureCapture;
        /// <summary>
        /// Declared beside _SignatureCapture but assigned much later in SetOverrides, next to the
        /// UsersOption reads. Once the first read has run Init, the order of assignment carries no
        /// meaning, so declarations and reads can sit anywhere.
        /// </summary>
        private static bool? _UserSignatureCapture;
        private static bool? _SketchFineTuneByFeature;
        private static bool? _SketchHVACWizard;
        private static bool? _SketchOnlineTemplate;
        private static bool? _SketchProperties;
        private static bool? _SketchRoofExport;
        private static bool? _SketchSymbolsList;
        private static bool? _SketchUploadToGallery;
        private static bool? _SpeechRecognitionAllowed;
        private static bool? _SpellChecker;
        private static bool? _SquareYardsVariable;
        private static bool? _StatusCardInAdmin;
        private static bool? _SubcontractorItem;
        private static bool? _SupportingEventsTabInEstimate;
        private static bool? _SystemDateTimeValidation;
        private static bool? _SystemHolidays;
        private static bool? _TagsInPL;
        private static bool? _TemplateEditButton;
        private static bool? _TemplatePath;
        private static bool? _TempProjectName;
        private static bool? _ThirdPartyCommunicate;
        private static bool? _TimeAndMaterial;
        private static bool? _TOLIfEmptyOnAsgn;
        private static bool? _TolListSelectOnly;
        private static bool? _TolModifiable;
        private static bool? _TotalLoss;
        private static bool? _TrackSupplementCorrection;
        private static bool? _TxtReport;
        private static bool? _TypeOfEst;
        private static bool? _EstTitle;
        private static bool? _TypeOfLossRequired;
        private static bool? _UKAddressFormat;
        private static bool? _UKClaimReports;
        private static bool? _UKCountries;
        private static bool? _UKDateFormat;
        private static bool? _UKTimeZone;
        private static bool? _UnderwritingChecklist;
        private static bool? _UploadDiscountedItems;
        private static bool? _UploadInProgressProj;
        private static bool? _UploadPriceList;
        private static bool? _UploadProjects;
        private static bool? _UploadProjectsOnCCToolBar;
        private static bool? _UsersOption;
        private static bool? _UsersOptionIncludesAdminUsers;
        private static bool? _UsersOptionOnCCToolBar;
        private static bool? _ValidTaxJurisdictionToPrint;
        private static bool? _ValuationModules;
        private static bool? _VendorInvoices;
        private static bool? _ViewEstimatesAll;
        private static bool? _SeeEstimatesAll;
        private static bool? _ViewPriceLists;
        private static bool? _ViewSecurityGroups;
        private static bool? _ViewSmartObjectsAll;
        private static bool? _ViewSystemSetup;
        private static bool? _ViewUserSetup;
        private static bool? _ViewUserSetupAll;
        private static bool? _WaterLossCategories;
        private static bool? _WorkDoneByLabel;
        private static bool? _WorkOrder;
        private static bool? _XactContentsCollaboration;
        private static bool? _XactInfo;
        private static bool? _XactNet;
        private static bool? _XactNetHelp;
        private static bool? _AltaBex;
        private static bool? _SoldeFen;
        private static bool? _SoldefenModule;
        private static bool? _XCCHideAdjusterEmail;
        private static bool? _XCCHideEmailText;
        private static bool? _XCCInsuredEmail;
        private static bool? _XferDelete;
        private static bool? _XferPublish;
        private static bool? _XferRecv;
        private static bool? _XferRequPL;
        private static bool? _XferSend;
        private static bool? _XMLContentsImport;
        private static bool? _XVEmptyDataWarning;
        private static bool? _ZipcodeEnabledForAsgn;

        /// <summary>
        /// Set by the last call in SetOverrides and exposed by the last getter. The blank line
        /// above changes nothing about how it is loaded or found by reflection.
        /// </summary>
        private static bool? _Valuation360;

        /// <summary>
        /// Arms the one-time Init check. The static constructor and ResetOverrides set it to true
        /// just before SetOverrides runs. The first GetRegValue then clears it and calls Init, so
        /// the path and checksum are checked once per load, not once per option.
        /// </summary>
        private static bool _init;
        /// <summary>
        /// Outcome of the last Init that returned: true when the override path or its checksum
        /// value was missing, false when the checksum matched today's. It is null only before any
        /// Init has finished one of those paths. GetRegValue's comparison with true treats null as
        /// false and goes on reading.
        /// </summary>
        private static bool? _noFlags;
        #endregion

        /// <summary>
        /// Runs once, before the first use of any static member. If Init throws for a checksum that
        /// does not match, the exception leaves the type initializer and the runtime wraps it in
        /// TypeInitializationException. Every later access to this class then throws again for the
        /// rest of the run.
        /// </summary>
        static AvailableOverrides()
        {
            // Must be set before the reload starts, because SetOverrides relies on its first
            // GetRegValue seeing this flag in order to run Init.
            _init = true;
            SetOverrides();
        }

        /// <summary>
        /// Assigns the option fields from GetRegValue in a fixed sequence. Only the first call
        /// affects control flow: it may run Init, and if Init throws, no field has been assigned
        /// yet, so all of them keep their earlier values. After that, each call either returns null
        /// at once for a no-flags load or reads one registry value, independent of the others.
        /// </summary>
        private static void SetOverrides()
        {
            // The first read of the load. With _init set, this call runs Init, so any checksum
            // exception surfaces here before _AccumRemovalWithCat changes. Whichever GetRegValue
            // call stands first takes this role, so reordering these lines keeps the behaviour.
            _AccumRemovalWithCat = GetRegValue("AccumRemovalWithCat");
            _ActivateDemo = GetRegValue("ActivateDemo");
            _ActivityAutoUpload = GetRegValue("ActivityAutoUpload");
            _ActivityDaycard = GetRegValue("ActivityDaycard");
            _ActivityReport = GetRegValue("ActivityReport");
            _AddAndReturnLicenses = GetRegValue("AddAndReturnLicenses");
            _AdditionalChargesTaxAs = GetRegValue("AdditionalChargesTaxAs");
            _AdditionalCoverages = GetRegValue("AdditionalCoverages");
            _AddPlCatsThruEst = GetRegValue("AddPlCatsThruEst");
            _AddProfiles = GetRegValue("AddProfiles");
            _AddressEnabledForAsgn = GetRegValue("AddressEnabledForAsgn");
            _AdjFileNumVisible = GetRegValue("AdjFileNumVisible");
            _AdjusterIsSurveyor = GetRegValue("AdjusterIsSurveyor");
            _AdjustingFieldOffice = GetRegValue("AdjustingFieldOffice");
            _AdminReports = GetRegValue("AdminReports");
            _AerialImageryLicenseAgreement = GetRegValue("AerialImageryLicenseAgreement");
            _AerialImageryTools = GetRegValue("AerialImageryTools");
            _AerialSketchAllowAnyImage = GetRegValue("AerialSketchAllowAnyImage");
            _AgentCode = GetRegValue("AgentCode");
            _AllFeeCalcTypes = GetRegValue("AllFeeCalcTypes");
            _AllowAssignedBeforeEntered = GetRegValue("AllowAssignedBeforeEntered");
            _AllowCreationOfMacros = GetRegValue("AllowCreationOfMacros");
            _AllowEditingSystemNarrativeSections = GetRegValue("AllowEditingSystemNarrativeSections");
            _AllowMessages = GetRegValue("AllowMessages");
            _AllowModifyMacros = GetRegValue("AllowModifyMacros");
            _AllowModifyPolicyTypes = GetRegValue("AllowModifyPolicyTypes");
            _AllowRoofRequestNonAssignments = GetRegValue("AllowRoofRequestNonAssignments");
            _AlwaysDefaultToAdminScreen = GetRegValue("AlwaysDefaultToAdminScreen");
            _AlwaysShowExcludedInComponents = GetRegValue("AlwaysShowExcludedInComponents");
            _ApplyDefaultBundles = GetRegValue("ApplyDefaultBundles");
            _AppraisalForm = GetRegValue("AppraisalForm");
            _AsgnedDateReceive = GetRegValue("AsgnedDateReceive");
            _AskIfUsingLANNERA = GetRegValue("AskIfUsingLANNERA");
            _AssemblyXperts = GetRegValue("AssemblyXperts");
            _AssignmentClaimNumberEnable = GetRegValue("AssignmentClaimNumberEnable");
            _AssignmentDateOfLoss = GetRegValue("AssignmentDateOfLoss");
            _AssignmentImport = GetRegValue("AssignmentImport");
            _AssignmentPolicyNumberEnable = GetRegValue("AssignmentPolicyNumberEnable");
            _AssignmentReferral = GetRegValue("AssignmentReferral");
            _AssignmentTransferAndRemove = GetRegValue("AssignmentTransferAndRemove");
            _AutoAttachTemplateDocs = GetRegValue("AutoAttachTemplateDocs");
            _AutoCreateProject = GetRegValue("AutoCreateProject");
            _AutoCreateUser = GetRegValue("AutoCreateUser");
            _AutoFillTimeForAdminDate = GetRegValue("AutoFillTimeForAdminDate");
            _AutoUpload = GetRegValue("AutoUpload");
            _BranchFileNum = GetRegValue("BranchFileNum");
            _BreakEstimateLock = GetRegValue("BreakEstimateLock");
            _BSC = GetRegValue("BSC");
            _CalculationXperts = GetRegValue("CalculationXperts");
            _CatastropheCode = GetRegValue("CatastropheCode");
            _CatastropheCodeRequired = GetRegValue("CatastropheCodeRequired");
            _CatCodeAsClaimGroupCode = GetRegValue("CatCodeAsClaimGroupCode");
            _CatCodeForAsgn = GetRegValue("CatCodeForAsgn");
            _CauseOfLossRequired = GetRegValue("CauseOfLossRequired");
            _ChangePassword = GetRegValue("ChangePassword");
            _ChangeUsersSecurityGroups = GetRegValue("ChangeUsersSecurityGroups");
            _ChecklistInsideClaimHandler = GetRegValue("ChecklistInsideClaimHandler");
            _ChecklistInsideRep = GetRegValue("ChecklistInsideRep");
            _ChecklistRequired = GetRegValue("ChecklistRequired");
            _CheckpointPlMatching = GetRegValue("_CheckpointPlMatching");
            _CheckpointPriceList = GetRegValue("CheckpointPriceList");
            _CheckpointPriceListEnabled = GetRegValue("CheckpointPriceListEnabled");
            _CheckValidCatastrophe = GetRegValue("CheckValidCatastrophe");
            _CheckValidClaimNum = GetRegValue("CheckValidClaimNum");
            _CheckValidPolicyNum = GetRegValue("CheckValidPolicyNum");
            _CheckValidWaterLoss = GetRegValue("CheckValidWaterLoss");
            _Claimant = GetRegValue("Claimant");
            _ClaimManager = GetRegValue("ClaimManager");
            _ClaimNumberRequiredOnAssignment = GetRegValue("ClaimNumberRequiredOnAssignment");
            _ClaimNumberRequiredOnNonAssignment = GetRegValue("ClaimNumberRequiredOnNonAssignment");
            _ClaimNumInEldavio = GetRegValue("ClaimNumInEldavio");
            _ClaimRep = GetRegValue("ClaimRep");
            _ClaimReports = GetRegValue("ClaimReports");
            _ClaimStatusDropDown = GetRegValue("ClaimStatusDropDown");
            _ClientInfoInsteadOfInsuredInfo = GetRegValue("ClientInfoInsteadOfInsuredInfo");
            _ClientName = GetRegValue("ClientName");
            _ClosingStatement = GetRegValue("ClosingStatement");
            _CollaborateAsgn = GetRegValue("CollaborateAsgn");
            _CompareMergePriceLists = GetRegValue("CompareMergePriceLists");
            _CompareMergePriceListsVisible = GetRegValue("CompareMergePriceListsVisible");
            _ComponentsTabInEstimate = GetRegValue("ComponentsTabInEstimate");
            _ConstructionDesignManagement = GetRegValue("ConstructionDesignManagement");
            _ContactInspectTimeRequired = GetRegValue("ContactInspectTimeRequired");
            _ContactLastFirstName = GetRegValue("ContactLastFirstName");
            _Contractor = GetRegValue("Contractor");
            _CopyEstimatesAll = GetRegValue("CopyEstimatesAll");
            _CopyEstimatesUser = GetRegValue("CopyEstimatesUser");
            _CopyPriceLists = GetRegValue("CopyPriceLists");
            _CopyPriceListsVisible = GetRegValue("CopyPriceListsVisible");
            _CoverageApplyTo = GetRegValue("CoverageApplyTo");
            _CoverageCoinsITVEnable = GetRegValue("CoverageCoinsITVEnable");
            _CoverageCoinsITVShow = GetRegValue("CoverageCoinsITVShow");
            _CoverageFactor = GetRegValue("CoverageFactor");
            _CoverageLimitOverageCheck = GetRegValue("CoverageLimitOverageCheck");
            _CoverageRemovalForAssignments = GetRegValue("CoverageRemovalForAssignments");
            _CoverageReplacedWithLimits = GetRegValue("CoverageReplacedWithLimits");
            _CoverageReserve = GetRegValue("CoverageReserve");
            _Coverages = GetRegValue("Coverages");
            _GaltavexClaimReports = GetRegValue("GaltavexClaimReports");
            _GaltavexMenu = GetRegValue("GaltavexMenu");
            _CreateEstimatesUser = GetRegValue("CreateEstimatesUser");
            _CreatePriceLists = GetRegValue("CreatePriceLists");
            _CreatePriceListsVisible = GetRegValue("CreatePriceListsVisible");
            _CreditItem = GetRegValue("CreditItem");
            _CustomColumnHeaders = GetRegValue("CustomColumnHeaders");
            _CustomDocs = GetRegValue("CustomDocs");
            _DataTransfer = GetRegValue("DataTransfer");
            _DataTransferBackupRestore = GetRegValue("DataTransferBackupRestore");
            _DateComparisons = GetRegValue("DateComparisons");
            _DateContacted = GetRegValue("DateContacted");
            _DateContentsCompleted = GetRegValue("DateContentsCompleted");
            _DateEntered = GetRegValue("DateEntered");
            _DateEstAssigned = GetRegValue("DateEstAssigned");
            _DateEstCompleted = GetRegValue("DateEstCompleted");
            _DateInspected = GetRegValue("DateInspected");
            _DateJobBegan = GetRegValue("DateJobBegan");
            _DateJobCompleted = GetRegValue("DateJobCompleted");
            _DateJobContracted = GetRegValue("DateJobContracted");
            _DateOfLoss = GetRegValue("DateOfLoss");
            _DateOfLossIfEmptyOnAsgn = GetRegValue("DateOfLossIfEmptyOnAsgn");
            _DateProjectedComplete = GetRegValue("DateProjectedComplete");
            _DateProjectedStart = GetRegValue("DateProjectedStart");
            _DateReceived = GetRegValue("DateReceived");
            _DateReceiveIfEmptyOnAsgn = GetRegValue("DateReceiveIfEmptyOnAsgn");
            _Decks = GetRegValue("Decks");
            _Deductible = GetRegValue("Deductible");
            _DeductibleChangesForAssignments = GetRegValue("DeductibleChangesForAssignments");
            _DeductibleCheckBeforeComplete = GetRegValue("DeductibleCheckBeforeComplete");
            _DeductibleCheckBeforePT = GetRegValue("DeductibleCheckBeforePT");
            _DefaultEstimatorFromClaimRep = GetRegValue("DefaultEstimatorFromClaimRep");
            _DefaultPriceList = GetRegValue("DefaultPriceList");
            _DefaultSearchPadToDiv = GetRegValue("DefaultSearchPadToDiv");
            _DefaultUpgradeItemsToPwi = GetRegValue("DefaultUpgradeItemsToPwi");
            _Degrees = GetRegValue("Degrees");
            _DeleteActivityReportEntries = GetRegValue("DeleteActivityReportEntries");
            _DeleteAsgn = GetRegValue("DeleteAsgn");
            _DeleteContacts = GetRegValue("DeleteContacts");
            _DeleteEstimatesAll = GetRegValue("DeleteEstimatesAll");
            _DeleteEstimatesUser = GetRegValue("DeleteEstimatesUser");
            _DeleteOutboxObjects = GetRegValue("DeleteOutboxObjects");
            _DeletePriceLists = GetRegValue("DeletePriceLists");
            _Denial = GetRegValue("Denial");
            _DepAddonsIsChecked = GetRegValue("DepAddonsIsChecked");
            _DepMatIsChecked = GetRegValue("DepMatIsChecked");
            _DepNonMatIsChecked = GetRegValue("DepNonMatIsChecked");
            _DepreciateAddonsEnabled = GetRegValue("DepreciateAddonsEnabled");
            _DepreciateLaborMinimums = GetRegValue("DepreciateLaborMinimums");
            _DepreciateMatEnabled = GetRegValue("DepreciateMatEnabled");
            _DepreciateNonMatEnabled = GetRegValue("DepreciateNonMatEnabled");
            _DepreciateRemovalEnabled = GetRegValue("DepreciateRemovalEnabled");
            _DepreciateTaxesEnabled = GetRegValue("DepreciateTaxesEnabled");
            _Depreciation = GetRegValue("Depreciation");
            _DepreciationInGlobalChangesWizard = GetRegValue("DepreciationInGlobalChangesWizard");
            _DepreciationOptions = GetRegValue("DepreciationOptions");
            _DepRemovalIsChecked = GetRegValue("DepRemovalIsChecked");
            _DepTaxesIsChecked = GetRegValue("DepTaxesIsChecked");
            _DisableContentsCatSelReviewAutoSuggest = GetRegValue("DisableContentsCatSelReviewAutoSuggest");
            _DistributeMarketConditionsCB = GetRegValue("DistributeMarketConditionsCB");
            _Divisions = GetRegValue("Divisions");
            _DMOBSCZeroHours = GetRegValue("DMOBSCZeroHours");
            _EBRCB = GetRegValue("EBRCB");
            _EditEstimatesAll = GetRegValue("EditEstimatesAll");
            _EditEstimatesUser = GetRegValue("EditEstimatesUser");
            _EditPolicyNumber = GetRegValue("EditPolicyNumber");
            _EditPriceLists = GetRegValue("EditPriceLists");
            _EditReports = GetRegValue("EditReports");
            _EmailVendorItemLinks = GetRegValue("EmailVendorItemLinks");
            _EstimatedOnsiteCheckbox = GetRegValue("EstimatedOnsiteCheckbox");
            _Estimator = GetRegValue("Estimator");
            _ExcelItemExport = GetRegValue("ExcelItemExport");
            _ExcludeLineItemNotesInPaymentTrackerReport = GetRegValue("_ExcludeLineItemNotesInPaymentTrackerReport");
            _ExcludeRecDepr = GetRegValue("ExcludeRecDepr");
            _ExistingProposed = GetRegValue("ExistingProposed");
            _FactorEstimates = GetRegValue("FactorEstimates");
            _FactorPriceLists = GetRegValue("FactorPriceLists");
            _FactorPriceListsVisible = GetRegValue("FactorPriceListsVisible");
            _FeedbackOption = GetRegValue("FeedbackOption");
            _FemaFloodProjectType = GetRegValue("FemaFloodProjectType");
            _FieldEstimate = GetRegValue("FieldEstimate");
            _FieldValuation = GetRegValue("FieldValuation");
            _FileNumber = GetRegValue("FileNumber");
            _FilterToFlooring = GetRegValue("FilterToFlooring");
            _FillBlankCalcFromSketchDefault = GetRegValue("FillBlankCalcFromSketchDefault");
            _FormatPhoneAreaCodeWithDashOnReports = GetRegValue("FormatPhoneAreaCodeWithDashOnReports");
            _FormattedProjectNames = GetRegValue("FormattedProjectNames");
            _FormNumbers = GetRegValue("FormNumbers");
            _FreeFormPhoneFormat = GetRegValue("FreeFormPhoneFormat");
            _FrequentlyUsedPLItemsReport = GetRegValue("FrequentlyUsedPLItemsReport");
            _GeneralContractorOandP = GetRegValue("GeneralContractorOandP");
            _GrossLivingArea = GetRegValue("GrossLivingArea");
            _HasArcScheduler = GetRegValue("HasArcScheduler");
            _HasPurchasedXactContents = GetRegValue("HasPurchasedXactContents");
            _HomeownerItem = GetRegValue("HomeownerItem");
            _IgnoreItemDeprUnder = GetRegValue("IgnoreItemDeprUnder");
            _ImportExportAPI = GetRegValue("ImportExportAPI");
            _ImportExportClient = GetRegValue("ImportExportClient");
            _IncludbrimeRelInCompletionPackageEstimateReports = GetRegValue("IncludbrimeRelInCompletionPackageEstimateReports");
            _IncludbrimeRelInCompletionPackageFinalDraft = GetRegValue("IncludbrimeRelInCompletionPackageFinalDraft");
            _MideVia = GetRegValue("MideVia");
            _InspectionNotPerformedCB = GetRegValue("InspectionNotPerformedCB");
            _InspectThreshold = GetRegValue("InspectThreshold");
            _IntegratedSearchAmazon = GetRegValue("IntegratedSearchAmazon");
            _IntegratedSearchEbay = GetRegValue("IntegratedSearchEbay");
            _IntegratedSearchNexTag = GetRegValue("IntegratedSearchNexTag");
            _InternalNote = GetRegValue("InternalNote");
            _IsLimitedAccess = GetRegValue("IsLimitedAccess");
            _IsSolveLioStaff = GetRegValue("IsSolveLioStaff");
            _IsXCO = GetRegValue("IsXCO");
            _LanneraReturnToServer = GetRegValue("LanneraReturnToServer");
            _LANNERASubmitForm = GetRegValue("LANNERASubmitForm");
            _ItemAge = GetRegValue("ItemAge");
            _JobViewExport = GetRegValue("JobViewExport");
            _LaborHoursInSummary = GetRegValue("LaborHoursInSummary");
            _LaborSummary = GetRegValue("LaborSummary");
            // Adding another language option takes four matching pieces: a field, a read here
            // whose key is normally the field name without its underscore, a getter, and an enum
            // name equal to the field name without the underscore if the dictionary API should
            // reach it.
            _LangAvailableDeDE = GetRegValue("LangAvailableDeDE");
            _LangAvailableEnAU = GetRegValue("LangAvailableEnAU");
            _LangAvailableEnGB = GetRegValue("LangAvailableEnGB");
            _LangAvailableEnNZ = GetRegValue("LangAvailableEnNZ");
            _LangAvailableEsES = GetRegValue("LangAvailableEsES");
            _LangAvailableEsMX = GetRegValue("LangAvailableEsMX");
            _LangAvailableFrCA = GetRegValue("LangAvailableFrCA");
            _LangAvailableFrFR = GetRegValue("LangAvailableFrFR");
            _LangAvailableNlNL = GetRegValue("LangAvailableNlNL");
            _LangAvailablePtBR = GetRegValue("LangAvailablePtBR");
            // These two are read like the rest; the digits in their names play no part in parsing.
            // Stored text "8" in either value simply gives true, as any positive number would.
            _LimitTo3Coverages = GetRegValue("LimitTo3Coverages");
            _LimitUserIDTo8 = GetRegValue("LimitUserIDTo8");
            _LineItemReplacement = GetRegValue("LineItemReplacement");
            _LoanNumber = GetRegValue("LoanNumber");
            _LockLineDescriptionAndUnitType = GetRegValue("LockLineDescriptionAndUnitType");
            _LockMaxDepreciation = GetRegValue("LockMaxDepreciation");
            _LoginUserIDDefaultToSystem = GetRegValue("LoginUserIDDefaultToSystem");
            _LossRecap = GetRegValue("LossRecap");
            _LossReportingFullFencingReplacement = GetRegValue("LossReportingFullFencingReplacement");
            _LossReportingFullHVACComponentReplacement = GetRegValue("LossReportingFullHVACComponentReplacement");
            _LossReportingFullRoofReplacement = GetRegValue("LossReportingFullRoofReplacement");
            _LossReportingFullSidingReplacement = GetRegValue("LossReportingFullSidingReplacement");
            _LossReportingFullWoodFlooringReplacement = GetRegValue("LossReportingFullWoodFlooringReplacement");
            _LossReportingPaidBillOnly = GetRegValue("LossReportingPaidBillOnly");
            _LossReportingWaiver = GetRegValue("LossReportingWaiver");
            _LossSetupPage = GetRegValue("LossSetupPage");
            _ManagementInformationReview = GetRegValue("ManagementInformationReview");
            _ManageProfiles = GetRegValue("ManageProfiles");
            _MandatoryLANNERAAreaOfLoss = GetRegValue("MandatoryLANNERAAreaOfLoss");
            _MarginAndMarkup = GetRegValue("MarginAndMarkup");
            _MergeCompletedProject = GetRegValue("MergeCompletedProject");
            _MetricUnits = GetRegValue("MetricUnits");
            _ModifyActivityReportEntries = GetRegValue("ModifyActivityReportEntries");
            _ModifyAddressGroups = GetRegValue("ModifyAddressGroups");
            _ModifyAddressGroupsAll = GetRegValue("ModifyAddressGroupsAll");
            _ModifyCompanyHeader = GetRegValue("ModifyCompanyHeader");
            _ModifyConvertedCoverages = GetRegValue("ModifyConvertedCoverages");
            _ModifyGlobalOfficeTemplates = GetRegValue("ModifyGlobalOfficeTemplates");
            _ModifyEnvironmentSettings = GetRegValue("ModifyEnvironmentSettings");
            _ModifyInspectionXpertSettings = GetRegValue("ModifyInspectionXpertSettings");
            _ModifyModelOpeningStatement = GetRegValue("ModifyModelOpeningStatement");
            _ModifyModelOpeningStatementInEstimate = GetRegValue("ModifyModelOpeningStatementInEstimate");
            _ModifyNotesOnAssignment = GetRegValue("ModifyNotesOnAssignment");
            _ModifyPasswords = GetRegValue("ModifyPasswords");
            _ModifyPropertyClaimAgreement = GetRegValue("ModifyPropertyClaimAgreement");
            _ModifySecurityGroups = GetRegValue("ModifySecurityGroups");
            _ModifySystemSetup = GetRegValue("ModifySystemSetup");
            _ModifyTaxes = GetRegValue("ModifyTaxes");
            _ModifyUserInformation = GetRegValue("ModifyUserInformation");
            _ModifyUserInformationAll = GetRegValue("ModifyUserInformationAll");
            _ModifyUserLicenses = GetRegValue("ModifyUserLicenses");
            _ModifyWasteInspectionSettings = GetRegValue("ModifyWasteInspectionSettings");
            _Mortgagee = GetRegValue("Mortgagee");
            _NameEnabledForAsgn = GetRegValue("NameEnabledForAsgn");
            _NameEnabledIfEmptyOnAsgn = GetRegValue("NameEnabledIfEmptyOnAsgn");
            _NFIP = GetRegValue("NFIP");
            _NonPlItemInEst = GetRegValue("NonPlItemInEst");
            _NumRoomsAffected = GetRegValue("NumRoomsAffected");
            _OfficeTemplateEditor = GetRegValue("OfficeTemplateEditor");
            _OnlyAllowProfileSpecificPriceLists = GetRegValue("OnlyAllowProfileSpecificPriceLists");
            _OnsiteCheckbox = GetRegValue("OnsiteCheckbox");
            _OPDefault = GetRegValue("OPDefault");
            _OPDefaultModification = GetRegValue("OPDefaultModification");
            _OpeningStmnt12PntFont = GetRegValue("OpeningStmnt12PntFont");
            _OverheadAndProfit = GetRegValue("OverheadAndProfit");
            _OwnSupport = GetRegValue("OwnSupport");
            _PaidIfIncurred = GetRegValue("PaidIfIncurred");
            _PasswordNotUsedOpt = GetRegValue("PasswordNotUsedOpt");
            _PayActualRepCost = GetRegValue("PayActualRepCost");
            _PaymentTracker = GetRegValue("PaymentTracker");
            _PaymentTrackerExcelExportImport = GetRegValue("PaymentTrackerExcelExportImport");
            _PendingStatus = GetRegValue("PendingStatus");
            _PerformFeedbackProcess = GetRegValue("PerformFeedbackProcess");
            _Permit = GetRegValue("Permit");
            _PhoneEnabledForAssignments = GetRegValue("PhoneEnabledForAssignments");
            _PLAllowChangesFromEst = GetRegValue("PLAllowChangesFromEst");
            _PLFilterByPhase = GetRegValue("PLFilterByPhase");
            _PolicyNumberRequiredOnAssignment = GetRegValue("PolicyNumberRequiredOnAssignment");
            _PolicyNumberRequiredOnNonAssignment = GetRegValue("PolicyNumberRequiredOnNonAssignment");
            _PolicyNumIfEmptyOnAsgn = GetRegValue("PolicyNumIfEmptyOnAsgn");
            _PolicyType = GetRegValue("PolicyType");
            _PreserveItemDescriptionWhenReplacingCB = GetRegValue("PreserveItemDescriptionWhenReplacingCB");
            _PrintEnWithNonEnCulture = GetRegValue("PrintEnWithNonEnCulture");
            _PrintUIAttachToEmail = GetRegValue("PrintUIAttachToEmail");
            _PrintUILineItemDetail = GetRegValue("PrintUILineItemDetail");
            _PrintUnattachedNotesInPTReports = GetRegValue("PrintUnattachedNotesInPTReports");
            _PrivilegeExportReport = GetRegValue("PrivilegeExportReport");
            _ProductKeyVisible = GetRegValue("ProductKeyVisible");
            _ProfileCompanies = GetRegValue("ProfileCompanies");
            _ProfileInStatusBar = GetRegValue("ProfileInStatusBar");
            _ProfileOwner = GetRegValue("ProfileOwner");
            _ProjectFilterShowsByDefault = GetRegValue("ProjectFilterShowsByDefault");
            _ProjectInfoInsteadOfClaimInfo = GetRegValue("ProjectInfoInsteadOfClaimInfo");
            _ProjectManagement = GetRegValue("ProjectManagement");
            _ProjectNameAutofill = GetRegValue("ProjectNameAutofill");
            _ProjectRecycleBin = GetRegValue("ProjectRecycleBin");
            _ProjectType = GetRegValue("ProjectType");
            _ProjectXmlExportCoverages = GetRegValue("ProjectXmlExportCoverages");
            _ProjectXmlExportCoversheet = GetRegValue("ProjectXmlExportCoversheet");
            _ProjectXmlExportHeader = GetRegValue("ProjectXmlExportHeader");
            _ProjectXmlExportLineItemBreakdown = GetRegValue("ProjectXmlExportLineItemBreakdown");
            _ProjectXmlExportLineItems = GetRegValue("ProjectXmlExportLineItems");
            _ProjectXmlExportRecapByCategory = GetRegValue("ProjectXmlExportRecapByCategory");
            _ProjectXmlExportRecapByRoom = GetRegValue("ProjectXmlExportRecapByRoom");
            _ProjectXmlExportReportTotals = GetRegValue("ProjectXmlExportReportTotals");
            _PSAExport = GetRegValue("PSAExport");
            _PSPWarrantyInSFRoughDraftXML = GetRegValue("PSPWarrantyInSFRoughDraftXML");
            _PTBenefitsWithinCoverage = GetRegValue("PTBenefitsWithinCoverage");
            _QRACVError = GetRegValue("QRACVError");
            _QuickEntry = GetRegValue("QuickEntry");
            _QuickEntryCalcCol = GetRegValue("QuickEntryCalcCol");
            _ReassignEstimatesAll = GetRegValue("ReassignEstimatesAll");
            _ReassignEstimatesUser = GetRegValue("ReassignEstimatesUser");
            _ReceiptARCIncludesAllACV = GetRegValue("ReceiptARCIncludesAllACV");
            _ReceiptARCNoModify = GetRegValue("ReceiptARCNoModify");
            _RecordOnly = GetRegValue("RecordOnly");
            _Reference = GetRegValue("Reference");
            _ReferenceIsInsurer = GetRegValue("ReferenceIsInsurer");
            _RegionalSketchDefaults = GetRegValue("RegionalSketchDefaults");
            _RegisterWithXactNet = GetRegValue("RegisterWithXactNet");
            _Remodeler = GetRegValue("Remodeler");
            _RemoveAfterUpload = GetRegValue("RemoveAfterUpload");
            _RenameEstimatesAll = GetRegValue("RenameEstimatesAll");
            _RenameEstimatesUser = GetRegValue("RenameEstimatesUser");
            _RenamePriceLists = GetRegValue("RenamePriceLists");
            _RepairedBy = GetRegValue("RepairedBy");
            _RepairedByPreferenceDefault = GetRegValue("RepairedByPreferenceDefault");
            _ReportDemoWatermark = GetRegValue("_ReportDemoWatermark");
            _ReportedCostAndReplColVisible = GetRegValue("ReportedCostAndReplColVisible");
            _ReportEditor = GetRegValue("ReportEditor");
            _RepriceEstimatesAll = GetRegValue("RepriceEstimatesAll");
            _RepriceEstimatesUser = GetRegValue("RepriceEstimatesUser");
            _RequestAssignment = GetRegValue("RequestAssignment");
            // The registry value name is written RequestDataFromXnet here, which is not the
            // field's spelling; anyone searching the registry by the field or getter name should
            // look for this text. The enum lookup instead uses RequestDataFromXNet, taken from the
            // field name.
            _RequestDataFromXNet = GetRegValue("RequestDataFromXnet");
            _RequireOverrideReason = GetRegValue("RequireOverrideReason");
            _ResetQualityReviewAvailable = GetRegValue("ResetQualityReviewAvailable");
            _ResetStatusOnAsgn = GetRegValue("ResetStatusOnAsgn");
            _RestoreArchivedPriceList = GetRegValue("RestoreArchivedPriceList");
            _RFTEditorHelp = GetRegValue("RFTEditorHelp");
            _RoofingReplacementInfo = GetRegValue("RoofingReplacementInfo");
            _RoofingSquaresVariable = GetRegValue("RoofingSquaresVariable");
            _RoofTypeAndAge = GetRegValue("RoofTypeAndAge");
            _RoofTypeAndAgeEditable = GetRegValue("RoofTypeAndAgeEditable");
            // Read from RoofMeasurementRequest, a value name unrelated to the field. Renaming the
            // field or getter must leave this string alone, and changing the string moves the
            // setting to a different registry value.
            _RequestDataFromEagleView = GetRegValue("RoofMeasurementRequest");
            // Same pattern: the registry calls this option GeoEstimatorRoofMeasurementRequest,
            // while the getter and the reflection lookup use RequestDataFromGeoEstimator.
            _RequestDataFromGeoEstimator = GetRegValue("GeoEstimatorRoofMeasurementRequest");
            _RunServerScheduler = GetRegValue("RunServerScheduler");
            _Salvage = GetRegValue("Salvage");
            _SalvageRetentionPerItem = GetRegValue("SalvageRetentionPerItem");
            _SampleEstRpt = GetRegValue("SampleEstRpt");
            _SaveIterationInEst = GetRegValue("SaveIterationInEst");
            _Scheduler = GetRegValue("Scheduler");
            _SecuritySetup = GetRegValue("SecuritySetup");
            _SendEnglishReports = GetRegValue("SendEnglishReports");
            _SendOnCompleteOption = GetRegValue("SendOnCompleteOption");
            _SevenLineCompanyHeader = GetRegValue("SevenLineCompanyHeader");
            _SFCoverageOptions = GetRegValue("SFCoverageOptions");
            _SFHelps = GetRegValue("SFHelps");
            _SFPaidIfIncurred = GetRegValue("SFPaidIfIncurred");
            _SFSupport = GetRegValue("SFSupport");
            _ShowApplyAllButtonInInspectionUI = GetRegValue("ShowApplyAllButtonInInspectionUI");
            _ShowExtendMySubscriptionLink = GetRegValue("ShowExtendMySubscriptionLink");
            _ShowGreenItems = GetRegValue("ShowGreenItems");
            _ShowGreenItemsInQuickEntry = GetRegValue("ShowGreenItemsInQuickEntry");
            _ShowLineItemTags = GetRegValue("ShowLineItemTags");
            _ShowProjectPreview = GetRegValue("ShowProjectPreview");
            _ShowUsersButtonInControlCenterToolStrip = GetRegValue("ShowUsersButtonInControlCenterToolStrip");
            _SignatureCapture = GetRegValue("SignatureCapture");
            _SketchFineTuneByFeature = GetRegValue("SketchFineTuneByFeature");
            _SketchHVACWizard = GetRegValue("SketchHVACWizard");
            _SketchOnlineTemplate = GetRegValue("SketchOnlineTemplate");
            _SketchProperties = GetRegValue("SketchProperties");
            _SketchRoofExport = GetRegValue("SketchRoofExport");
            _SketchSymbolsList = GetRegValue("SketchSymbolsList");
            _SketchUploadToGallery = GetRegValue("SketchUploadToGallery");
            _SpeechRecognitionAllowed = GetRegValue("SpeechRecognitionAllowed");
            _SpellChecker = GetRegValue("SpellChecker");
            _SquareYardsVariable = GetRegValue("SquareYardsVariable");
            _StatusCardInAdmin = GetRegValue("StatusCardInAdmin");
            _SubcontractorItem = GetRegValue("SubcontractorItem");
            _SupportingEventsTabInEstimate = GetRegValue("SupportingEventsTabInEstimate");
            _SystemDateTimeValidation = GetRegValue("SystemDateTimeValidation");
            _SystemHolidays = GetRegValue("SystemHolidays");
            _TagsInPL = GetRegValue("TagsInPL");
            _TemplateEditButton = GetRegValue("TemplateEditButton");
            _TemplatePath = GetRegValue("TemplatePath");
            _TempProjectName = GetRegValue("TempProjectName");
            _ThirdPartyCommunicate = GetRegValue("ThirdPartyCommunicate");
            _TimeAndMaterial = GetRegValue("TimeAndMaterial");
            _TOLIfEmptyOnAsgn = GetRegValue("TOLIfEmptyOnAsgn");
            _TolListSelectOnly = GetRegValue("TolListSelectOnly");
            _TolModifiable = GetRegValue("TolModifiable");
            _TotalLoss = GetRegValue("TotalLoss");
            _TrackSupplementCorrection = GetRegValue("TrackSupplementCorrection");
            _TxtReport = GetRegValue("TxtReport");
            _TypeOfEst = GetRegValue("TypeOfEst");
            _EstTitle = GetRegValue("EstTitle");
            _TypeOfLossRequired = GetRegValue("TypeOfLossRequired");
            _UKAddressFormat = GetRegValue("UKAddressFormat");
            _UKClaimReports = GetRegValue("UKClaimReports");
            _UKCountries = GetRegValue("UKCountries");
            _UKDateFormat = GetRegValue("UKDateFormat");
            _UKTimeZone = GetRegValue("UKTimeZone");
            _UnderwritingChecklist = GetRegValue("UnderwritingChecklist");
            _UploadDiscountedItems = GetRegValue("UploadDiscountedItems");
            _UploadInProgressProj = GetRegValue("UploadInProgressProj");
            _UploadPriceList = GetRegValue("UploadPriceList");
            _UploadProjects = GetRegValue("UploadProjects");
            _UploadProjectsOnCCToolBar = GetRegValue("UploadProjectsOnCCToolBar");
            _UsersOption = GetRegValue("UsersOption");
            _UsersOptionIncludesAdminUsers = GetRegValue("UsersOptionIncludesAdminUsers");
            _UsersOptionOnCCToolBar = GetRegValue("UsersOptionOnCCToolBar");
            // UserSignatureCapture is assigned here, apart from the SignatureCapture read; the two
            // come from separate values and neither affects the other.
            _UserSignatureCapture = GetRegValue("UserSignatureCapture");
            _ValidTaxJurisdictionToPrint = GetRegValue("ValidTaxJurisdictionToPrint");
            _ValuationModules = GetRegValue("ValuationModules");
            _VendorInvoices = GetRegValue("VendorInvoices");
            _ViewEstimatesAll = GetRegValue("ViewEstimatesAll");
            _SeeEstimatesAll = GetRegValue("SeeEstimatesAll");
            _ViewPriceLists = GetRegValue("ViewPriceLists");
            _ViewSecurityGroups = GetRegValue("ViewSecurityGroups");
            _ViewSmartObjectsAll = GetRegValue("ViewSmartObjectsAll");
            _ViewSystemSetup = GetRegValue("ViewSystemSetup");
            _ViewUserSetup = GetRegValue("ViewUserSetup");
            _ViewUserSetupAll = GetRegValue("ViewUserSetupAll");
            _WaterLossCategories = GetRegValue("WaterLossCategories");
            _WorkDoneByLabel = GetRegValue("WorkDoneByLabel");
            _WorkOrder = GetRegValue("WorkOrder");
            _XactContentsCollaboration = GetRegValue("XactContentsCollaboration");
            _XactInfo = GetRegValue("XactInfo");
            _XactNet = GetRegValue("XactNet");
            _XactNetHelp = GetRegValue("XactNetHelp");
            _AltaBex = GetRegValue("AltaBex");
            _SoldeFen = GetRegValue("SoldeFen");
            _SoldefenModule = GetRegValue("SoldefenModule");
            _XCCHideAdjusterEmail = GetRegValue("XCCHideAdjusterEmail");
            _XCCHideEmailText = GetRegValue("XCCHideEmailText");
            _XCCInsuredEmail = GetRegValue("XCCInsuredEmail");
            _XferDelete = GetRegValue("XferDelete");
            _XferPublish = GetRegValue("XferPublish");
            _XferRecv = GetRegValue("XferRecv");
            _XferRequPL = GetRegValue("XferRequPL");
            _XferSend = GetRegValue("XferSend");
            _XMLContentsImport = GetRegValue("XMLContentsImport");
            _XVEmptyDataWarning = GetRegValue("XVEmptyDataWarning");
            _ZipcodeEnabledForAsgn = GetRegValue("ZipcodeEnabledForAsgn");
            // Last read of the load. _noFlags can change only inside Init, which runs once per
            // load, so all the assignments above reflect the same Init result.
            _Valuation360 = GetRegValue("Valuation360");
        }

        /// <summary>
        /// Decides whether option values may be read at all, with three outcomes. A missing path or
        /// checksum value sets _noFlags, so later GetRegValue calls in this load return null. A
        /// checksum that differs from the one computed for today's date throws. A match clears
        /// _noFlags so that values are read. Being private, it is called only from GetRegValue,
        /// guarded by _init.
        /// </summary>
        private static void Init()
        {
            // A missing path is the ordinary case of no overrides, not an error; the early return
            // leaves every option of this load null.
            if (!Sys.Registry.DoesRegistryPathExist(AVAIL_OVERRIDE_MODE_PATH))
            {
                //no keys exist
                _noFlags = true;
                return;
            }

            // The checksum is stored as text under the same path as the options and is converted
            // only at the comparison below.
            string crc = Sys.Registry.GetRegistryValue(AVAIL_OVERRIDE_MODE_PATH, AVAIL_CRC_CHECK);

            // A path that exists without the CRC value is treated exactly like a missing path: no
            // flags and no exception.
            if (crc == null)
            {
                //no keys exist
                _noFlags = true;
                return;
            }

            // Today's local date as eight digits: two for the month, two for the day and four for
            // the year, with no separators. Because this input changes at local midnight, a stored
            // checksum matches during only one calendar day. A process that loaded before midnight
            // keeps its values until ResetOverrides or a restart repeats this check.
            string today = DateTime.Now.ToString("MMddyyyy");
            // Checksum of that date string, with 0 as the second argument. The stored text must
            // equal this number written in decimal for the overrides to be accepted.
            uint calcCrc = CRCClass.GetCRC(today, 0);
            
            // Convert.ToUInt32 parses the stored text as an unsigned decimal number before the
            // comparison. Non-numeric text throws FormatException and a number above 4294967295
            // throws OverflowException; both escape Init just as a mismatch does.
            if (Convert.ToUInt32(crc) != calcCrc)
            {
                // A mismatch is fatal for the load. From the static constructor it makes the whole
                // class unusable. From ResetOverrides it propagates to the caller with the fields
                // unchanged and _noFlags still holding the previous load's result.
                throw new Exception("Available Option override CRC has expired.");
            }

            // Only a matching checksum reaches this line, which makes GetRegValue read each option
            // from the registry for the rest of the load.
            _noFlags = false;
        }

        /// <summary>
        /// Returns one option's override. It first runs Init if the current load has not checked
        /// the path yet, and returns null for every key when Init found no flags. Otherwise it maps
        /// the registry text: a number above zero gives true, zero or a negative number gives
        /// false, and missing, blank or rejected text gives null. For example, "1" or "7" gives
        /// true, "0" or "-2" gives false, and "   " gives null.
        /// </summary>
        static bool? GetRegValue(string key)
        {
            // Serves only as the out target of StringToInt. Its starting value is never used,
            // because the positive test runs only after StringToInt reports success.
            int val = 0;

            if (_init)
            {
                // Cleared before Init so the remaining reads of this load skip the check. It also
                // means an Init that throws is not retried within the load, only by the next
                // ResetOverrides.
                _init = false;
                Init();
            }

            // A true here returns without touching the registry, so in a load with no path each
            // option costs one flag test.
            if (_noFlags == true)
            {
                return null;
            }
            
            // Reads the value named by key from the override path. The key is the text passed by
            // SetOverrides, which is not always the field's name.
            string regVal = Sys.Registry.GetRegistryValue(AVAIL_OVERRIDE_MODE_PATH, key);

            // The conditions run left to right and stop early: null text never reaches Trim, and
            // whitespace-only text never reaches StringToInt. val is used only when StringToInt
            // reports success.
            if ((regVal != null) && (regVal.Trim().Length > 0) && SysConvert.StringToInt(regVal, out val))
            {
                // Any positive number means true, so "1" and "100" act the same. Zero and
                // negatives both mean an explicit false, which is different from null.
                return (val > 0);
            }
            else
            {
                // Null means this option has no override in the registry. A no-flags load also
                // gives null, so callers cannot tell the two cases apart from the value alone.
                return null;
            }
        }

        /// <summary>
        /// Whether the stored overrides are in force: the override path and its checksum were
        /// found at the last load (a checksum of another day throws there instead).
        /// Named by 041's login page, which no version of the class held.
        /// </summary>
        public static bool AllowOverrides()
        {
            // Reports only the result of the last Init: false after a load that found no path or
            // no checksum, true after a match. SetOverrides with a dictionary does not change it,
            // so in-memory overrides pushed after a no-flags load sit beside a false here.
            return _noFlags != true;
        }

        /// <summary>
        /// Reloads all options from the registry, repeating the path and checksum check. Called
        /// after local midnight, it tests the stored checksum against the new day, which throws if
        /// the stored value was for the day before. Values pushed in through SetOverrides with a
        /// dictionary are replaced by what the registry holds.
        /// </summary>
        public static void ResetOverrides()
        {
            // Must come before the reload. Without it, the first GetRegValue would skip Init and
            // reuse the old _noFlags, so a path removed or a checksum changed since the last load
            // would go unnoticed.
            _init = true;
            // Calls the parameterless overload; the dictionary overload of the same name does no
            // registry reads and does not rerun Init.
            SetOverrides();
        }

        /// <summary>
        /// The overrides 275's settings page keeps in a file and hands back at start-up: each value goes to the
        /// override of the same name (null clears it); names no override has are skipped.
        /// </summary>
        public static void SetOverrides(System.Collections.Generic.Dictionary<Jalterel.Core.Project.AvailableEnum, bool?> overrides)
        {
            // For each entry, the enum value's name with a leading underscore selects the private
            // static field, and the value is written straight into it; a null value returns the
            // option to having no override. A name with no matching field is skipped by the
            // null-conditional call. An enum value with no name, such as one cast from 5, prints
            // as digits, looks for _5, finds nothing and is ignored. A null dictionary throws
            // NullReferenceException at the foreach, and an empty one changes nothing.
            foreach (var pair in overrides)
                OverrideField(pair.Key.ToString())?.SetValue(null, pair.Value);
        }

        /// <summary>The overrides in force under the settings page's names, as a copy it edits.</summary>
        public static System.Collections.Generic.Dictionary<Jalterel.Core.Project.AvailableEnum, bool?> GetCopyOfOverrides()
        {
            // A fresh dictionary on every call, so the caller may edit it freely; edits reach the
            // class only when the dictionary is handed back to SetOverrides.
            var copy = new System.Collections.Generic.Dictionary<Jalterel.Core.Project.AvailableEnum, bool?>();
            // Enum.GetValues can list the same number more than once when two enum names share it.
            // ToString then returns one name for both, which is why the ContainsKey test below is
            // needed: it keeps Add from throwing ArgumentException on the repeat.
            foreach (Jalterel.Core.Project.AvailableEnum value in Enum.GetValues(typeof(Jalterel.Core.Project.AvailableEnum)))
            {
                // Enum names without a matching field give null and are left out, so the copy can
                // hold fewer entries than the enum has values.
                var field = OverrideField(value.ToString());
                // The field is read as a boxed bool?, and the cast turns a boxed null back into
                // null. Options without an override therefore still appear as keys, with null
                // values.
                if (field != null && !copy.ContainsKey(value))
                    copy.Add(value, (bool?)field.GetValue(null));
            }
            // The result is a snapshot; later changes made by ResetOverrides or SetOverrides do
            // not show up in it.
            return copy;
        }

        /// <summary>
        /// Maps a name to the field behind an option. It prepends an underscore and asks for a
        /// non-public static field with exactly that name, matched case-sensitively. For example,
        /// "EBRCB" finds _EBRCB, while "DistributeMarketConditionsCb", the getter's spelling, finds
        /// nothing because the field ends in CB. It returns null when no field matches, and both
        /// callers treat null as skip.
        /// </summary>
        private static System.Reflection.FieldInfo OverrideField(string name)
        {
            return typeof(AvailableOverrides).GetField("_" + name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        }

        #region Properties

        /// <summary>
        /// The getters only read the fields. They never touch the registry or run Init themselves,
        /// although the first access to any of them triggers the static constructor and therefore
        /// the whole first load. A value is whatever the last load or the last dictionary
        /// SetOverrides left: true or false when an override exists, null when there is none.
        /// </summary>
        public static bool? AccumRemovalWithCat
        {
            get { return _AccumRemovalWithCat; }
        }

        public static bool? ActivateDemo
        {
            get { return _ActivateDemo; }
        }

        /// <summary>
        /// ActivityAutoUpload, ActivityDaycard and ActivityReport come from three separate registry
        /// values. Nothing here links them, so any one may be null while another is set.
        /// </summary>
        public static bool? ActivityAutoUpload
        {
            get { return _ActivityAutoUpload; }
        }

        public static bool? ActivityDaycard
        {
            get { return _ActivityDaycard; }
        }

        public static bool? ActivityReport
        {
            get { return _ActivityReport; }
        }

        public static bool? AddAndReturnLicenses
        {
            get { return _AddAndReturnLicenses; }
        }

        public static bool? AdditionalChargesTaxAs
        {
            get { return _AdditionalChargesTaxAs; }
        }

        public static bool? AdditionalCoverages
        {
            get { return _AdditionalCoverages; }
        }

        public static bool? AddPlCatsThruEst
        {
            get { return _AddPlCatsThruEst; }
        }

        public static bool? AddProfiles
        {
            get { return _AddProfiles; }
        }

        public static bool? AddressEnabledForAsgn
        {
            get { return _AddressEnabledForAsgn; }
        }

        public static bool? AdjFileNumVisible
        {
            get { return _AdjFileNumVisible; }
        }

        public static bool? AdjusterIsSurveyor
        {
            get { return _AdjusterIsSurveyor; }
        }

        public static bool? AdjustingFieldOffice
        {
            get { return _AdjustingFieldOffice; }
        }

        public static bool? AdminReports
        {
            get { return _AdminReports; }
        }

        /// <summary>
        /// A stored "0" makes AerialImageryLicenseAgreement false, not null. Callers that test with
        /// == true or ?? see those two cases differently.
        /// </summary>
        public static bool? AerialImageryLicenseAgreement
        {
            get { return _AerialImageryLicenseAgreement; }
        }

        public static bool? AerialImageryTools
        {
            get { return _AerialImageryTools; }
        }

        public static bool? AerialSketchAllowAnyImage
        {
            get { return _AerialSketchAllowAnyImage; }
        }

        public static bool? AgentCode
        {
            get { return _AgentCode; }
        }

        public static bool? AllFeeCalcTypes
        {
            get { return _AllFeeCalcTypes; }
        }

        public static bool? AllowAssignedBeforeEntered
        {
            get { return _AllowAssignedBeforeEntered; }
        }

        public static bool? AllowCreationOfMacros
        {
            get { return _AllowCreationOfMacros; }
        }

        public static bool? AllowEditingSystemNarrativeSections
        {
            get { return _AllowEditingSystemNarrativeSections; }
        }

        public static bool? AllowMessages
        {
            get { return _AllowMessages; }
        }

        public static bool? AllowModifyMacros
        {
            get { return _AllowModifyMacros; }
        }

        public static bool? AllowModifyPolicyTypes
        {
            get { return _AllowModifyPolicyTypes; }
        }

        public static bool? AllowRoofRequestNonAssignments
        {
            get { return _AllowRoofRequestNonAssignments; }
        }

        /// <summary>
        /// ApplyDefaultBundles is listed out of its field's order. Where a getter sits has no
        /// effect on loading or on the reflection lookup, which goes by field name.
        /// </summary>
        public static bool? ApplyDefaultBundles
        {
            get { return _ApplyDefaultBundles; }
        }

        public static bool? AlwaysDefaultToAdminScreen
        {
            get { return _AlwaysDefaultToAdminScreen; }
        }

        public static bool? AlwaysShowExcludedInComponents
        {
            get { return _AlwaysShowExcludedInComponents; }
        }

        public static bool? AppraisalForm
        {
            get { return _AppraisalForm; }
        }

        public static bool? AsgnedDateReceive
        {
            get { return _AsgnedDateReceive; }
        }

        public static bool? AskIfUsingLANNERA
        {
            get { return _AskIfUsingLANNERA; }
        }

        public static bool? AssemblyXperts
        {
            get { return _AssemblyXperts; }
        }

        /// <summary>
        /// The six Assignment getters each mirror one independent value.
        /// AssignmentClaimNumberEnable can be true while AssignmentPolicyNumberEnable is null, when
        /// only the first value exists under the path.
        /// </summary>
        public static bool? AssignmentClaimNumberEnable
        {
            get { return _AssignmentClaimNumberEnable; }
        }

        public static bool? AssignmentDateOfLoss
        {
            get { return _AssignmentDateOfLoss; }
        }

        public static bool? AssignmentImport
        {
            get { return _AssignmentImport; }
        }

        public static bool? AssignmentPolicyNumberEnable
        {
            get { return _AssignmentPolicyNumberEnable; }
        }

        public static bool? AssignmentReferral
        {
            get { return _AssignmentReferral; }
        }

        public static bool? AssignmentTransferAndRemove
        {
            get { return _AssignmentTransferAndRemove; }
        }

        public static bool? AutoAttachTemplateDocs
        {
            get { return _AutoAttachTemplateDocs; }
        }

        public static bool? AutoCreateProject
        {
            get { return _AutoCreateProject; }
        }

        public static bool? AutoCreateUser
        {
            get { return _AutoCreateUser; }
        }

        public static bool? AutoFillTimeForAdminDate
        {
            get { return _AutoFillTimeForAdminDate; }
        }

        public static bool? AutoUpload
        {
            get { return _AutoUpload; }
        }

        public static bool? BranchFileNum
        {
            get { return _BranchFileNum; }
        }

        public static bool? BreakEstimateLock
        {
            get { return _BreakEstimateLock; }
        }

        public static bool? BSC
        {
            get { return _BSC; }
        }

        public static bool? CalculationXperts
        {
            get { return _CalculationXperts; }
        }

        /// <summary>
        /// CatastropheCode and CatastropheCodeRequired are different registry values. A true
        /// Required beside a null or false CatastropheCode can be loaded, since this class never
        /// checks one against the other.
        /// </summary>
        public static bool? CatastropheCode
        {
            get { return _CatastropheCode; }
        }

        public static bool? CatastropheCodeRequired
        {
            get { return _CatastropheCodeRequired; }
        }

        public static bool? CatCodeAsClaimGroupCode
        {
            get { return _CatCodeAsClaimGroupCode; }
        }

        public static bool? CatCodeForAsgn
        {
            get { return _CatCodeForAsgn; }
        }

        public static bool? CauseOfLossRequired
        {
            get { return _CauseOfLossRequired; }
        }

        public static bool? ChangePassword
        {
            get { return _ChangePassword; }
        }

        public static bool? ChangeUsersSecurityGroups
        {
            get { return _ChangeUsersSecurityGroups; }
        }

        public static bool? ChecklistInsideClaimHandler
        {
            get { return _ChecklistInsideClaimHandler; }
        }

        public static bool? ChecklistInsideRep
        {
            get { return _ChecklistInsideRep; }
        }

        public static bool? ChecklistRequired
        {
            get { return _ChecklistRequired; }
        }

        public static bool? CheckpointPlMatching
        {
            get { return _CheckpointPlMatching; }
        }

        public static bool? CheckpointPriceList
        {
            get { return _CheckpointPriceList; }
        }

        public static bool? CheckpointPriceListEnabled
        {
            get { return _CheckpointPriceListEnabled; }
        }

        public static bool? CheckValidCatastrophe
        {
            get { return _CheckValidCatastrophe; }
        }

        /// <summary>
        /// Worked case: with a matching checksum and the text "2" stored as CheckValidClaimNum,
        /// this returns true. With "0" it returns false. With the value deleted and ResetOverrides
        /// called, it returns null.
        /// </summary>
        public static bool? CheckValidClaimNum
        {
            get { return _CheckValidClaimNum; }
        }

        public static bool? CheckValidPolicyNum
        {
            get { return _CheckValidPolicyNum; }
        }

        public static bool? CheckValidWaterLoss
        {
            get { return _CheckValidWaterLoss; }
        }

        public static bool? Claimant
        {
            get { return _Claimant; }
        }

        public static bool? ClaimManager
        {
            get { return _ClaimManager; }
        }

        /// <summary>
        /// The Assignment and NonAssignment requirements are read from two values. Setting one in
        /// the registry leaves the other at null.
        /// </summary>
        public static bool? ClaimNumberRequiredOnAssignment
        {
            get { return _ClaimNumberRequiredOnAssignment; }
        }

        public static bool? ClaimNumberRequiredOnNonAssignment
        {
            get { return _ClaimNumberRequiredOnNonAssignment; }
        }

        public static bool? ClaimNumInEldavio
        {
            get { return _ClaimNumInEldavio; }
        }

        public static bool? ClaimRep
        {
            get { return _ClaimRep; }
        }

        public static bool? ClaimReports
        {
            get { return _ClaimReports; }
        }

        public static bool? ClaimStatusDropDown
        {
            get { return _ClaimStatusDropDown; }
        }

        public static bool? ClientInfoInsteadOfInsuredInfo
        {
            get { return _ClientInfoInsteadOfInsuredInfo; }
        }

        public static bool? ClientName
        {
            get { return _ClientName; }
        }

        public static bool? ClosingStatement
        {
            get { return _ClosingStatement; }
        }

        public static bool? CollaborateAsgn
        {
            get { return _CollaborateAsgn; }
        }

        /// <summary>
        /// Each Visible getter, here and for the Copy, Create and Factor price-list options, has
        /// its own registry value apart from its partner. A true Visible with a false
        /// CompareMergePriceLists is a valid load.
        /// </summary>
        public static bool? CompareMergePriceLists
        {
            get { return _CompareMergePriceLists; }
        }

        public static bool? CompareMergePriceListsVisible
        {
            get { return _CompareMergePriceListsVisible; }
        }

        public static bool? ComponentsTabInEstimate
        {
            get { return _ComponentsTabInEstimate; }
        }

        public static bool? ConstructionDesignManagement
        {
            get { return _ConstructionDesignManagement; }
        }

        public static bool? ContactInspectTimeRequired
        {
            get { return _ContactInspectTimeRequired; }
        }

        public static bool? ContactLastFirstName
        {
            get { return _ContactLastFirstName; }
        }

        public static bool? Contractor
        {
            get { return _Contractor; }
        }

        /// <summary>
        /// The All and User getters come in pairs, here and for Delete, Edit, Reassign, Rename and
        /// Reprice estimates. Each half is loaded separately, so a maintainer cannot assume All
        /// implies User or the reverse from this class.
        /// </summary>
        public static bool? CopyEstimatesAll
        {
            get { return _CopyEstimatesAll; }
        }

        public static bool? CopyEstimatesUser
        {
            get { return _CopyEstimatesUser; }
        }

        public static bool? CopyPriceLists
        {
            get { return _CopyPriceLists; }
        }

        public static bool? CopyPriceListsVisible
        {
            get { return _CopyPriceListsVisible; }
        }

        public static bool? CoverageApplyTo
        {
            get { return _CoverageApplyTo; }
        }

        public static bool? CoverageCoinsITVEnable
        {
            get { return _CoverageCoinsITVEnable; }
        }

        public static bool? CoverageCoinsITVShow
        {
            get { return _CoverageCoinsITVShow; }
        }

        public static bool? CoverageFactor
        {
            get { return _CoverageFactor; }
        }

        public static bool? CoverageLimitOverageCheck
        {
            get { return _CoverageLimitOverageCheck; }
        }

        public static bool? CoverageRemovalForAssignments
        {
            get { return _CoverageRemovalForAssignments; }
        }

        public static bool? CoverageReplacedWithLimits
        {
            get { return _CoverageReplacedWithLimits; }
        }

        public static bool? CoverageReserve
        {
            get { return _CoverageReserve; }
        }

        /// <summary>
        /// Coverages is its own value; none of the Coverage-prefixed getters above is computed from
        /// it.
        /// </summary>
        public static bool? Coverages
        {
            get { return _Coverages; }
        }

        public static bool? GaltavexClaimReports
        {
            get { return _GaltavexClaimReports; }
        }

        public static bool? GaltavexMenu
        {
            get { return _GaltavexMenu; }
        }

        public static bool? CreateEstimatesUser
        {
            get { return _CreateEstimatesUser; }
        }

        public static bool? CreatePriceLists
        {
            get { return _CreatePriceLists; }
        }

        public static bool? CreatePriceListsVisible
        {
            get { return _CreatePriceListsVisible; }
        }

        public static bool? CreditItem
        {
            get { return _CreditItem; }
        }

        public static bool? CustomColumnHeaders
        {
            get { return _CustomColumnHeaders; }
        }

        public static bool? CustomDocs
        {
            get { return _CustomDocs; }
        }

        public static bool? DataTransfer
        {
            get { return _DataTransfer; }
        }

        public static bool? DataTransferBackupRestore
        {
            get { return _DataTransferBackupRestore; }
        }

        /// <summary>
        /// The sixteen Date getters are plain flags read from sixteen values. Callers that need a
        /// plain bool must choose what null means, for example with ?? and the behaviour an option
        /// has without an override.
        /// </summary>
        public static bool? DateComparisons
        {
            get { return _DateComparisons; }
        }

        public static bool? DateContacted
        {
            get { return _DateContacted; }
        }

        public static bool? DateContentsCompleted
        {
            get { return _DateContentsCompleted; }
        }

        public static bool? DateEntered
        {
            get { return _DateEntered; }
        }

        public static bool? DateEstAssigned
        {
            get { return _DateEstAssigned; }
        }

        public static bool? DateEstCompleted
        {
            get { return _DateEstCompleted; }
        }

        public static bool? DateInspected
        {
            get { return _DateInspected; }
        }

        public static bool? DateJobBegan
        {
            get { return _DateJobBegan; }
        }

        public static bool? DateJobCompleted
        {
            get { return _DateJobCompleted; }
        }

        public static bool? DateJobContracted
        {
            get { return _DateJobContracted; }
        }

        public static bool? DateOfLoss
        {
            get { return _DateOfLoss; }
        }

        /// <summary>
        /// The IfEmptyOnAsgn variants, this one and the DateReceive, Name, PolicyNum and TOL ones,
        /// are read separately from their base options. DateOfLossIfEmptyOnAsgn can be true while
        /// DateOfLoss is null.
        /// </summary>
        public static bool? DateOfLossIfEmptyOnAsgn
        {
            get { return _DateOfLossIfEmptyOnAsgn; }
        }

        public static bool? DateProjectedComplete
        {
            get { return _DateProjectedComplete; }
        }

        public static bool? DateProjectedStart
        {
            get { return _DateProjectedStart; }
        }

        public static bool? DateReceived
        {
            get { return _DateReceived; }
        }

        public static bool? DateReceiveIfEmptyOnAsgn
        {
            get { return _DateReceiveIfEmptyOnAsgn; }
        }

        public static bool? Decks
        {
            get { return _Decks; }
        }

        /// <summary>
        /// Deductible and its three check or change options are four independent registry values,
        /// with no ordering or dependency enforced here.
        /// </summary>
        public static bool? Deductible
        {
            get { return _Deductible; }
        }

        public static bool? DeductibleChangesForAssignments
        {
            get { return _DeductibleChangesForAssignments; }
        }

        public static bool? DeductibleCheckBeforeComplete
        {
            get { return _DeductibleCheckBeforeComplete; }
        }

        public static bool? DeductibleCheckBeforePT
        {
            get { return _DeductibleCheckBeforePT; }
        }

        public static bool? DefaultEstimatorFromClaimRep
        {
            get { return _DefaultEstimatorFromClaimRep; }
        }

        public static bool? DefaultPriceList
        {
            get { return _DefaultPriceList; }
        }

        public static bool? DefaultSearchPadToDiv
        {
            get { return _DefaultSearchPadToDiv; }
        }

        public static bool? DefaultUpgradeItemsToPwi
        {
            get { return _DefaultUpgradeItemsToPwi; }
        }
        
        public static bool? Degrees
        {
            get { return _Degrees; }
        }

        public static bool? DeleteActivityReportEntries
        {
            get { return _DeleteActivityReportEntries; }
        }

        public static bool? DeleteAsgn
        {
            get { return _DeleteAsgn; }
        }

        public static bool? DeleteContacts
        {
            get { return _DeleteContacts; }
        }

        public static bool? DeleteEstimatesAll
        {
            get { return _DeleteEstimatesAll; }
        }

        public static bool? DeleteEstimatesUser
        {
            get { return _DeleteEstimatesUser; }
        }

        public static bool? DeleteOutboxObjects
        {
            get { return _DeleteOutboxObjects; }
        }

        public static bool? DeletePriceLists
        {
            get { return _DeletePriceLists; }
        }

        public static bool? Denial
        {
            get { return _Denial; }
        }

        /// <summary>
        /// Five IsChecked getters and five Enabled getters share the suffixes Addons, Mat, NonMat,
        /// Removal and Taxes. The class never pairs them, so a false Enabled with a true IsChecked
        /// can be loaded.
        /// </summary>
        public static bool? DepAddonsIsChecked
        {
            get { return _DepAddonsIsChecked; }
        }

        public static bool? DepMatIsChecked
        {
            get { return _DepMatIsChecked; }
        }

        public static bool? DepNonMatIsChecked
        {
            get { return _DepNonMatIsChecked; }
        }

        public static bool? DepreciateAddonsEnabled
        {
            get { return _DepreciateAddonsEnabled; }
        }

        public static bool? DepreciateLaborMinimums
        {
            get { return _DepreciateLaborMinimums; }
        }

        public static bool? DepreciateMatEnabled
        {
            get { return _DepreciateMatEnabled; }
        }

        public static bool? DepreciateNonMatEnabled
        {
            get { return _DepreciateNonMatEnabled; }
        }

        public static bool? DepreciateRemovalEnabled
        {
            get { return _DepreciateRemovalEnabled; }
        }

        public static bool? DepreciateTaxesEnabled
        {
            get { return _DepreciateTaxesEnabled; }
        }

        public static bool? Depreciation
        {
            get { return _Depreciation; }
        }

        public static bool? DepreciationInGlobalChangesWizard
        {
            get { return _DepreciationInGlobalChangesWizard; }
        }

        public static bool? DepreciationOptions
        {
            get { return _DepreciationOptions; }
        }

        public static bool? DepRemovalIsChecked
        {
            get { return _DepRemovalIsChecked; }
        }

        public static bool? DepTaxesIsChecked
        {
            get { return _DepTaxesIsChecked; }
        }

        public static bool? DisableContentsCatSelReviewAutoSuggest
        {
            get { return _DisableContentsCatSelReviewAutoSuggest; }
        }

        /// <summary>
        /// The getter ends in Cb while its field ends in CB. The dictionary API goes through the
        /// field, so the enum name must be DistributeMarketConditionsCB for SetOverrides and
        /// GetCopyOfOverrides to reach this option.
        /// </summary>
        public static bool? DistributeMarketConditionsCb
        {
            get { return _DistributeMarketConditionsCB; }
        }

        public static bool? Divisions
        {
            get { return _Divisions; }
        }

        public static bool? DMOBSCZeroHours
        {
            get { return _DMOBSCZeroHours; }
        }

        public static bool? EBRCB
        {
            get { return _EBRCB; }
        }

        public static bool? EditEstimatesAll
        {
            get { return _EditEstimatesAll; }
        }

        public static bool? EditEstimatesUser
        {
            get { return _EditEstimatesUser; }
        }

        public static bool? EditPolicyNumber
        {
            get { return _EditPolicyNumber; }
        }

        public static bool? EditPriceLists
        {
            get { return _EditPriceLists; }
        }

        public static bool? EditReports
        {
            get { return _EditReports; }
        }

        public static bool? EmailVendorItemLinks
        {
            get { return _EmailVendorItemLinks; }
        }

        public static bool? EstimatedOnsiteCheckbox
        {
            get { return _EstimatedOnsiteCheckbox; }
        }

        public static bool? Estimator
        {
            get { return _Estimator; }
        }

        public static bool? ExcelItemExport
        {
            get { return _ExcelItemExport; }
        }

        public static bool? ExcludeLineItemNotesInPaymentTrackerReport
        {
            get { return _ExcludeLineItemNotesInPaymentTrackerReport; }
        }

        public static bool? ExcludeRecDepr
        {
            get { return _ExcludeRecDepr; }
        }

        public static bool? ExistingProposed
        {
            get { return _ExistingProposed; }
        }

        public static bool? FactorEstimates
        {
            get { return _FactorEstimates; }
        }

        public static bool? FactorPriceLists
        {
            get { return _FactorPriceLists; }
        }

        public static bool? FactorPriceListsVisible
        {
            get { return _FactorPriceListsVisible; }
        }

        public static bool? FeedbackOption
        {
            get { return _FeedbackOption; }
        }

        public static bool? FieldEstimate
        {
            get { return _FieldEstimate; }
        }

        public static bool? FieldValuation
        {
            get { return _FieldValuation; }
        }

        public static bool? FileNumber
        {
            get { return _FileNumber; }
        }

        public static bool? FilterToFlooring
        {
            get { return _FilterToFlooring; }
        }

        public static bool? FillBlankCalcFromSketchDefault
        {
            get { return _FillBlankCalcFromSketchDefault; }
        }

        /// <summary>
        /// FemaFloodProjectType sits after FillBlankCalcFromSketchDefault here but before
        /// FieldEstimate among the fields and reads; none of these orders matter.
        /// </summary>
        public static bool? FemaFloodProjectType
        {
            get { return _FemaFloodProjectType; }
        }

        public static bool? FormatPhoneAreaCodeWithDashOnReports
        {
            get { return _FormatPhoneAreaCodeWithDashOnReports; }
        }

        public static bool? FormattedProjectNames
        {
            get { return _FormattedProjectNames; }
        }

        public static bool? FormNumbers
        {
            get { return _FormNumbers; }
        }

        public static bool? FreeFormPhoneFormat
        {
            get { return _FreeFormPhoneFormat; }
        }

        public static bool? FrequentlyUsedPLItemsReport
        {
            get { return _FrequentlyUsedPLItemsReport; }
        }

        public static bool? GeneralContractorOandP
        {
            get { return _GeneralContractorOandP; }
        }

        public static bool? HasArcScheduler
        {
            get { return _HasArcScheduler; }
        }

        public static bool? GrossLivingArea
        {
            get { return _GrossLivingArea; }
        }

        public static bool? HomeownerItem
        {
            get { return _HomeownerItem; }
        }

        public static bool? IgnoreItemDeprUnder
        {
            get { return _IgnoreItemDeprUnder; }
        }

        public static bool? ImportExportAPI
        {
            get { return _ImportExportAPI; }
        }

        public static bool? ImportExportClient
        {
            get { return _ImportExportClient; }
        }

        public static bool? IncludbrimeRelInCompletionPackageEstimateReports
        {
            get { return _IncludbrimeRelInCompletionPackageEstimateReports; }
        }

        public static bool? IncludbrimeRelInCompletionPackageFinalDraft
        {
            get { return _IncludbrimeRelInCompletionPackageFinalDraft; }
        }

        public static bool? MideVia
        {
            get { return _MideVia; }
        }

        public static bool? InspectionNotPerformedCB
        {
            get { return _InspectionNotPerformedCB; }
        }

        public static bool? InspectThreshold
        {
            get { return _InspectThreshold; }
        }

        /// <summary>
        /// The three IntegratedSearch getters are loaded from three values; turning one on in the
        /// registry does nothing to the other two.
        /// </summary>
        public static bool? IntegratedSearchAmazon
        {
            get { return _IntegratedSearchAmazon; }
        }

        public static bool? IntegratedSearchEbay
        {
            get { return _IntegratedSearchEbay; }
        }

        public static bool? IntegratedSearchNexTag
        {
            get { return _IntegratedSearchNexTag; }
        }

        public static bool? InternalNote
        {
            get { return _InternalNote; }
        }

        public static bool? IsLimitedAccess
        {
            get { return _IsLimitedAccess; }
        }

        public static bool? IsSolveLioStaff
        {
            get { return _IsSolveLioStaff; }
        }

        public static bool? IsXCO
        {
            get { return _IsXCO; }
        }

        /// <summary>
        /// This getter and LANNERASubmitForm below keep their fields' differing casing. Code that
        /// builds enum names from these getter names must keep that casing.
        /// </summary>
        public static bool? LanneraReturnToServer
        {
            get { return _LanneraReturnToServer; }
        }

        public static bool? LANNERASubmitForm
        {
            get { return _LANNERASubmitForm; }
        }

        public static bool? ItemAge
        {
            get { return _ItemAge; }
        }

        public static bool? JobViewExport
        {
            get { return _JobViewExport; }
        }

        public static bool? LaborHoursInSummary
        {
            get { return _LaborHoursInSummary; }
        }

        public static bool? LaborSummary
        {
            get { return _LaborSummary; }
        }

        /// <summary>
        /// Ten language getters, one per registry value. A load with no flags returns null for all
        /// ten, which is the same result as a load in which none of the ten values exists.
        /// </summary>
        public static bool? LangAvailableDeDE
        {
            get { return _LangAvailableDeDE; }
        }

        public static bool? LangAvailableEnAU
        {
            get { return _LangAvailableEnAU; }
        }

        public static bool? LangAvailableEnGB
        {
            get { return _LangAvailableEnGB; }
        }

        public static bool? LangAvailableEnNZ
        {
            get { return _LangAvailableEnNZ; }
        }

        public static bool? LangAvailableEsES
        {
            get { return _LangAvailableEsES; }
        }

        public static bool? LangAvailableEsMX
        {
            get { return _LangAvailableEsMX; }
        }

        public static bool? LangAvailableFrCA
        {
            get { return _LangAvailableFrCA; }
        }

        public static bool? LangAvailableFrFR
        {
            get { return _LangAvailableFrFR; }
        }

        public static bool? LangAvailableNlNL
        {
            get { return _LangAvailableNlNL; }
        }

        public static bool? LangAvailablePtBR
        {
            get { return _LangAvailablePtBR; }
        }

        public static bool? LimitTo3Coverages
        {
            get { return _LimitTo3Coverages; }
        }

        public static bool? LimitUserIDTo8
        {
            get { return _LimitUserIDTo8; }
        }

        public static bool? LineItemReplacement
        {
            get { return _LineItemReplacement; }
        }

        public static bool? LoanNumber
        {
            get { return _LoanNumber; }
        }

        /// <summary>
        /// ModifyWasteInspectionSettings is listed among the Lo getters although its field and read
        /// sit with the Modify options. Placement here changes neither loading nor lookup.
        /// </summary>
        public static bool? ModifyWasteInspectionSettings
        {
            get { return _ModifyWasteInspectionSettings; }
        }

        public static bool? LockLineDescriptionAndUnitType
        {
            get { return _LockLineDescriptionAndUnitType; }
        }

        public static bool? LockMaxDepreciation
        {
            get { return _LockMaxDepreciation; }
        }

        public static bool? LoginUserIDDefaultToSystem
        {
            get { return _LoginUserIDDefaultToSystem; }
        }

        public static bool? LossRecap
        {
            get { return _LossRecap; }
        }

        /// <summary>
        /// The seven LossReporting getters each have their own value. A stored "1" for
        /// LossReportingWaiver affects only that getter.
        /// </summary>
        public static bool? LossReportingFullFencingReplacement
        {
            get { return _LossReportingFullFencingReplacement; }
        }

        public static bool? LossReportingFullHVACComponentReplacement
        {
            get { return _LossReportingFullHVACComponentReplacement; }
        }

        public static bool? LossReportingFullRoofReplacement
        {
            get { return _LossReportingFullRoofReplacement; }
        }

        public static bool? LossReportingFullSidingReplacement
        {
            get { return _LossReportingFullSidingReplacement; }
        }

        public static bool? LossReportingFullWoodFlooringReplacement
        {
            get { return _LossReportingFullWoodFlooringReplacement; }
        }

        public static bool? LossReportingPaidBillOnly
        {
            get { return _LossReportingPaidBillOnly; }
        }

        public static bool? LossReportingWaiver
        {
            get { return _LossReportingWaiver; }
        }

        public static bool? LossSetupPage
        {
            get { return _LossSetupPage; }
        }

        public static bool? ManagementInformationReview
        {
            get { return _ManagementInformationReview; }
        }

        public static bool? ManageProfiles
        {
            get { return _ManageProfiles; }
        }

        public static bool? MandatoryLANNERAAreaOfLoss
        {
            get { return _MandatoryLANNERAAreaOfLoss; }
        }

        public static bool? MarginAndMarkup
        {
            get { return _MarginAndMarkup; }
        }

        public static bool? MergeCompletedProject
        {
            get { return _MergeCompletedProject; }
        }

        public static bool? MetricUnits
        {
            get { return _MetricUnits; }
        }

        public static bool? HasPurchasedXactContents
        {
            get { return _HasPurchasedXactContents; }
        }

        /// <summary>
        /// Values read by these Modify getters change only on ResetOverrides or a dictionary
        /// SetOverrides. Editing the registry while the process runs is not seen until
        /// ResetOverrides rereads it.
        /// </summary>
        public static bool? ModifyActivityReportEntries
        {
            get { return _ModifyActivityReportEntries; }
        }

        public static bool? ModifyAddressGroups
        {
            get { return _ModifyAddressGroups; }
        }

        public static bool? ModifyAddressGroupsAll
        {
            get { return _ModifyAddressGroupsAll; }
        }

        public static bool? ModifyCompanyHeader
        {
            get { return _ModifyCompanyHeader; }
        }

        public static bool? ModifyConvertedCoverages
        {
            get { return _ModifyConvertedCoverages; }
        }

        public static bool? ModifyGlobalOfficeTemplates
        {
            get { return _ModifyGlobalOfficeTemplates; }
        }

        public static bool? ModifyEnvironmentSettings
        {
            get { return _ModifyEnvironmentSettings; }
        }

        public static bool? ModifyInspectionXpertSettings
        {
            get { return _ModifyInspectionXpertSettings; }
        }

        public static bool? ModifyModelOpeningStatement
        {
            get { return _ModifyModelOpeningStatement; }
        }

        public static bool? ModifyModelOpeningStatementInEstimate
        {
            get { return _ModifyModelOpeningStatementInEstimate; }
        }

        public static bool? ModifyNotesOnAssignment
        {
            get { return _ModifyNotesOnAssignment; }
        }

        /// <summary>
        /// ModifyPasswords is loaded from its own value, separate from ChangePassword; the two can
        /// hold different overrides at once.
        /// </summary>
        public static bool? ModifyPasswords
        {
            get { return _ModifyPasswords; }
        }

        public static bool? ModifyPropertyClaimAgreement
        {
            get { return _ModifyPropertyClaimAgreement; }
        }

        public static bool? ModifySecurityGroups
        {
            get { return _ModifySecurityGroups; }
        }

        public static bool? ModifySystemSetup
        {
            get { return _ModifySystemSetup; }
        }

        public static bool? ModifyTaxes
        {
            get { return _ModifyTaxes; }
        }

        public static bool? ModifyUserInformation
        {
            get { return _ModifyUserInformation; }
        }

        public static bool? ModifyUserInformationAll
        {
            get { return _ModifyUserInformationAll; }
        }

        public static bool? ModifyUserLicenses
        {
            get { return _ModifyUserLicenses; }
        }

        public static bool? Mortgagee
        {
            get { return _Mortgagee; }
        }

        public static bool? NameEnabledForAsgn
        {
            get { return _NameEnabledForAsgn; }
        }

        public static bool? NameEnabledIfEmptyOnAsgn
        {
            get { return _NameEnabledIfEmptyOnAsgn; }
        }

        public static bool? NFIP
        {
            get { return _NFIP; }
        }

        public static bool? NonPlItemInEst
        {
            get { return _NonPlItemInEst; }
        }

        public static bool? NumRoomsAffected
        {
            get { return _NumRoomsAffected; }
        }

        public static bool? OfficeTemplateEditor
        {
            get { return _OfficeTemplateEditor; }
        }

        public static bool? OnlyAllowProfileSpecificPriceLists
        {
            get { return _OnlyAllowProfileSpecificPriceLists; }
        }

        public static bool? OnsiteCheckbox
        {
            get { return _OnsiteCheckbox; }
        }

        /// <summary>
        /// OPDefault and OPDefaultModification are separate values; a false OPDefault does not
        /// force OPDefaultModification to false.
        /// </summary>
        public static bool? OPDefault
        {
            get { return _OPDefault; }
        }

        public static bool? OPDefaultModification
        {
            get { return _OPDefaultModification; }
        }

        public static bool? OpeningStmnt12PntFont
        {
            get { return _OpeningStmnt12PntFont; }
        }

        public static bool? OverheadAndProfit
        {
            get { return _OverheadAndProfit; }
        }

        public static bool? OwnSupport
        {
            get { return _OwnSupport; }
        }

        public static bool? PaidIfIncurred
        {
            get { return _PaidIfIncurred; }
        }

        public static bool? PasswordNotUsedOpt
        {
            get { return _PasswordNotUsedOpt; }
        }

        public static bool? PayActualRepCost
        {
            get { return _PayActualRepCost; }
        }

        /// <summary>
        /// PaymentTrackerExcelExportImport is read independently of PaymentTracker, so it can be
        /// true while PaymentTracker is null.
        /// </summary>
        public static bool? PaymentTracker
        {
            get { return _PaymentTracker; }
        }

        public static bool? PaymentTrackerExcelExportImport
        {
            get { return _PaymentTrackerExcelExportImport; }
        }

        public static bool? PendingStatus
        {
            get { return _PendingStatus; }
        }

        public static bool? PerformFeedbackProcess
        {
            get { return _PerformFeedbackProcess; }
        }

        public static bool? Permit
        {
            get { return _Permit; }
        }

        public static bool? PhoneEnabledForAssignments
        {
            get { return _PhoneEnabledForAssignments; }
        }

        public static bool? PLAllowChangesFromEst
        {
            get { return _PLAllowChangesFromEst; }
        }

        public static bool? PLFilterByPhase
        {
            get { return _PLFilterByPhase; }
        }

        /// <summary>
        /// The two PolicyNumberRequired getters and PolicyNumIfEmptyOnAsgn below come from three
        /// values. Nothing in this class derives one from another.
        /// </summary>
        public static bool? PolicyNumberRequiredOnAssignment
        {
            get { return _PolicyNumberRequiredOnAssignment; }
        }

        public static bool? PolicyNumberRequiredOnNonAssignment
        {
            get { return _PolicyNumberRequiredOnNonAssignment; }
        }

        public static bool? PolicyNumIfEmptyOnAsgn
        {
            get { return _PolicyNumIfEmptyOnAsgn; }
        }

        public static bool? PolicyType
        {
            get { return _PolicyType; }
        }

        /// <summary>
        /// As with DistributeMarketConditionsCb, the getter ends in Cb but the field ends in CB, so
        /// the enum name must follow the field: PreserveItemDescriptionWhenReplacingCB.
        /// </summary>
        public static bool? PreserveItemDescriptionWhenReplacingCb
        {
            get { return _PreserveItemDescriptionWhenReplacingCB; }
        }

        public static bool? PrintEnWithNonEnCulture
        {
            get { return _PrintEnWithNonEnCulture; }
        }

        public static bool? PrintUIAttachToEmail
        {
            get { return _PrintUIAttachToEmail; }
        }

        public static bool? PrintUILineItemDetail
        {
            get { return _PrintUILineItemDetail; }
        }

        public static bool? PrintUnattachedNotesInPTReports
        {
            get { return _PrintUnattachedNotesInPTReports; }
        }

        public static bool? PrivilegeExportReport
        {
            get { return _PrivilegeExportReport; }
        }

        public static bool? ProductKeyVisible
        {
            get { return _ProductKeyVisible; }
        }

        public static bool? ProfileCompanies
        {
            get { return _ProfileCompanies; }
        }

        public static bool? ProfileInStatusBar
        {
            get { return _ProfileInStatusBar; }
        }

        public static bool? ProfileOwner
        {
            get { return _ProfileOwner; }
        }

        public static bool? ProjectFilterShowsByDefault
        {
            get { return _ProjectFilterShowsByDefault; }
        }

        public static bool? ProjectInfoInsteadOfClaimInfo
        {
            get { return _ProjectInfoInsteadOfClaimInfo; }
        }

        public static bool? ProjectManagement
        {
            get { return _ProjectManagement; }
        }

        public static bool? ProjectNameAutofill
        {
            get { return _ProjectNameAutofill; }
        }

        public static bool? ProjectRecycleBin
        {
            get { return _ProjectRecycleBin; }
        }

        public static bool? ProjectType
        {
            get { return _ProjectType; }
        }

        /// <summary>
        /// The eight ProjectXmlExport getters map one to one onto eight registry values with the
        /// same names. Enabling all eight means storing eight positive numbers.
        /// </summary>
        public static bool? ProjectXmlExportCoverages
        {
            get { return _ProjectXmlExportCoverages; }
        }

        public static bool? ProjectXmlExportCoversheet
        {
            get { return _ProjectXmlExportCoversheet; }
        }

        public static bool? ProjectXmlExportHeader
        {
            get { return _ProjectXmlExportHeader; }
        }

        public static bool? ProjectXmlExportLineItemBreakdown
        {
            get { return _ProjectXmlExportLineItemBreakdown; }
        }

        public static bool? ProjectXmlExportLineItems
        {
            get { return _ProjectXmlExportLineItems; }
        }

        public static bool? ProjectXmlExportRecapByCategory
        {
            get { return _ProjectXmlExportRecapByCategory; }
        }

        public static bool? ProjectXmlExportRecapByRoom
        {
            get { return _ProjectXmlExportRecapByRoom; }
        }

        public static bool? ProjectXmlExportReportTotals
        {
            get { return _ProjectXmlExportReportTotals; }
        }

        public static bool? PSAExport
        {
            get { return _PSAExport; }
        }

        public static bool? PSPWarrantyInSFRoughDraftXML
        {
            get { return _PSPWarrantyInSFRoughDraftXML; }
        }

        public static bool? PTBenefitsWithinCoverage
        {
            get { return _PTBenefitsWithinCoverage; }
        }

        public static bool? QRACVError
        {
            get { return _QRACVError; }
        }

        public static bool? QuickEntry
        {
            get { return _QuickEntry; }
        }

        public static bool? QuickEntryCalcCol
        {
            get { return _QuickEntryCalcCol; }
        }

        /// <summary>
        /// Like the other All and User pairs, ReassignEstimatesAll and ReassignEstimatesUser are
        /// loaded separately and may disagree.
        /// </summary>
        public static bool? ReassignEstimatesAll
        {
            get { return _ReassignEstimatesAll; }
        }

        public static bool? ReassignEstimatesUser
        {
            get { return _ReassignEstimatesUser; }
        }

        public static bool? ReceiptARCIncludesAllACV
        {
            get { return _ReceiptARCIncludesAllACV; }
        }

        public static bool? ReceiptARCNoModify
        {
            get { return _ReceiptARCNoModify; }
        }

        public static bool? RecordOnly
        {
            get { return _RecordOnly; }
        }

        public static bool? Reference
        {
            get { return _Reference; }
        }

        public static bool? ReferenceIsInsurer
        {
            get { return _ReferenceIsInsurer; }
        }

        public static bool? RegionalSketchDefaults
        {
            get { return _RegionalSketchDefaults; }
        }

        public static bool? RegisterWithXactNet
        {
            get { return _RegisterWithXactNet; }
        }

        public static bool? Remodeler
        {
            get { return _Remodeler; }
        }

        public static bool? RemoveAfterUpload
        {
            get { return _RemoveAfterUpload; }
        }

        public static bool? RenameEstimatesAll
        {
            get { return _RenameEstimatesAll; }
        }

        public static bool? RenameEstimatesUser
        {
            get { return _RenameEstimatesUser; }
        }

        public static bool? RenamePriceLists
        {
            get { return _RenamePriceLists; }
        }

        /// <summary>
        /// RepairedByPreferenceDefault has its own value, apart from RepairedBy. A false RepairedBy
        /// leaves it untouched.
        /// </summary>
        public static bool? RepairedBy
        {
            get { return _RepairedBy; }
        }

        public static bool? RepairedByPreferenceDefault
        {
            get { return _RepairedByPreferenceDefault; }
        }

        public static bool? ReportDemoWatermark
        {
            get { return _ReportDemoWatermark; }
        }

        public static bool? ReportedCostAndReplColVisible
        {
            get { return _ReportedCostAndReplColVisible; }
        }

        public static bool? ReportEditor
        {
            get { return _ReportEditor; }
        }

        public static bool? RepriceEstimatesAll
        {
            get { return _RepriceEstimatesAll; }
        }

        public static bool? RepriceEstimatesUser
        {
            get { return _RepriceEstimatesUser; }
        }

        public static bool? RequestAssignment
        {
            get { return _RequestAssignment; }
        }

        /// <summary>
        /// The getter and field are spelled XNet, but SetOverrides reads the registry value written
        /// RequestDataFromXnet.
        /// </summary>
        public static bool? RequestDataFromXNet
        {
            get { return _RequestDataFromXNet; }
        }

        public static bool? RequireOverrideReason
        {
            get { return _RequireOverrideReason; }
        }

        public static bool? ResetQualityReviewAvailable
        {
            get { return _ResetQualityReviewAvailable; }
        }

        public static bool? ResetStatusOnAsgn
        {
            get { return _ResetStatusOnAsgn; }
        }

        public static bool? RestoreArchivedPriceList
        {
            get { return _RestoreArchivedPriceList; }
        }

        public static bool? RFTEditorHelp
        {
            get { return _RFTEditorHelp; }
        }

        public static bool? RoofingReplacementInfo
        {
            get { return _RoofingReplacementInfo; }
        }

        public static bool? RoofingSquaresVariable
        {
            get { return _RoofingSquaresVariable; }
        }

        public static bool? RoofTypeAndAge
        {
            get { return _RoofTypeAndAge; }
        }

        public static bool? RoofTypeAndAgeEditable
        {
            get { return _RoofTypeAndAgeEditable; }
        }

        /// <summary>
        /// The getter's name does not appear in the registry: SetOverrides fills its field from
        /// RoofMeasurementRequest.
        /// </summary>
        public static bool? RequestDataFromEagleView
        {
            get { return _RequestDataFromEagleView; }
        }

        /// <summary>
        /// Filled from the registry value GeoEstimatorRoofMeasurementRequest, while the dictionary
        /// API knows it as RequestDataFromGeoEstimator.
        /// </summary>
        public static bool? RequestDataFromGeoEstimator
        {
            get { return _RequestDataFromGeoEstimator; }
        }

        public static bool? RunServerScheduler
        {
            get { return _RunServerScheduler; }
        }

        public static bool? Salvage
        {
            get { return _Salvage; }
        }

        public static bool? SalvageRetentionPerItem
        {
            get { return _SalvageRetentionPerItem; }
        }

        public static bool? SampleEstRpt
        {
            get { return _SampleEstRpt; }
        }

        public static bool? SaveIterationInEst
        {
            get { return _SaveIterationInEst; }
        }

        public static bool? Scheduler
        {
            get { return _Scheduler; }
        }

        public static bool? SecuritySetup
        {
            get { return _SecuritySetup; }
        }

        public static bool? SendEnglishReports
        {
            get { return _SendEnglishReports; }
        }

        public static bool? SendOnCompleteOption
        {
            get { return _SendOnCompleteOption; }
        }

        public static bool? SevenLineCompanyHeader
        {
            get { return _SevenLineCompanyHeader; }
        }

        /// <summary>
        /// The four SF getters are separate values. SFPaidIfIncurred is also distinct from
        /// PaidIfIncurred, which has its own registry value.
        /// </summary>
        public static bool? SFCoverageOptions
        {
            get { return _SFCoverageOptions; }
        }

        public static bool? SFHelps
        {
            get { return _SFHelps; }
        }

        public static bool? SFPaidIfIncurred
        {
            get { return _SFPaidIfIncurred; }
        }

        public static bool? SFSupport
        {
            get { return _SFSupport; }
        }

        /// <summary>
        /// The seven Show getters are independent. ShowGreenItemsInQuickEntry does not depend on
        /// ShowGreenItems or on QuickEntry in this class.
        /// </summary>
        public static bool? ShowApplyAllButtonInInspectionUI
        {
            get { return _ShowApplyAllButtonInInspectionUI; }
        }

        public static bool? ShowExtendMySubscriptionLink
        {
            get { return _ShowExtendMySubscriptionLink; }
        }

        public static bool? ShowGreenItems
        {
            get { return _ShowGreenItems; }
        }

        public static bool? ShowGreenItemsInQuickEntry
        {
            get { return _ShowGreenItemsInQuickEntry; }
        }

        public static bool? ShowLineItemTags
        {
            get { return _ShowLineItemTags; }
        }

        public static bool? ShowProjectPreview
        {
            get { return _ShowProjectPreview; }
        }

        public static bool? ShowUsersButtonInControlCenterToolStrip
        {
            get { return _ShowUsersButtonInControlCenterToolStrip; }
        }

        public static bool? SignatureCapture
        {
            get { return _SignatureCapture; }
        }

        /// <summary>
        /// UserSignatureCapture and SignatureCapture read two different registry values; the second
        /// is assigned much later in SetOverrides, which makes no difference.
        /// </summary>
        public static bool? UserSignatureCapture
        {
            get { return _UserSignatureCapture; }
        }

        /// <summary>
        /// The seven Sketch getters each mirror one value. A load with no flags gives null for all
        /// of them at once.
        /// </summary>
        public static bool? SketchFineTuneByFeature
        {
            get { return _SketchFineTuneByFeature; }
        }

        public static bool? SketchHVACWizard
        {
            get { return _SketchHVACWizard; }
        }

        public static bool? SketchOnlineTemplate
        {
            get { return _SketchOnlineTemplate; }
        }

        public static bool? SketchProperties
        {
            get { return _SketchProperties; }
        }

        public static bool? SketchRoofExport
        {
            get { return _SketchRoofExport; }
        }

        public static bool? SketchSymbolsList
        {
            get { return _SketchSymbolsList; }
        }

        public static bool? SketchUploadToGallery
        {
            get { return _SketchUploadToGallery; }
        }

        public static bool? SpeechRecognitionAllowed
        {
            get { return _SpeechRecognitionAllowed; }
        }

        public static bool? SpellChecker
        {
            get { return _SpellChecker; }
        }

        public static bool? SquareYardsVariable
        {
            get { return _SquareYardsVariable; }
        }

        public static bool? StatusCardInAdmin
        {
            get { return _StatusCardInAdmin; }
        }

        public static bool? SubcontractorItem
        {
            get { return _SubcontractorItem; }
        }

        public static bool? SupportingEventsTabInEstimate
        {
            get { return _SupportingEventsTabInEstimate; }
        }

        public static bool? SystemDateTimeValidation
        {
            get { return _SystemDateTimeValidation; }
        }

        public static bool? SystemHolidays
        {
            get { return _SystemHolidays; }
        }

        public static bool? TagsInPL
        {
            get { return _TagsInPL; }
        }

        public static bool? TemplateEditButton
        {
            get { return _TemplateEditButton; }
        }

        /// <summary>
        /// Despite its name, TemplatePath is a flag like the rest and holds only true, false or
        /// null. Stored text is read through StringToInt, so it counts as true only when it parses
        /// to a number above zero.
        /// </summary>
        public static bool? TemplatePath
        {
            get { return _TemplatePath; }
        }

        /// <summary>
        /// TempProjectName is likewise a nullable flag, not a name string.
        /// </summary>
        public static bool? TempProjectName
        {
            get { return _TempProjectName; }
        }

        public static bool? ThirdPartyCommunicate
        {
            get { return _ThirdPartyCommunicate; }
        }

        public static bool? TimeAndMaterial
        {
            get { return _TimeAndMaterial; }
        }

        /// <summary>
        /// TOLIfEmptyOnAsgn uses TOL in capitals while TolListSelectOnly and TolModifiable use Tol.
        /// Enum names for the dictionary API must follow each field's casing exactly.
        /// </summary>
        public static bool? TOLIfEmptyOnAsgn
        {
            get { return _TOLIfEmptyOnAsgn; }
        }

        public static bool? TolListSelectOnly
        {
            get { return _TolListSelectOnly; }
        }

        public static bool? TolModifiable
        {
            get { return _TolModifiable; }
        }

        public static bool? TotalLoss
        {
            get { return _TotalLoss; }
        }

        public static bool? TrackSupplementCorrection
        {
            get { return _TrackSupplementCorrection; }
        }

        public static bool? TxtReport
        {
            get { return _TxtReport; }
        }

        public static bool? TypeOfEst
        {
            get { return _TypeOfEst; }
        }

        /// <summary>
        /// EstTitle is listed between TypeOfEst and TypeOfLossRequired, matching its field and
        /// read; it is loaded from its own value, EstTitle.
        /// </summary>
        public static bool? EstTitle
        {
            get { return _EstTitle; }
        }

        public static bool? TypeOfLossRequired
        {
            get { return _TypeOfLossRequired; }
        }

        /// <summary>
        /// The five UK getters are read separately. A stored "1" for UKDateFormat leaves UKTimeZone
        /// at whatever its own value gives.
        /// </summary>
        public static bool? UKAddressFormat
        {
            get { return _UKAddressFormat; }
        }

        public static bool? UKClaimReports
        {
            get { return _UKClaimReports; }
        }

        public static bool? UKCountries
        {
            get { return _UKCountries; }
        }

        public static bool? UKDateFormat
        {
            get { return _UKDateFormat; }
        }

        public static bool? UKTimeZone
        {
            get { return _UKTimeZone; }
        }

        public static bool? UnderwritingChecklist
        {
            get { return _UnderwritingChecklist; }
        }

        /// <summary>
        /// The five Upload getters, including UploadProjectsOnCCToolBar, come from separate values.
        /// UploadProjects false does not imply the toolbar variant is false.
        /// </summary>
        public static bool? UploadDiscountedItems
        {
            get { return _UploadDiscountedItems; }
        }

        public static bool? UploadInProgressProj
        {
            get { return _UploadInProgressProj; }
        }

        public static bool? UploadPriceList
        {
            get { return _UploadPriceList; }
        }

        public static bool? UploadProjects
        {
            get { return _UploadProjects; }
        }

        public static bool? UploadProjectsOnCCToolBar
        {
            get { return _UploadProjectsOnCCToolBar; }
        }

        /// <summary>
        /// UsersOption, UsersOptionIncludesAdminUsers and UsersOptionOnCCToolBar are three
        /// independent values; this class enforces no nesting among them.
        /// </summary>
        public static bool? UsersOption
        {
            get { return _UsersOption; }
        }

        public static bool? UsersOptionIncludesAdminUsers
        {
            get { return _UsersOptionIncludesAdminUsers; }
        }

        public static bool? UsersOptionOnCCToolBar
        {
            get { return _UsersOptionOnCCToolBar; }
        }

        public static bool? ValidTaxJurisdictionToPrint
        {
            get { return _ValidTaxJurisdictionToPrint; }
        }

        public static bool? ValuationModules
        {
            get { return _ValuationModules; }
        }

        public static bool? VendorInvoices
        {
            get { return _VendorInvoices; }
        }

        /// <summary>
        /// ViewEstimatesAll and SeeEstimatesAll below read two different registry values, so they
        /// can hold different overrides.
        /// </summary>
        public static bool? ViewEstimatesAll
        {
            get { return _ViewEstimatesAll; }
        }

        public static bool? SeeEstimatesAll
        {
            get { return _SeeEstimatesAll; }
        }

        public static bool? ViewPriceLists
        {
            get { return _ViewPriceLists; }
        }

        public static bool? ViewSecurityGroups
        {
            get { return _ViewSecurityGroups; }
        }

        public static bool? ViewSmartObjectsAll
        {
            get { return _ViewSmartObjectsAll; }
        }

        public static bool? ViewSystemSetup
        {
            get { return _ViewSystemSetup; }
        }

        public static bool? ViewUserSetup
        {
            get { return _ViewUserSetup; }
        }

        public static bool? ViewUserSetupAll
        {
            get { return _ViewUserSetupAll; }
        }

        public static bool? WaterLossCategories
        {
            get { return _WaterLossCategories; }
        }

        public static bool? WorkDoneByLabel
        {
            get { return _WorkDoneByLabel; }
        }

        public static bool? WorkOrder
        {
            get { return _WorkOrder; }
        }

        public static bool? XactContentsCollaboration
        {
            get { return _XactContentsCollaboration; }
        }

        public static bool? XactInfo
        {
            get { return _XactInfo; }
        }

        public static bool? XactNet
        {
            get { return _XactNet; }
        }

        public static bool? XactNetHelp
        {
            get { return _XactNetHelp; }
        }

        public static bool? AltaBex
        {
            get { return _AltaBex; }
        }

        public static bool? SoldeFen
        {
            get { return _SoldeFen; }
        }

        public static bool? SoldefenModule
        {
            get { return _SoldefenModule; }
        }

        /// <summary>
        /// The three XCC getters are separate values, each null unless its own registry value holds
        /// a number.
        /// </summary>
        public static bool? XCCHideAdjusterEmail
        {
            get { return _XCCHideAdjusterEmail; }
        }

        public static bool? XCCHideEmailText
        {
            get { return _XCCHideEmailText; }
        }

        public static bool? XCCInsuredEmail
        {
            get { return _XCCInsuredEmail; }
        }

        /// <summary>
        /// The five Xfer getters follow the same rule: one value each, no dependency among them.
        /// </summary>
        public static bool? XferDelete
        {
            get { return _XferDelete; }
        }

        public static bool? XferPublish
        {
            get { return _XferPublish; }
        }

        public static bool? XferRecv
        {
            get { return _XferRecv; }
        }

        public static bool? XferRequPL
        {
            get { return _XferRequPL; }
        }

        public static bool? XferSend
        {
            get { return _XferSend; }
        }

        public static bool? XMLContentsImport
        {
            get { return _XMLContentsImport; }
        }

        public static bool? XVEmptyDataWarning
        {
            get { return _XVEmptyDataWarning; }
        }

        public static bool? ZipcodeEnabledForAsgn
        {
            get { return _ZipcodeEnabledForAsgn; }
        }

        /// <summary>
        /// Last getter, backed by _Valuation360, which SetOverrides assigns last. Both the registry
        /// and the dictionary API know it by this same name.
        /// </summary>
        public static bool? Valuation360
        {
            get { return _Valuation360; }
        }

        #endregion
    }
}
