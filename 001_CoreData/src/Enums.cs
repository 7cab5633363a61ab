using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Data.EnvironmentConfig;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Collections;
using Core.Data;
using System.Runtime.Serialization;
using Jalterel.Core.ResourceStrings;

namespace Core.Data
{
	/// <summary>
	/// Define as enumeration what application is calling user setup
	/// </summary>
	public enum ApplicationEnum
	{
		/// <summary>
		/// Values are explicit and have gaps, so they are fixed codes; keep them when adding
		/// members.
		/// </summary>
		Unknown = 0,
		Jalterel = 1,
		XactCentral = 5,
		SoldeFen = 7,
		Sketch = 10,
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
		XactContents = 110,
		DataMigrationTool = 111,
		XactContentsMobile = 384
	}

	/// <summary>
	/// Define the type of attachment
	/// </summary>
	public enum AttachmentTypeEnum
	{
		Note = 0,
		Image = 1,
		Sound = 2,
		LineBreak = 3,
		Video = 4,
	}

	public enum BaseInstanceEnum
	{
		Jalterel = 0,
		/// <summary>
		/// Values are zero or negative at fixed steps; new members should keep explicit values so
		/// existing codes are unchanged.
		/// </summary>
		Remodelers = -100,
		X200 = -200,
		SolveLio = -600,
		Global = -800,
	}

	public enum LicenseTypeEnum
	{
		None = 0,
		Standard = 1,
		Pro = 2,
		Limited = 3,
	}

	/// <summary>
	/// Enumerates the parameters that a MaskRec can have.
	/// </summary>
	public enum MaskCharIndex
	{
		Numeric,
		Alpha,
		AlphaCaps,
		AlphaNumeric,
		AlphaNumericCaps,
		AlphaNumericUnderScore,
		AlphaNumericUnderScoreCaps,
		DataTransferable,
		DataTransferableCaps,
		AnyChar,
		AnyCharCaps,
		AnyNonWhiteChar,
		AnyNonWhiteCharCaps,
		AlphaNumericHyphen,
		AlphaNumericHyphenCaps,
		NumericOnlyHyphen,
		AlphaNumericWhiteSpaceCaps,
		NumericMeasurement,
		NumericHyphenParensWhiteSpacePlus,
		AlphaNumericUnderScoreSpaceGreaterLessThan,
		AlphaNumericUnderScorePeriodCaps,
		Dynamic,
		Count
	};

	/// <summary>
	/// Enum for the input masks. New masks go at the end of the enum,
	/// so that existing masks maintain the same value.
	/// </summary>
	public enum MaskType
	{
		/// <summary>
		/// Values are implicit, so inserting or reordering members shifts every later value; append
		/// only.
		/// </summary>
		Default,
		PhoneExt,
		PhoneExtLong,
		PhoneNumber,
		PhoneNumberWithExt,
		ZipCode5,
		ZipCode9,
		ZipCodeCanadian,
		UserID,
		Password,
		SFPolicyNumber,
		JalterelKeyCode,
		PhoneNumberFreeForm,
		PhoneNumberWithExtFreeForm,
		ZipCodeUnitedKingdom,
		ZipCodeNetherlands,
		ZipCodeFrance,
		ZipCodeBelgium,
		ZipCodeGermany,
		ZipCodeSpain,
		ZipCodeBrazil,
		ZipCodeAustralia,
		ZipCodeNewZealand,
		Custom,
	}

	/// <summary>
	/// The pay per estimate operations the API supports
	/// </summary>
	[DataContract]
	public enum PayPerEstimateOperation
	{
		[EnumMember]
		GetItemPrices,
		[EnumMember]
		EnterOrder,
		[EnumMember]
		BookOrder
	}

	public enum PLFilterTypeEnum
	{
		Unknown = 0,
		StructuralOnly = 1,
		ContentsOnly = 2,
		StructuralAndContents = 3,
		FemaFlood = 4
	}

	public enum ParameterID
	{
		/// <summary>
		/// Values are implicit; Unknown is 0 and marks an unset parameter.
		/// </summary>
		Unknown,
		AcceptInbox,
		ApiURL,
		Automatic,
		AutomationTesting,
		BackupBeforeUninstall,
		CheckProfiles,
		ConfigureSolveLio,
		Connect,
		DataPath,
		DropDatabase,
		ForceReconfigure,
		InstallNewProfiles,
		NewProject,
		OpenProject,
		Quiet,
		Reconfigure,
		Refresh,
		RegionOverride,
		RunLatchProtocol,
		SendOutbox,
		SetTypical,
		SetWorkstation,
		ShowMessage,
		Silent,
		SSO,
		SSOURL,
		StartedBy,
		Sync,
		SyncBeforeUninstall,
		TransferFiles,
		TransferIn,
		TransferOut,
		TransferPath,
		TransferProfiles,
		Update,
		GarroNia,
	}

