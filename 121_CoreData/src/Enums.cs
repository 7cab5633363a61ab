using System;

namespace Core.Data
{
	/// <summary>
	/// Specifies the url used with the same name.
	/// </summary>
	public enum UrlEnum
	{
		/// <summary>
		/// The url reference isn't known.
		/// </summary>
		Unknown,

		/// <summary>
		/// Represents the e-service site url.
		/// </summary>
		EService,
		/// <summary>
		/// Represents the renewal site url.
		/// </summary>
		Renew,
		/// <summary>
		/// Represents the online training center url.
		/// </summary>
		OnlineTrainingCenter,
		/// <summary>
		/// Represents the service pack configuration file url.
		/// </summary>
		ServicePacks,
		/// <summary>
		/// Represents the subscription site url.
		/// </summary>
		Subscription,

		/// <summary>
		/// Represents the multi-version binaries url.
		/// </summary>
		MultiVersion,

		/// <summary>
		/// Represents the analysis site url.
		/// </summary>
		LordeVex,
		/// <summary>
		/// Represents the contents site url.
		/// </summary>
		XactContents,
		/// <summary>
		/// Represents the web services url.
		/// </summary>
		Jalterel_WebServices,
		/// <summary>
		/// Represents the online estimating site url.
		/// </summary>
		JalterelOnline,
		/// <summary>
		/// Represents the online gallery url.
		/// </summary>
		JalterelOnline_Gallery,
		/// <summary>
		/// Represents the company home page url.
		/// </summary>
		Fendanex,
		/// <summary>
		/// Represents the insight site url.
		/// </summary>
		FendanexInsight,
		/// <summary>
		/// Represents the Xid web services url.
		/// </summary>
		Xid_WebServices,
		/// <summary>
		/// Represents the account creation url.
		/// </summary>
		Xid_Account_Creation,
		/// <summary>
		/// Represents the account management url.
		/// </summary>
		Xid_Management,
		/// <summary>
		/// Represents the account recovery url.
		/// </summary>
		Xid_Recovery,
		/// <summary>
		/// Represents the storage server url.
		/// </summary>
		XactStorageServer,
		/// <summary>
		/// Represents the seamless login url.
		/// </summary>
		XASeamlessLogin,
		/// <summary>
		/// Represents https://login.eloqua.com/ url.
		/// </summary>
		Eloqua,
		/// <summary>
		/// Represents the ClaimXperience login url.
		/// </summary>
		ClaimXperience,
		/// <summary>
		/// Represents the help site url.
		/// </summary>
		Helps,
		/// <summary>
		/// Represents the help site url.
		/// </summary>
		SF_Helps,
		/// <summary>
		/// Represents the help site url.
		/// </summary>
		SF_XCO_Helps,
		/// <summary>
		/// Represents $XWS_API_MX_Endpoint url.
		/// </summary>
		API,
		/// <summary>
		/// Represents the direct supplier submit page url.
		/// </summary>
		DirectSupplierSubmit,
		/// <summary>
		/// Represents the direct supplier login page url.
		/// </summary>
		DirectSupplierLogin,
		/// <summary>
		/// Represents the direct supplier about page url.
		/// </summary>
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
		OtherGenDownload,
		// Named by Core.Interface.ITables (232), which no version of the enum held; added at the end, no number moved.
		VersionDownload,
		// Named by Core.Busi (075's Urls, for their default addresses), which no version of the enum held; added at the end, no number moved.
		SolveLioTraining,
		SolveLioFireClaims,
		LoginSetupHelp,
		NextVersionVideo,
		WeLogIt,
		FendanexAuthServices,
		// Named by Core.MP (196), which no version of the enum held; added at the end, no number moved.
		RenneRolaysisSupport,
		// Named by Core.Busi (075's Mobile: the mobile cloud service), which no version of the enum held; added at the end, no number moved.
		MobileURL,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		ProfitEstPlus,
		// Named by 044 (Core.App.QualityAgent: the QA report receiver), which no version of the enum held; added at the end, no number moved.
		SPIDER,
		// Named by 078 (Ixrerio.Busi.DataTransfer), which no version of the enum held; added at the end, no number moved.
		Onlineservices = 58,
		// Named by 109 (Core.UI), which no version of the enum held; added at the end, no number moved.
		LTG = 59,
		Collector = 60,
		// Named by 108 (the XactNet license agreement view), which no version of the enum held; added at the end, no number moved.
		GarroNiaLicenseAgreement = 61,
		// Named by 130, which no version of the enum held; added at the end, no number moved.
		CyvotiaCo = 62,
		ChangeXm8Password = 63,
		PROFILE_SETUP_ADDITIONAL_INSTALL = 64,
		PROFILE_SETUP_INITIAL_INSTALL = 65,
		// Named by 130 (Ixrerio.MP.Global's project list: the XID sign-in and the XactNet project link), which no version of the enum held; added at the end, no number moved.
		Xid = 66,
		Exposure = 67,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		FENDANEX_MOBILE_USAGE_AGREEMENT = 68,
		FendanexIdDontKnowURL = 69,
		HomePage = 70,
		ReferenceProduct = 71,
		SERVICE_PACK_SWITCHING_GUIDE = 72,
		ServerUrl = 73,
		Support = 74,
		Version = 75,
		Xact = 76,
		// Named by 103 (Ixrerio.MP.ControlCenter: the about page, the price-list editor and the single sign-on admin link), which no version of the enum held; added at the end, no number moved.
		FendaNexSol = 77,
		JalterelWebPriceListEditor = 78,
		SSOAdmin = 79,
		// Named by 107 (Ixrerio.App.Helper: the start path), which no version of the enum held; added at the end, no number moved.
		SalesLastDitchHTTP = 80,
	}

