/*
 * Declares a parameterless void delegate and several public enumerations that contain no logic.
 * Each enum member maps to an integer, either set explicitly or one more than the member before
 * it. Reordering or inserting members therefore changes the integer that each name converts to.
 */
using System;

namespace Core.Sys
{
#region Old Settings
    /// <summary>
    /// Any method or lambda that takes no arguments and returns nothing fits this delegate;
    /// invoking a null instance throws NullReferenceException.
    /// </summary>
    public delegate void VoidDelegate();

    /// <summary>
    /// Every member is numbered explicitly, so default(RegistryRootEnum) and an uninitialised field
    /// both read as Install (0).
    /// </summary>
    public enum RegistryRootEnum
    {
        Install = 0,
        ClassesRoot = 1,
        CurrentUser = 2,
        LocalMachine = 3
    } // enum RegistryRootEnum
	
    /// <summary>
    /// With no explicit values Run is 0, so a default-initialised field means Run rather than Pause
    /// or Abort.
    /// </summary>
    public enum UpdateProgressAction
    {
        Run,
        Pause,
        Abort
    } // enum UpdateProgressAction
	
	public enum UrlScheme
	{
		Http,
		Https
	} // enum UrlScheme

    public enum ServerStyle
    {
        Container,
        Files,
        DBMS
    } // enum ServerStyle

    /// <summary>
    /// Unknown comes first and is therefore 0, which makes it the default value here and likewise
    /// in SchemaUsage, TypeOfData and SchemaProduct.
    /// </summary>
    public enum SchemaType
    {
        Unknown,
        Element,
        Attribute
    } // enum SchemaType

    /// <summary>
    /// Enum.Parse matches names case-sensitively unless ignoreCase is passed, so the lower-case
    /// member names must be given exactly as written.
    /// </summary>
    public enum SchemaUsage
    {
        Unknown,
        prohibited,
        optional,
        required
    } // enum SchemaUsage

    public enum TypeOfData
    {
        Unknown,
        Element,
        type_string,
        type_xbool,
        type_integer,
        type_XWDateTime,
        type_date,
        type_enumeration,
        type_double,
        type_normalizedString,
        type_byteArray,
        type_unsignedInt,
        type_long,
        type_pointD,
        type_geomD
    } // enum TypeOfData

    public enum SchemaProduct
    {
        Unknown,
        Project,
        GenericRoughDraft,
        SolveLioRoughDraft,
        VariationReport,
        FloodAdvancePaymentReport,
        FloodFinalReport,
        FloodPreliminaryReport,
        FloodProofOfLossReport
    } // enum SchemaProduct

    /// <summary>
    /// Unknown is -1, so Assignment starts at 0 and each unnumbered member counts up from its
    /// predecessor. CompanyHeaderTable is 14 and TypeOfLossTable is pinned at 16, so 15 has no
    /// name; casting 15 still succeeds, and ToString returns "15". JalterelXperts is 35, one past
    /// JalterelProfile.
    /// </summary>
    public enum SmartObjectTypeEnum {
        Unknown = -1, Assignment, CompletedEstimate, CorrectedEstimate, Estimate, FieldEstimate, ReroutedEstimate, 
        FeedbackEstimate, Message, PriceList, ReadOnlyPriceList, RejectItem, ReplaceFile, ReadOnlyPriceListRequest, 
        PriceListRequest, CompanyHeaderTable, TypeOfLossTable = 16, ContractorTable, EstimatorTable, GroupCodeTable, MacroTable, 
        ModelOpeningStatement, PriceNoteTable, OperatorTable, PropertyClaimAgreement, ReferenceTable, SynonymTable, UnitTypeTable, 
        SketchTemplateTable, Worksheet, JalterelProfile = 34, JalterelXperts, AssignmentCancellation = 42, StandardDatabaseTransfer, 
        ContractorRotationTables, ContractorRotationTablesRequest, CompletedEstimateRequest, UpdateApplication, UpdateData, ZipPostalCodeTable, 
        ZipPostalCodeTableRequest, UpdateInformation, UpdateRequest, SmartUpdate, ValuationAssignment = 55, CompletedValuation, 
        CorrectedValuation, Valuation, SmartHomesiteEstimate, MasterListHistory, CustomFile, EstimateDataUpdate, PriceListFilterTable, ActionItem, 
        XMLDatabaseTransfer, StandardZipFile = 67, FeatureFlagUpdate = 69, MILUpdate = 71, ReportDefinition, ReportTemplate, 
        MILCarrierDiscounts, SatelliteImageUpdate, MILReplacement, FieldValuation, CustomItemUpdate, TranslationDocument, ReferralDocument, 
        SharedPriceListPortion = 82, SharedPriceListPortionRequest, SystemSetup, CompletedValuationRequest = 86, CoverageTable, CustomDocuments, 
        ValCustomFile, XInfoUpdate, RequiredCustomDocument, RequiredCustomDocumentRequest, AttachedDocuments, ReferToXNAddress, ClaimSearchFile, 
        Xm8PrevLossFile, SmartObjectZip, NoteTemplate, ScheculableResources, CompanyTable, ContactTable, HiddenSchedules, Schedules, PriceListFilter, 
        RoofMeasurementUpdate, ProjMgmtTemplate, UpdateLicense, SoldeFenZipCodes = 110, SmallUpdate, JalterelZipCodes, QRRules, ProjMgmtResource, 
        ProjMgmtSchedule, DataTransfer, XCCCreate, XCCInventory, AerialImageUpdate, XCCRequestForAddtionalInfo, XCCAdditionalInfo, 
        XCCReadyForReceipts, XCCReceipts, XCCReports, AgencyTable, TagTable, ProcessActivityTable, ContentsScopeInventory, XmlInstanceTable, 
        ContentsScopeAssignment, BillingData, CompletedEstimateResults, FloodReports, PackOut, XCCEmail, PropertyMeasurementUpdate, XCMRequest, 
        /// <summary>
        /// VendorUpdate = 141 makes ReadOnlyCustomDocument 142; ContentsExport and XAReasonCodes
        /// are both fixed explicitly at 150 and 151.
        /// </summary>
        XCMAssignment, XCMCompleted, VendorUpdate = 141, ReadOnlyCustomDocument, ContentsExport = 150, XAReasonCodes = 151
    } // enum SmartObjectTypeEnum

	/// <summary>
	/// Date is 0 and therefore the default format.
	/// </summary>
	public enum SaveFormat
	{
		Date,
		DateTime,
		TimeZone
	} // enum SaveFormat

#endregion Old Settings
} // namespace Core.Sys