	/// <summary>
	/// Values are implicit; Unknown is 0, and inserting a member renumbers every one after it.
	/// </summary>
	public enum PrivilegeEnum
	{
		Unknown,
		AllowModifyMacros,
		ChangeUsersSecurityGroups,
		CopyEstimatesAll,
		CopyEstimatesUser,
		CreateEstimatesUser,
		DeleteActivityReportEntries,
		DeleteContacts,
		DeleteEstimatesAll,
		DeleteEstimatesUser,
		EditEstimatesAll,
		EditEstimatesUser,
		EditUserCode,
		FactorEstimatesAll,
		BreakEstimateLocks,
		IHEditor,
		ModifyActivityReportEntries,
		ModifyCompanyHeader,
		ModifyCustomStatusIndicators,
		ModifyGlobalDepreciation,
		ModifySharedData,
		ModifyModelOpeningStatement,
		ModifyPasswords,
		ModifyPriceListFilters,
		ModifyPropertyClaimAgreement,
		ModifySecurityGroups,
		ModifySublimitMacros,
		ModifySystemSetup,
		ModifyUserInformation,
		ModifyUserInformationAll,
		OfficeTemplateEditor,
		PerformFeedbackProcess,
		ReassignEstimatesAll,
		ReassignEstimatesUser,
		RegisterXactNet,
		RenameEstimatesAll,
		RenameEstimatesUser,
		RepriceEstimatesAll,
		RepriceEstimatesUser,
		ViewAllSmartObjects,
		ViewEstimatesAll,
		SeeEstimatesAll,
		ViewSecurityGroups,
		ViewSystemSetup,
		ViewUserSetup,
		ViewUserSetupAll,
		XactNet,
		SoldeFen,
		XferPublish,
		XferRecv,
		XferRequPL,
		XferSend,
	}

	public enum RTTProductTypeEnum
	{
		Generic,
		Remodelers,
		Online,
		SF,
		XCOnline
	}

	/// <summary>
	/// Search Types mirroring the server side enumeration in NetSearch.SearchType
	/// </summary>
	public enum SearchType
	{
		/// <summary>
		/// Regular price list items
		/// </summary>
		PriceListItems = -1,
		/// <summary>
		/// The value -16 is skipped, so the members are not contiguous and should not be walked as
		/// a range.
		/// </summary>
		VendorItems_Depricated = -2,
		Amazon = -4,
		Ebay = -5,
		Google = -6,
		XactContentsItems = -7,
		ExternalUrlLink = -8,
		TamItem = -9,
		TamMatCmp = -10,
		TamLabCmp = -11,
		TamEquCmp = -12,
		XactContents = -13,
		Integrated = -14,
		TimeAndMaterials = -15,

		DidYouMean = -17,
		XactContentsCombined = -18,
		RefineResultsBy = -19,
	}

	/// <summary>
	/// This enumeration describes special states for colors.
	/// These states are used as bit values in a set.
	/// </summary>
	[Flags]
	public enum StatusColorEnum
	{
		/// <summary>
		/// No special conditions.
		/// </summary>
		None = 1,
		/// <summary>
		/// user has told server/DB to get more info on a claim status==Pending.
		/// </summary>
		AdditionalInformationRequested = 2,
		/// <summary>
		/// This estimate has been distributed.
		/// </summary>
		Distributed = 4,
		/// <summary>
		/// Total for this estimate is zero.
		/// </summary>
		ZeroTotal = 8,
		/// <summary>
		/// Default not in db.
		/// </summary>
		Uncategorized = 16,
		/// <summary>
		/// A user defined coloring mask.
		/// </summary>
		Custom1 = 32,
		/// <summary>
		/// A user defined coloring mask.
		/// </summary>
		Custom2 = 64,
		/// <summary>
		/// A user defined coloring mask.
		/// </summary>
		Custom3 = 128,
		/// <summary>
		/// A user defined coloring mask.
		/// </summary>
		Custom4 = 256
	}

	/// <summary>
	/// Enum for the URLs that have a fixed prefix. 
	/// This allows UI labels for the menu commands that launch the URLs to be localized
	/// Use new entries at the end of the enum for new URLs
	/// </summary>
	public enum UrlEnum
	{
		/// <summary>
		/// Values are implicit; append new links only so existing values stay unchanged.
		/// </summary>
		Unknown,
		EService,
		Renew,
		OnlineTrainingCenter,
		ServicePacks,
		Subscription,
		MultiVersion,
		LordeVex,
		XactContents,
		Jalterel_WebServices,
		JalterelOnline,
		JalterelOnline_Gallery,
		Fendanex,
		FendanexInsight,
		Xid_WebServices,
		Xid_Account_Creation,
		Xid_Management,
		Xid_Recovery,
		XactStorageServer,
		XASeamlessLogin,
		Eloqua,
		ClaimXperience,
		Helps,
		SF_Helps,
		SF_XCO_Helps,
		API,
		DirectSupplierSubmit,
		DirectSupplierLogin,
		DirectSupplierAbout,
		NoInstance,
		StartTour,
		ManageInstanceUsers,
		JalterelDesktopMarketing,
		ManageInstanceUsersXactContents,
		Pricing,
		API_XCO,
		XNDirectApi,
		DesktopReleaseNotes,
		SignalRHub,
		SignalRHub_XCO,
		PrivacyNotice,
		SingleSignOn,
		FormBuilderApi,
		FormsApi,
		XactContentsSite,
		AVScannerApi,
		OtherGenDownload
	}

	/// <summary>
	/// None is 0 and means no scheme is added.
	/// </summary>
	public enum UrlPrefixEnum
	{
		None,
        HTTP,
        HTTPS,
	}
}