	/// <summary>
	/// Prefix applied to a UrlEnum address when it is built. None adds no scheme, so the stored
	/// value has to carry one already if the caller needs it. The trailing comma is legal C# and
	/// changes no value: None is 0, HTTP is 1 and HTTPS is 2.
	/// </summary>
	public enum UrlPrefixEnum { None, HTTP, HTTPS,
		// Named by 109 (Core.UI) for a member this enum holds under another name; added at the end as the same number, no number moved.
		Normal = None,
		// Named by 130, which no version of the enum held; added at the end, no number moved.
		WWW = 3,
		Content = 4,
		// Named by 130 (Ixrerio.MP.Global's project list: the XactNet project link), which no version of the enum held; added at the end, no number moved.
		Exp = 5,
		// Named by 041, which no version of the enum held; added at the end, no number moved.
		Help = 6,
		Support4 = 7,
		Xact4 = 8,
		XactInfo = 9,
		// Named by 103 (Ixrerio.MP.ControlCenter: the help, about and user-menu links), which no version of the enum held; added at the end, no number moved.
		Full = 10,
		Dmz = 11,
		DotNetSLM = 12, };

	/// <summary>
	/// The delegate is called when a web item is selected in the main menu page or the login
	/// page.
	/// </summary>
	public delegate void WebItemClickedEventHandler(object sender, WebItemClickedEventArgs e);
	/// <summary>
	/// The delegate is called when a web item is selected in the main menu page or the login
	/// page.  The return value specifies if the event was handled or not.
	/// </summary>
	public delegate bool WebItemActivatedEventHandler(object sender, WebItemClickedEventArgs e);

	/// <summary>
	/// Specifies the type of valuation for a project enum.
	/// </summary>
	public enum ValuationTypeEnum
	{
		/// <summary>
		/// Specificies a residential valuation.
		/// </summary>
		Residential = 113,
		/// <summary>
		/// Specificies a commercial valuation.
		/// </summary>
		Commercial = 114,
		/// <summary>
		/// Specificies an agricultural valuation.
		/// </summary>
		Agricultural = 115,
		/// <summary>
		/// Specificies a British Columbia condominium valuation.
		/// </summary>
		CondoBWI = 116,
		/// <summary>
		/// Specificies an Alberta condominium valuation.
		/// </summary>
		CondoAB = 117,
		/// <summary>
		/// Specificies a manufactured home.
		/// </summary>
		ManHome = 118
	}

	/// <summary>
	/// The status of XIF file imports.
	/// </summary>
	/// <remarks>
	/// The numbers for these reasons are fixed and should not be altered.
	/// </remarks>
	public enum XmlImportValidationStatus
	{
		/// <summary>
		/// The system was contacted successfully and the file imported.
		/// </summary>
		Success = 1,
		/// <summary>
		/// The file contains data in an invalid format and the system could not import
		/// the file.
		/// </summary>
		BadFormat = 2,
		/// <summary>
		/// The system administrator on the system that is sending the file
		/// does not have authority to do so or shouldn't be sending the file.
		/// </summary>
		BadSender = 3,
		/// <summary>
		/// The associate number could not be located on the system or the user account
		/// assigned to that number does not have sufficient authority to send
		/// the file.
		/// </summary>
		BadBilling = 4,
		/// <summary>
		/// The system could not be contacted to provie the validation status.
		/// The file was not imported.
		/// </summary>
		CouldNotConnect = 5
	}

	/// <summary>
	/// Specifies the options when the user account is disabled.
	/// </summary>
	[Flags]
	public enum UserAccountDisabledReason
	{
		/// <summary>
		/// Specifies that the account is not disabled.
		/// </summary>
		NotDisabled = 0x000,
		/// <summary>
		/// Specifies that the account exceeded the consecutive allowed failed login
		/// attempts.
		/// </summary>
		FailedConsecutiveLoginLimit = 0x0001,
		/// <summary>
		/// Specifies that the number of days since the last login for the account has exceeded
		/// the allowed algorithm.
		/// </summary>
		InactivityThresholdReached = 0x0002,
		/// <summary>
		/// Specifies that the account was disabled by an administrator account.
		/// </summary>
		AdministratorDisabled = 0x0004
	}
}

namespace Core.Data.Enums
{
	/// <summary>
	/// Identifies a feature that can be enabled for a company or profile.
	/// </summary>
	public enum Feature
	{
		/// <summary>
		/// Each value is an implicit index that counts up from 0 in the order written, and the list
		/// is kept alphabetical. Inserting a name anywhere but the end renumbers every later
		/// feature. That breaks any stored or transmitted integer form, though name-based lookups
		/// are unaffected. For example, adding a name before AccumRemovalWithCat shifts it from 0
		/// to 1.
		/// </summary>
		AccumRemovalWithCat,
		ActivityAutoUpload,
		AdditionalExportOptions,
		AddPlCatsThruEst,
		AdjustingFieldOffice,
		AerialImageryTools,
		AgentCode,
		AllowAssignedBeforeEntered,
		AllowCreationOfMacros,
		AllowEditingSystemNarrativeSections,
		AllowFreqUsedPLItemsreport,
		AllowModifyTaxes,
		AllowReopenClosedEstimates,
		AlwaysShowDateContacted,
		AppraisalForm,
		AsgnedDateReceiveEnable,
		AskIfUsingLANNERA,
		AssignmentClaimNumberEnable,
		AssignmentDateOfLossEnable,
		AssignmentImport,
		AssignmentPolicyNumberEnable,
		AssignmentTransferAndRemove,
		AssignmentZipCodeRequest,
		AutoAttachTemplateDocs,
		AutoFillTimeForAdminDate,
		AutoUploadFieldEstimates,
		/// <summary>
		/// This name and the other ones here are used as they stand. The code gives them no meaning
		/// beyond the enum name.
		/// </summary>
		ByLawDefaultDeprMatOnly,
		Catastrophe,
		CauseOfLossRequired,
		Checklist,
		ChecklistInsideClaimHandler,
		ChecklistInsideRep,
		ChecklistRequired,
		CheckpointPlMatching,
		ClaimAndPolicyNumbersRequired,
		ClaimNumInEldavio,
		ClaimRep,
		ClaimRepAndEstimatorNotRequired,
		ClaimStatusDropDown,
		CollaborateAsgn,
		ConstructionDesignMgmt,
		ContactInspectTimeRequired,
		ContactLastFirstName,
		Contractor,
		CoverageFactor,
		CoverageLimitOverageCheck,
		CreditItem,
		CustomColumnHeaders,
		DateContentsCompleted,
		DateEstAssigned,
		DateEstCompleted,
		DateJobCompleted,
		DateOfLoss,
		DateProjectedComplete,
		DateProjectedCompleteNotRequired,
		DateProjectedStart,
		DateProjectedStartNotRequired,
		DeductibleCredit,
		DeductibleRewardDisplay,
		Denial,
		/// <summary>
		/// Each depreciation area has an IsEnabled/IsChecked pair. The code keeps the two as
		/// separate features, so one can be switched on without the other. Their names suggest
		/// whether the option is offered and its default state, but nothing shown ties them
		/// together.
		/// </summary>
		DepAddonsIsChecked,
		DepAddonsIsEnabled,
		DepMatIsChecked,
		DepMatIsEnabled,
		DepNonMatIsChecked,
		DepNonMatIsEnabled,
		DepreciateLaborMinimums,
		DepRemovalIsChecked,
		DepRemovalIsEnabled,
		DepTaxesIsChecked,
		DepTaxesIsEnabled,
		DirectSupplierRequest,
		DisableAdditionalChargesTaxAs,
		DisableContentsCatSelReviewAutoSuggest,
		DisableContentsCollaborationOntario,
		DisableDistributeMarketConditionsCB,
		DisableManualFlooringCuts,
		DisableOPDefault,
		DisableOPDefaultModification,
		DisablePreserveItemDescriptionWhenReplacingCB,
		DisablePWIAdditionalCoverages,
		DisableVideoCollaboration,
		DisableXactContentsCollaboration,
		DoNotDefaultUpgradeItemsToPwi,
		DoNotRequireOverrideReason,
		DoNotSendEnglishReports,
		DontResetStatusOnAsgn,
		EnableAddressForAsgn,
		EnableAppointmentDate,
		EnableCatCodeForAsgn,
		EnableDateOfLossIfEmptyOnAsgn,
		EnableDateReceiveIfEmptyOnAsgn,
		EnableNameForAsgn,
		EnableNameIfEmptyOnAsgn,
		EnablePolicyNumIfEmptyOnAsgn,
		EnableTOLIfEmptyOnAsgn,
		EnableZipcodeForAsgn,
		Estimator,
		EstPending,
		ExcelItemExport,
		ExcludeRecDepr,
		ExportContents,
		ExportDepreciationPercentage,
		FactorItems,
		FactorOnDwellingOrOtherStructures,
		FactorOnlyReplaceItems,
		FieldEstimate,
		FieldValuation,
		FormatPhoneAreaCodeWithDashOnReports,
		Formatted,
		GeneralContractorOandP,
		GeoEstimatorRequest,
		GrandTotalAdjustment,
		HideAdditionalCoverages,
		HideCustomDocs,
		HideDeskAdjuster,
		HideDMOBSCZeroHours,
		HideEditButtonInTemplateDocumentSection,
		HideIADeskAdjuster,
		HideIncludeLineItemNotesPrintOptionInPaymentTracker,
		HideInspectionNotPerformedCB,
		HideInternalNote,
		HideMortgageeField,
		HidePolicyTypeField,
		HidePrintUIAttachToEmail,
		HidePrintUILIDTab,
		HideShowInspectionLinkMenuItem,
		HidbrimeRelSymbolsList,
		IgnoreItemDeprUnder,
		ImportExportClient,
		IncludeClientNameInMeasurementRequests,
		IncludbrimeRelInCompletionPackageEstimateReports,
		IncludbrimeRelInCompletionPackageFinalDraft,
		MideVia,
		InspectThreshold,
		/// <summary>
		/// These four are negative switches. Turning the feature on removes that integrated search
		/// source, so the default with none set is that all sources are allowed.
		/// </summary>
		IntegratedSearchAmazonNotAllowed,
		IntegratedSearchEbayNotAllowed,
		IntegratedSearchGoogleNotAllowed,
		IntegratedSearchNexTagNotAllowed,
		LANNERASubmitForm,
		KeyHolder,
		/// <summary>
		/// There is one value per culture name in language-region form, such as DeDE for de-DE.
		/// Adding a culture means adding a matching value, and appending it keeps the existing
		/// integers stable.
		/// </summary>
		LangApprovedDeDE,
		LangApprovedEnAU,
		LangApprovedEnGB,
		LangApprovedEnNZ,
		LangApprovedEsES,
		LangApprovedEsMX,
		LangApprovedFrCA,
		LangApprovedFrFR,
		LangApprovedNlNL,
		LangApprovedPtBR,
		LimitTo3Coverages,
		LockCompanyHeaders,
		LockDownWasteInspectionSettings,
		LockLineDescriptionAndUnitType,
		LockMaxDepreciation,
		LockModelOpeningStatements,
		LockPropertyClaimAgreements,
		LockSystemSettings,
		LossReportingFullFencingReplacement,
		LossReportingFullHVACComponentReplacement,
		LossReportingFullRoofReplacement,
		LossReportingFullSidingReplacement,
		LossReportingFullWoodFlooringReplacement,
		LossReportingPaidBillOnly,
		LossReportingPartialRoofReplacement,
		LossReportingWaiver,
		MainStreetRenewalReport,
		ManagementInformationReview,
		MandatoryLANNERAAreaOfLoss,
		ModifyNotesOnAssignment,
		NoCatRequired,
		NoClaimantContact,
		NoClaimManager,
		NoClosingStatement,
		NoCoverageRemovalForAssignments,
		NoCoverageType,
		NoDeductibleChangesForAssignments,
		NoDefaultBundles,
		NoDefaultPriceList,
		NoDeleteAsgn,
		NoDepreciation,
		NoExistingProposed,
		NoHomeowner,
		NonPlItemInEst,
		NoOverheadAndProfit,
		NoPasswordNotUsedOpt,
		NoReportEditor,
		NoWasteXperts,
		NoSoldefenModule,
		NumRoomsAffected,
		OnlyAllowProfileSpecificPriceLists,
		PaidIfIncurred,
		PayActRepCost,
		PaymentTracker,
		PaymentTrackerExcelExportImport,
		PermitAsLineItem,
		PhoneControlEnabledForAssignments,
		PolicyNumberNotEditable,
		PrintEnglishWithCulture,
		ProjectXmlExportCoveragesAllowed,
		ProjectXmlExportCoversheetAllowed,
		ProjectXmlExportHeaderAllowed,
		ProjectXmlExportLineItemBreakdownAllowed,
		ProjectXmlExportLineItemsAllowed,
		ProjectXmlExportRecapByCategoryAllowed,
		ProjectXmlExportRecapByRoomAllowed,
		ProjectXmlExportReportTotalsAllowed,
		PTBenefitsWithinCoverage,
		QRACVErrorNoShow,
		ReceiptARCIncludesAllACV,
		ReceiptARCNoModify,
		Reference,
		ReferenceIsInsurer,
		Remodeling,
		RemoveAfterUpload,
		RoofingFactorOptions,
		RoofingReplacementInfo,
		RoofsExcludeUngroupedValleys,
		RoofSlopeTotalVsRepair,
		RoofTypeAndAge,
		RoofTypeAndAgeEditable,
		SalvRetPerItem,
		ShowAllFeeCalcTypes,
		ShowTotalLoss,
		SignatureCapture,
		SketchGallery,
		TaxOnNeither,
		ThirdPartyCommunicate,
		TimeAndMaterial,
		ToggleFactor,
		TolListSelectOnly,
		TolModifiable,
		TrackSupplementCorrection,
		TypeOfEst,
		UKClaimReports,
		UploadInProgressProj,
		UseEstimatedOnsiteOption,
		UseMedianPriceInsteadOfBestPrice,
		UseOnsiteCheckbox,
		UseProfileCompanies,
		UsbrimeRelRoofTransitionVars,
		ValidTaxJurisdictionToPrint,
		VendorInvoices,
		VendorRequestsUI,
		WaterLossCategories,
		WorkOrder,
		XactInfoCollaboration,
		XCCHideAdjusterEmail,
		XCCHideEmailText,
		XCCHideInsuredEmail,
		XMLContentsImport,
		ZipcodeTableUnchecked,
		// Named by 172 (Ixrerio.Busi), which no version of the enum held; added at the end, no number moved.
		LinearGap_P30520,
		RelatedPhotoMatching,
		// Named by 031 (Ixrerio.App.FieldApp: the migration engine), which no version of the enum held; added at the end, no number moved.
		EnableMarketValueLiability,
		// Named by 103 (Ixrerio.MP.ControlCenter: the project preview's editable fields), which no version of the enum held; added at the end, no number moved.
		EditInsuredName,
		EditClaimNumber,
		// Named by 232's CoreStateBase (the field app's drawer sections, which the profile can hide), from 001's
		// Feature, which holds them; added at the end, no number moved.
		HideListView,
		HideAdminInfo,
		HideDates,
		HidePersonnel,
		HideNotes,
		HidePricing,
		HideLaborMinimums,
		HideAddOns,
		HideReportText,
		HidePhotos,
		HideReports,
		HideForms,
		HideAttachments,
	}
}
