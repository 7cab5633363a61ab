using System;
using System.Collections.Generic;
using System.IO;
using Core.Data.SollaTro;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.ScaledXML;
using Sketch.Interface;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Data.Res;
using Core.Data;

namespace Ixrerio.Data.ProjDoc {
	/// <remarks>
	/// All objects to convert from a previous version must be converted
	/// from the oldest version to the latest as it may not be possible
	/// to determine the version of all files in an arbitrary project
	/// directory.
	/// </remarks>
	[SchemaElement, ClassCertified( NoMonetaryCalculations = true )]
	public partial class ProjectDoc : XactDoc {
		/// <summary>
		/// Returned by GetSketchVersion when there is no readable sketch version.
		/// IsSketchVersionSupported treats this value as acceptable.
		/// </summary>
		private const int NO_SKETCH = -1;

		/// <summary>
		/// This is the target of every conversion chain. The cases in ConvertFrom and the list in
		/// IsProjectVersionSupported must match it.
		/// </summary>
		public const string CurrentVersion = "16";
		private const string SKETCH_ACT_REMOVE = "1";
		private const string SKETCH_ACT_REPLACE = "2";
		private const string SKETCH_ACT_ACT_RESET = "3";
		private const string CONVERT_TAG_SKETCH_CEILINGS = "StdRoofsToSketchCeilings";
		private const string CONVERT_TAG_NEGATIVE_DEFFERRED_PAYMENTS = "NegativeDefPay";
		private const string CONVERT_TAG_MIL_ITEMS = "MilItems";
		private const string CONVERT_TAG_INSURED_AT_PREMISE = "InsuredAtPremise" ;
		public const string CONVERT_TAG_VALUATION_CONVERT_NOTIFY = "ValuationConvertNotify";
		public const string CONVERT_TAG_V8_DATETIME_RELATED = "V8DateTimeRelated";
		public const string CONVERT_TAG_FILL_MIL_ITEMS = "MilItems";
		public const string CONVERT_TAG_PERMITS_AND_FEES = "PermitOrFeeToPermitsAndFees";
		public const string CONVERT_TAG_VI_CLAIM_SUMMARY_AUTO_UPDATE = "VIClaimSummaryAutoUpdate";

		private const string CONVERT_TAG_DEFECT_43810 = "Defect43810";
		protected const string CONVERT_TAG_DEFECT_43921 = "Defect43921";
		private const string CONVERT_TAG_DEFECT_46199 = "Defect46199";
		private const string CONVERT_TAG_DEFECT_47366 = "Defect47366";
		protected const string CONVERT_TAG_DEFECT_47539 = "Defect47539";
		private const string CONVERT_TAG_DEFECT_49219 = "Defect49219";
		private const string CONVERT_TAG_DEFECT_50982 = "Defect50982";
		private const string CONVERT_TAG_DEFECT_79414 = "Defect79414";
		private const string CONVERT_TAG_PERMIT_RNDING_ERRER = "PermitRndingError";
		private const string CONVERT_TAG_DEFECT_49996 = "Defect49996";
		private const string CONVERT_TAG_DEFECT_52442 = "Defect52442";
		private const string CONVERT_TAG_DEFECT_51664 = "Defect51664";
		private const string CONVERT_TAG_DEFECT_53606 = "Defect53606";
		private const string CONVERT_TAG_DEFECT_55788 = "Defect55788";
		private const string CONVERT_TAG_APPORTION_PERMIT_ACROSS_COV = "DistPermitAcrossCov";
		private const string CONVERT_TAG_AGE_ATTRIBUTE = "AgeAttribute";
		public const string CONVERT_TAG_LINE_NUMBERS = "LineNumbers";
		public const string CONVERT_TAG_PAY_OPTION = "PAY_OPTION";
		private const string CONVERT_TAG_RCV_LAST_SUP = "HasRCVLastSup";
		public const string CONVERT_TAG_SKETCH_ITEMS_REMOVAL = "SketchItemsRemoval";
		public const string CONVERT_TAG_SKETCH_GROUPING_CODE_CONVERSION = "SketchGroupingCodeConversion";
		public const string CONVERT_TAG_PAY_ACT_REP_COST = "PayActRepCost";
		public const string CONVERT_TAG_SET_MAX_DEPR_PERCENT = "SetMaxDeprPercent";
		public const string CONVERT_TAG_ACCUM_REMOVAL_WITH_CAT = "AccumRemovalWithCat";
		public const string CONVERT_TAG_PAYMENT_TRACKER_TAX_DOLLAR_TO_RATE = "PTTaxDollarToRate";

		private const string CONVERT_TAG_PERMIT_COVERAGE = "PermitCoverage";
		private const string CONVERT_TAG_27_DEFECT_RESET_REPRICE = "ResetReprice27";
		private const string CONVERT_TAG_27_DEFECT_NO_RESET = "NoReset27";
		private const string CONVERT_TAG_27_2_DEFECT_RESET_REPRICE = "ResetReprice27.2";
		private const string CONVERT_TAG_27_4_DEFECT_RESET_REPRICE = "ResetReprice27.4";
		private const string CONVERT_TAG_27_5_DEFECT_RESET_REPRICE = "ResetReprice27.5";
		private const string CONVERT_TAG_27_5_UC_DEFECT_RESET_REPRICE = "ResetReprice27.5UC";
		private const string CONVERT_TAG_27_5_SU5_DEFECT_RESET_REPRICE = "ResetReprice27.5SU5";
		private const string CONVERT_TAG_28_DEFECT_RESET_REPRICE = "ResetReprice28";
		private const string CONVERT_TAG_28_SU4_DEFECT_RESET_REPRICE = "ResetReprice28SU4";
		private const string CONVERT_TAG_28_SU8_DEFECT_RESET_REPRICE = "ResetPreprice28SU8;";
		private const string CONVERT_TAG_28_SU11_DEFECT_RESET_REPRICE = "ResetPreprice28SU8;";
		private const string CONVERT_TAG_DEPREC_OPTIONS_4441 = "DeprecOptions4441";
		private const string CONVERT_TAG_MULT_MORT_5528 = "MultMort5528";
		private const string CONVERT_TAG_REMOVE_GROUPING_ICON_CACHE = "IsRoom";
		private const string CONVERT_TAG_ATTACHMENT_XNET_ID = "AttachXNID";
		private const string CONVERT_TAG_ZERO_MAX_DEPREC = "ZeroMaxDeprec";
		private const string CONVERT_TAG_ROUND_TAXES_AND_ADDONS_PER_ITEM = "RoundTaxesAndAddons";
		private const string CONVERT_TAG_DEDUCTBLE_ACROSS_ALL_TO_SHARED_REFID = "DeductibleSharedRefID";
		private const string CONVERT_TAG_PRELIM_RPT_CONTENTS = "PrelimRptContents";
		private const string CONVERT_TAG_XV_ROOF_STRUCT = "XvRoofStruct";
		private const string CONVERT_PROJ_INFO_PROPERTY_IS_CASH_SETTLED = "isCashSettled";
		private const string CONVERT_TAG_IS_COMMERCIAL_TO_POLICY_TYPE = "IsCommToPolicyType";

		private ProjInfoDoc _info;
		private AdmDoc _adm;
		private PrmDoc _prm;
		private ContactsDoc _contacts;
		private PhasesLevDoc _phasesLev;
		private XNetInfoDoc _XNetInfo;
		private Ixrerio.Data.SystemDoc.RoofMeasurementsDoc _roofs;
		private Ixrerio.Data.ClaimDoc.ClaimInfoDoc _claimInfo;
		private XactInfoDoc _xactInfo;
		private InspectAuditDoc _inspectionAudit;
		private ProjectSetting _setting;
		private TagReportDoc _tagRpt;
		private SFPurchaseOrderDoc _sfPODoc;
		private Forty8HrInspection _48HrInsp;
		private XIDownloadsDoc _xiDownloads;
		private PrevLossesISODoc _previousLossesISO;
		private PrevLossesXm8Doc _previousLossesIxrerio;
		private QrDataDoc _qrData;
		private EstFilterDoc _estFilter;
		private RegionSettingsDoc _regionSettingsDoc;
		private AppraisalFormDoc _appraisalFormDoc;
		private GroupingDoc _rootGroup;
		private PersonalGroupingDoc _rootPersonalGroup;
		private JewelryQuoteDoc _jewelryQuote;
		private EmbeddedPLDoc _embPL;
		private ProjImagesDoc _projImages;
		private VendorRequestsDoc _vendorRequests;
		private SessionStatsDoc _sessionStats;
		private AuditEntriesDoc _auditEntries;
		private AttachmentsDoc _attachments;
		private AttachedDocuments _attachedDocs;
		private QBAccountsDoc _qbAccounts;
		private PaymentTrackerDoc _paymentTracker;
		private EstChangesDoc _estChanges;
		private LMPayment _lmPayment;
		private ProjWorkOrdersDoc _projWorkOrders;
		private ChecklistDoc _checklist;
		private ProjReportColsDoc _projReportCols;
		private SketchUnderlayImagesDoc _sketchUnderlayImages;
		private CustomItemsDoc _customItems;
		private VendorInvoicesDoc _vendorInvoicesDoc;
		private PriceAdjustmentsDoc _priceAdjustments;
		private BSCBestPracticesDoc _bscBestPractices;
		private VIRoofsDoc _roofsDoc;
		// _lastCmpID, _lastSptID and _allowPre24Versions are declared in ProjectDoc.ElementLookup.cs and ProjectDoc.ElementAccessors.cs,
		// beside their uses.
		private PriceAdjustmentsData _priceAdjustmentsDataCache;
		private SnapShotsDoc _testingSnapShots;
		private MSMImportDoc _MSMImport;
		private Core.Data.SollaTro.ProjectDoc _collabProject;
		private ProjectSnapshotsDoc _projectSnapshots;
		private ClientDoc _backupClientDoc;
		private ProjInfoDoc _backupProjInfoDoc;
		private XNetInfoDoc _backupXNetInfoDoc;
		private string _stringValue;

		/// <summary>
		/// Convert the document if necessary.
		/// If the document cannot be converted report an error.
		/// Override to provide the version specific conversion.
		/// </summary>
		protected bool DoConvert() {
			//Data needs to converted to the current version
			//Loop through each version and keep converting until the latest version is found

			//Throw error if unsupported project version found
			if ( !IsVersionSupported() ) {
				// The error type and message were already set by IsVersionSupported.
				return false;
			}
			//UWP: Unsupported project type check
			string projTypeString = Info.ProjTypeString;
			// An empty type string is allowed through. Only a non-empty string that maps to
			// ProjectType.Unknown is rejected.
			if ( !string.IsNullOrEmpty( projTypeString ) &&
				ProjInfoDoc.ProjectTypeFromString( projTypeString ) == ProjectType.Unknown ) {
				LastErrorType = XactDocErrorType.UnsupportedVersion;
				LastErrorMsg = RS.PROJECT_TYPE_IS_UNSUPPORTED( projTypeString );
				return false;
			}

			// The starting version is captured before the loop so the failure message reports the
			// version the file was opened with.
			OriginalVersion = Info.Version;
			string version = Info.Version;
			if ( version != CurrentVersion ) {
				// Each pass moves the version up exactly one step. Every case in ConvertFrom must
				// change the version or return false, or this loop never ends.
				do {
					if ( !ConvertFrom( ref version ) ) {
						//Throw error if could not convert
						LastErrorType = XactDocErrorType.ConversionError;
						// Setting last error message for version failure.
						LastErrorMsg = RS.PROJECT_COULD_NOT_BE_CONVERTED( OriginalVersion );
						return false;
					}
					// The version is written back after each successful step. If a later step
					// fails, Info.Version shows the last version that was reached, not the
					// starting one.
					Info.Version = version;
				} while ( version != CurrentVersion );

				// This runs only when at least one version step was applied. Projects already at
				// CurrentVersion skip it.
				RemoveLinksToMissingExternals();
			}

			//defects, flags etc that are independent of proj  version conversions
			if ( !VersionIndependentConversions() ) {
				return false;
			}

			return true;
		}

		/// <remarks>
		/// If converted from a version prior to 7, then the violations must also be updated to version 7.
		/// </remarks>
		private bool ConvertFrom( ref string version ) {
			// Each case converts from the named version to the next one, in oldest-to-newest
			// order, because the class remarks require every step to run in sequence. Raising
			// CurrentVersion needs a new case here, a new entry in IsProjectVersionSupported, and
			// the last case pointing at the new value.
			if ( version != CurrentVersion ) {
				switch ( version ) {
					case "9":
						version = "10";
						return true;
					case "10":
						version = "11";
						return true;
					case "11":
						// The inspection data is moved to inspection version 7 only during the 11
						// to 12 step, so this runs only for projects opened at version 11 or
						// older.
						ConvertInspectionXpertToVersionSeven();
						ConvertValuationFromVersionEleven();
						version = "12";
						return true;
					case "12":
						ConvertMovePWIFromLinToSum();
						ConvertValuationFromVersionTwelve();
						version = "13";
						return true;
					case "13":
						ConvertValuationFromVersionThirteen();
						// The water heights are converted in place. This is reached only once,
						// during the 13 to 14 step, so the values are not converted twice.
						ConvertPrelimRptWaterHts();
						// The flag is set at the 13 to 14 step, so projects upgraded through this
						// step report IsZeroMaxDeprecFlagSet as true.
						SetConvertedTag( CONVERT_TAG_ZERO_MAX_DEPREC, true );
						version = "14";
						return true;
					case "14":
						version = "15";
						return true;
					case "15":
						//Set Default LCM Method to Custom
						Prm.LaborCostModel = LCMChoice.Custom;
						//Transfer the "Don't overwrite when Limited or Costed" flag
						ConvertSketchFlooringOptions( false );
						// This step lands on CurrentVersion, so it must stay the last step in the
						// chain.
						version = CurrentVersion;
						return true;
					// Any version with no case fails the conversion, and DoConvert reports
					// ConvertFailure.
					default:
						return false;
				}
			}
			return true;
		}

		#region Version Conversions

		public bool IsProjectVersionSupported() {
			//If there is no value for the version, then we use version 9 settings
			if ( Info.Version.Length == 0 ) {
				// A blank version is written back as "9", so checking support also changes
				// Info.Version. Such files then convert through every step from 9 upward.
				Info.Version = "9";
			}

			//Check for configurations that differ for specific versions
			switch ( Info.Version ) {
				// The list of accepted versions must match the cases in ConvertFrom. A version
				// that is accepted here but has no case there fails later with ConvertFailure
				// instead of TypeNotSupported.
				case CurrentVersion:
					return true;
				case "15":
					return true;
				case "14":
					return true;
				case "13":
					return true;
				case "12":
					return true;
				case "11":
					return true;
				case "10":
					return true;
				case "9":
					return true;
			}

			return false;
		}

		/// <summary>
		/// If the sketch version is unsupported, we reject the project file.
		/// </summary>
		public bool IsSketchVersionSupported() {
			// Version number stored in the sketch XML doc is the sketch xml version,
			// not the container version.
			int sketchXmlVersion = GetSketchVersion();
			if ( sketchXmlVersion == NO_SKETCH ) {
				return true;  //no sketch so nothing to upgrade
			}

			// A sketch is accepted only when the combined major * 100 + minor value exactly equals
			// the value of a SketchVersionEnum member. A new sketch format must be added to that
			// enum, or its projects are rejected here.
			foreach(SketchVersionEnum ver in SysEnum<SketchVersionEnum>.GetValues(typeof(SketchVersionEnum))) {
				if(sketchXmlVersion == (int)ver) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reads out the version number from the saved Ixrerio sketch XML File.
		/// </summary>
		/// <returns></returns>
		public int GetSketchVersion() {
			Element topNode = null;
			if ( SketchElement != null ) {
				// Version number stored in the sketch XML doc is the sketch xml version,
				// not the container version.
				topNode = SketchElement.FirstChild;
			}
			if ( topNode == null ) {
				// This is the same value as NO_SKETCH, so a missing sketch element and an empty
				// sketch element are both accepted.
				return -1;
			}
			//grab the "version" attribute out of the <drawing> element
			int majorNumber;
			bool getMajorSucceeded = topNode.GetIntAttribute( XMLTagStrings.GetTag( "majorVersion" ), out majorNumber );

			int minorNumber =0;
			bool getMinorSucceeded = topNode.GetIntAttribute( XMLTagStrings.GetTag( "minorVersion" ), out minorNumber );

			// Combines the sketch version into one number as major * 100 + minor, so major 3 and
			// minor 5 give 305. If either attribute is missing or unreadable, the result is
			// NO_SKETCH, and the project is then treated as having no sketch rather than being
			// rejected.
			return getMajorSucceeded && getMinorSucceeded ? majorNumber*100+minorNumber : NO_SKETCH;
		}


		/// <summary>
		/// Marks every correction tag as already applied or decided, so the tag-driven fix-ups skip
		/// this project. The ProjectType.Valuation tag is the one tag set to false.
		/// </summary>
		public void SetVersionIndependantFlags() {
			SetConvertedTag( CONVERT_TAG_NEGATIVE_DEFFERRED_PAYMENTS, true );

			// Flag Defects.
			SetConvertedTag( CONVERT_TAG_DEFECT_43810, true );  // Default Credit % Bug - fixed during Enc Import update 2.7.2010.
			SetConvertedTag( CONVERT_TAG_DEFECT_46199, true );  // Default Credit % Bug - fixed during Enc Import update 2.7.2010.
			SetConvertedTag( CONVERT_TAG_DEFECT_47366, true );  // Price customization bug - Fixed during Enc Import update 2.7.2010.
			// Must be there since SU1
			SetConvertedTag( CONVERT_TAG_DEFECT_49219, true );  // Import/Export bug. New Roofs not saved out.
			SetConvertedTag( CONVERT_TAG_DEFECT_50982, true );  // Recalc on setting qty.
			// Must be there, since this is a price list specific defect
			SetConvertedTag( CONVERT_TAG_DEFECT_79414, true );

			// Must be there since SU1.
			SetConvertedTag( CONVERT_TAG_PERMIT_RNDING_ERRER, true );  // Set to true if Permit Rounding Error was found.			
			// Must be there since SU4.
			SetConvertedTag( CONVERT_TAG_DEFECT_49996, true );	// Copy missing permits to Jurisdiction permit list
			// Must be there since SU5.
			SetConvertedTag( CONVERT_TAG_DEFECT_52442, true );	// Income Tax Rate and Zip Code were zeroed out during import.
			// Must be there since SU6.
			// Defect 51664 (Default Phases/Levels)  is a purely "transitory" defect -- had nothing to transfer.
			SetConvertedTag( CONVERT_TAG_DEFECT_51664, true );	// VI NT: ToDev column not populated on Import
			// Must be there since SU7.
			SetConvertedTag( CONVERT_TAG_DEFECT_53606, true );	// Sketch Price Cached for unit price item on conversion

			//Must be there since V8-Sp1
			SetConvertedTag( CONVERT_TAG_DEFECT_55788, true );	//Depreciation with Depreciate Reconstruction set to zero.
			SetConvertedTag( CONVERT_TAG_APPORTION_PERMIT_ACROSS_COV, true ); //Apportion Additional Charges (Permit Fee) has been applied

			// Must be there since SU2.	(maybe 2.6.2010 also works.)
			SetConvertedTag( CONVERT_TAG_AGE_ATTRIBUTE, true );

			// Must be there since SU3.
			// It's written as true by (2.1) 10.23.16288, but previous versions
			// (2.1) 09.29.14760, and (2.0) (17675 is the last SU) are unclear.
			// Certainly must be there by SU7.
			SetConvertedTag( CONVERT_TAG_SKETCH_CEILINGS, true );

			// Must be there since SU4.
			// Must be false for older version, until we add the capability to renumber the
			// line numbers during the (project document) conversion.
			SetConvertedTag( CONVERT_TAG_LINE_NUMBERS, true );
			SetConvertedTag( CONVERT_TAG_SKETCH_ITEMS_REMOVAL, true );
			SetConvertedTag( CONVERT_TAG_SKETCH_GROUPING_CODE_CONVERSION, true );

			// Must be there since SU5.
			SetConvertedTag( CONVERT_TAG_PAY_ACT_REP_COST, true );
			
			//Must be there since SU7.
			SetConvertedTag( CONVERT_TAG_SET_MAX_DEPR_PERCENT, true );
			SetConvertedTag( CONVERT_TAG_MIL_ITEMS, true );

			//Must be there since V2Sp27;
			SetConvertedTag( CONVERT_TAG_FILL_MIL_ITEMS, true );
			SetConvertedTag( CONVERT_TAG_INSURED_AT_PREMISE, true );
			SetConvertedTag( CONVERT_TAG_PERMITS_AND_FEES, true );

			//Must be there since V2Sp27;VI_34361
			SetConvertedTag( CONVERT_TAG_VI_CLAIM_SUMMARY_AUTO_UPDATE, true );

			//Must be there since V2Sp27;
			SetConvertedTag( CONVERT_TAG_PAY_OPTION, true );

			// Must be there since V2SP30. True for all projects being opened in v3.0.
			SetConvertedTag( CONVERT_TAG_RCV_LAST_SUP, true );


			//Must be there since V4Sp0
			SetConvertedTag( CONVERT_TAG_ACCUM_REMOVAL_WITH_CAT, true );
			SetConvertedTag( CONVERT_TAG_PERMIT_COVERAGE, true );

			//Payment Tracker Tax dollar fields converted to rates in V4SP0
			SetConvertedTag( CONVERT_TAG_PAYMENT_TRACKER_TAX_DOLLAR_TO_RATE , true );

			//Must be there since V5Sp16
			SetConvertedTag( CONVERT_TAG_27_DEFECT_RESET_REPRICE, true );

			//Must be there since V5Sp1
			SetConvertedTag( CONVERT_TAG_27_DEFECT_NO_RESET, true );

			//Must be there since V5Sp9
			SetConvertedTag( CONVERT_TAG_27_2_DEFECT_RESET_REPRICE, true );

			//Must be set until we handle project upgrades on reset and reprice
			SetConvertedTag( CONVERT_TAG_27_4_DEFECT_RESET_REPRICE, true );

			// defect# 4441 - 2,4,5 - flags will only be set on convert.
			SetConvertedTag( CONVERT_TAG_DEPREC_OPTIONS_4441, true );
			SetConvertedTag( CONVERT_TAG_MULT_MORT_5528, true );

			//Must be there since V5SP11
			SetConvertedTag( CONVERT_TAG_REMOVE_GROUPING_ICON_CACHE, true );

			//Must be there since V5SP11
			SetConvertedTag( CONVERT_TAG_ATTACHMENT_XNET_ID, true );

			//Must be there since V5SP11
			SetConvertedTag( CONVERT_TAG_ZERO_MAX_DEPREC, true );

			//Must be there since V5SP16
			SetConvertedTag( CONVERT_TAG_ROUND_TAXES_AND_ADDONS_PER_ITEM, true );

			//Must be there since V5SP16
			SetConvertedTag( CONVERT_TAG_DEDUCTBLE_ACROSS_ALL_TO_SHARED_REFID, true );

			//Must be set until we handle project upgrades on reset and reprice
			SetConvertedTag( CONVERT_TAG_27_5_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_27_5_UC_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_27_5_SU5_DEFECT_RESET_REPRICE, true );

			//Must be there since V5SP18
			SetConvertedTag( CONVERT_TAG_PRELIM_RPT_CONTENTS, true );

			//Must be there for V619
			SetConvertedTag( CONVERT_TAG_XV_ROOF_STRUCT, true );

			//Must be there since V6
			SetConvertedTag( CONVERT_TAG_28_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU4_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU8_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU11_DEFECT_RESET_REPRICE, true );

			//We don't want the convert notification on save or shift-save,
			// so we pre-emptively sneak the necessary convert tag into place.
			if ( Info.ProjType == ProjectType.Valuation ) {
				// For ProjectType.Valuation projects the tag is present but false, so no convert
				// notification appears on save.
				SetConvertedTag( CONVERT_TAG_VALUATION_CONVERT_NOTIFY, false );
			}

			//Must be there since V7
			SetConvertedTag( CONVERT_TAG_IS_COMMERCIAL_TO_POLICY_TYPE, true );

		}

		/// <summary>
		/// Public entry point to SetConvertedTag, so callers outside the class can set a named tag.
		/// </summary>
		public void SetConvertTag( string tag, bool flag ) {
			SetConvertedTag( tag, flag );
		}

		/// <summary>
		/// This uses the same set as SetVersionIndependantFlags, except that the 47539 tag is set
		/// to false here and the later-version tags are left out.
		/// </summary>
		public void SetAccumulationConvertFlags() {
			//Must be there since V2Sp27
			// defect# 43810-NT, 46199-NT, 47366-NT, 47539-NT - flags will only be set on convert.
			// Defect 47539 isn't counted, because the ConvertCovChangesToHist() routine can fix up
			// newer copies of the program's misapplication of LP.
			SetConvertedTag( CONVERT_TAG_DEFECT_43810, true );  // Default Credit % Bug - fixed during Enc Import update 2.7.2010.
			SetConvertedTag( CONVERT_TAG_DEFECT_46199, true );  // Default Credit % Bug - fixed during Enc Import update 2.7.2010.
			SetConvertedTag( CONVERT_TAG_DEFECT_47366, true );  // Price customization bug - Fixed during Enc Import update 2.7.2010.
			// This is the only defect tag written as false in this method.
			SetConvertedTag( CONVERT_TAG_DEFECT_47539, false ); // LP Bug - Fixed during Enc Import update 2.7.2010.
			// Must be there since SU1
			SetConvertedTag( CONVERT_TAG_DEFECT_49219, true );  // Import/Export bug. New Roofs not saved out.
			SetConvertedTag( CONVERT_TAG_DEFECT_50982, true );  // Recalc on setting qty.
			// Must be there, since this is a price list specific defect
			SetConvertedTag( CONVERT_TAG_DEFECT_79414, true );

			// Must be there since SU1.
			SetConvertedTag( CONVERT_TAG_PERMIT_RNDING_ERRER, true );  // Set to true if Permit Rounding Error was found.			
			// Must be there since SU4.
			SetConvertedTag( CONVERT_TAG_DEFECT_49996, true );	// Copy missing permits to Jurisdiction permit list
			// Must be there since SU5.
			SetConvertedTag( CONVERT_TAG_DEFECT_52442, true );	// Income Tax Rate and Zip Code were zeroed out during import.
			// Must be there since SU6.
			// Defect 51664 (Default Phases/Levels)  is a purely "transitory" defect -- had nothing to transfer.
			SetConvertedTag( CONVERT_TAG_DEFECT_51664, true );  // VI NT: ToDev column not populated on Import
			// Must be there since SU7.
			SetConvertedTag( CONVERT_TAG_DEFECT_53606, true );	// Sketch Price Cached for unit price item on conversion

			//Must be there since V2Sp38
			SetConvertedTag( CONVERT_TAG_DEFECT_55788, true );	//Depreciation with Depreciate Reconstruction set to zero.

			SetConvertedTag( CONVERT_TAG_APPORTION_PERMIT_ACROSS_COV, true ); //Apportion Additional Charges (Permit Fee) has been applied
			//Must be there since V5Sp16
			SetConvertedTag( CONVERT_TAG_27_DEFECT_RESET_REPRICE, true );

			//Must be there since V5Sp9
			SetConvertedTag( CONVERT_TAG_27_2_DEFECT_RESET_REPRICE, true );

			//Must be set until we handle project upgrades on reset and reprice
			SetConvertedTag( CONVERT_TAG_27_4_DEFECT_RESET_REPRICE, true );

			//Must be set until we handle project upgrades on reset and reprice
			SetConvertedTag( CONVERT_TAG_27_5_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_27_5_UC_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_27_5_SU5_DEFECT_RESET_REPRICE, true );
			//Must be there since V2Sp28
			SetConvertedTag( CONVERT_TAG_28_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU4_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU8_DEFECT_RESET_REPRICE, true );
			SetConvertedTag( CONVERT_TAG_28_SU11_DEFECT_RESET_REPRICE, true );
		}

		public void ResetOnsiteAnsweredFlags() {
			Adm.ResetOnsiteAnsweredFlags();
		}

		/// <summary>
		/// Returns true if the "defect43810" convert tag has been set to true.
		/// </summary>
		public bool IsDefect43810FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_43810 );
		}
		/// <summary>
		/// Returns true if the "defect46199" convert tag has been set to true.
		/// </summary>
		public bool IsDefect46199FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_46199 );
		}

		/// <summary>
		/// Returns true if the "defect47366" convert tag has been set to true.
		/// </summary>
		public bool IsDefect47366FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_47366 );
		}

		/// <summary>
		/// Returns true if the "defect47539" convert tag has been set to true.
		/// </summary>
		public bool IsDefect47539FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_47539 );
		}

		/// <summary>
		/// Returns true if the "defect49219" convert tag has been set to true.
		/// </summary>
		public bool IsDefect49219FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_49219 );
		}

		/// <summary>
		/// Returns true if the "defect50982" convert tag has been set to true.
		/// </summary>
		public bool IsDefect50982FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_50982 );
		}

		/// <summary>
		/// Returns true if the "defect79414" convert tag has been set to true.
		/// </summary>
		public bool IsDefect79414FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_79414 );
		}

		public bool IsPermitRoundingErrorFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_PERMIT_RNDING_ERRER );
		}

		/// <summary>
		/// Returns true if the "defect49996" convert tag has been set to true.
		/// </summary>
		public bool IsDefect49996FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_49996 );
		}

		/// <summary>
		/// Returns true if the "defect52442" convert tag has been set to true.
		/// </summary>
		public bool IsDefect52442FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_52442 );
		}

		/// <summary>
		/// Returns true if the "defect51664" convert tag has been set to true.
		/// </summary>
		public bool IsDefect51664FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_51664 );
		}

		/// <summary>
		/// Returns true if the "defect53606" convert tag has been set to true.
		/// </summary>
		public bool IsDefect53606FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_53606 );
		}

		/// <summary>
		/// Returns true if the "defect55788" convert tag has been set to true.
		/// </summary>
		public bool IsDefect55788FlagSet() {
			return ConvertedTagExists( CONVERT_TAG_DEFECT_55788 );
		}

		/// <summary>
		/// Returns true if the "defect27ResetReprice" convert tag has been set to true.
		/// </summary>
		public bool IsDefect27ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_DEFECT_RESET_REPRICE );
		}

		/// <summary>
		/// Returns true if the "defect27NoReset" convert tag has been set to true.
		/// Flag is a temporary solution, needs to be addresses when reset and reset repice logic is changed completely.
		/// </summary>
		public bool IsDefect27NoResetFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_DEFECT_NO_RESET );
		}

		/// <summary>
		/// Returns true if the "defect27_2ResetReprice" convert tag has been set to true.
		/// </summary>
		public bool IsDefect27_2ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_2_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect27_4ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_4_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect27_5ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_5_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect27_5UCResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_5_UC_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect27_5SU5ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_27_5_SU5_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect28ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_28_DEFECT_RESET_REPRICE );
		}
		public bool IsDefect28Su4ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_28_SU4_DEFECT_RESET_REPRICE );
		}

		public bool IsDefect28Su8ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_28_SU8_DEFECT_RESET_REPRICE );
		}
		public bool IsDefect28Su11ResetRepriceFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_28_SU11_DEFECT_RESET_REPRICE );
		}

		public bool IsApportionAdditionalChargeAcrossCoverages() {
			return ConvertedTagExists( CONVERT_TAG_APPORTION_PERMIT_ACROSS_COV );
		}

		/// <summary>
		/// Returns true if the "ZeroMaxDeprec" convert tag has been set to true.
		/// </summary>
		public bool IsZeroMaxDeprecFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_ZERO_MAX_DEPREC );
		}


		/// <summary>
		/// Returns true if the "RoundTaxesAndAddons" convert tag has been set to true.
		/// </summary>
		public bool IsRoundTaxesAndAddonsPerItemFlagSet() {
			return ConvertedTagExists( CONVERT_TAG_ROUND_TAXES_AND_ADDONS_PER_ITEM );
		}

		public bool HasRCVAtLastSup() {
			return ConvertedTagExists( CONVERT_TAG_RCV_LAST_SUP );
		}

		/// <summary>
		/// Moves the claimant name and phone from the old admin and correspondence fields into the
		/// Claimant contact.
		/// </summary>
		private void ConvertClaimantIfNeeded( [NotNull] ClaimInfoDoc claimInfo ) {
			string	claimant, claimantKey;

			AdminInfoDoc	adminInfo = claimInfo.AdminInfo;
			// Third-party data takes priority over the insured correspondence claimant. A phone
			// number alone is enough to choose this branch, even when the claimant name is blank.
			if ( ( adminInfo.ThirdPartyClaimant.Trim().Length != 0 ) ||
				( adminInfo.ThirdPartyPhone.Trim().Length != 0) ) {
					claimant = adminInfo.ThirdPartyClaimant;
					// The key is taken from the name before the "Claimant" default is applied
					// below. A blank third-party name therefore leaves the quick code empty.
					claimantKey = claimant.ToUpper();
			} else if( claimInfo.InsuredCorrespondence.Claimant.Length > 0) {
				claimant = claimInfo.InsuredCorrespondence.Claimant;
				claimantKey = claimant.ToUpper();
			}
			else {
				return;
			}
			if ( claimant.Length == 0 ) {
				claimant = "Claimant";
			}

			// The quick code is capped at 15 characters. For example, a 20-character upper-cased
			// name keeps only its first 15 characters.
			if ( claimantKey.Length > 15 ) {
				claimantKey = claimantKey.Substring( 0, 15 );
			}

			//Fill claimant contact
			Contacts.Claimant.QuickCode = claimantKey;
			Contacts.Claimant.Name = claimant;
			// The old fields are cleared after the move, so running this again finds nothing to
			// convert and returns early.
			adminInfo.ThirdPartyClaimant = string.Empty;
			claimInfo.InsuredCorrespondence.Claimant = string.Empty;

			//Move to contact method
			if ( adminInfo.ThirdPartyPhone.Length > 0 ) {
				// A moved phone is always stored with the type "Business", and its extension is
				// carried over with it.
				var phone = new PhoneDoc { Type = "Business", PhoneUnformatted = adminInfo.ThirdPartyPhone, Extension = adminInfo.ThirdPartyExt };
				Contacts.Claimant.ContactMethods.AddPhone( phone );
				adminInfo.ThirdPartyPhone = string.Empty;
			}
		}

		private void ConvertInsuredAtPremise() {
			// The insured-at-premise date is set to the policy start date, overwriting any value
			// already there.
			ClaimInfo.FinalRpt.InsuredAtPremiseDate = Adm.CoverageLossInfo.PolicyStart;
		}

		private void ConvertPrelimRptWaterHts() {
			OriginDoc origin = ClaimInfo.PreliminaryRpt.Origin;
			// All four heights are read and converted from feet-inches to sketch units before any
			// of them is written back.
			double dMainExt = UnitConvert.FeetInchToSketchUnits( origin.MainExterior );
			double dMainInt = UnitConvert.FeetInchToSketchUnits( origin.MainInterior );
			double dAddExt = UnitConvert.FeetInchToSketchUnits( origin.ApptExterior );
			double dAddInt = UnitConvert.FeetInchToSketchUnits( origin.ApptInterior );

			origin.MainExterior = dMainExt;
			origin.MainInterior = dMainInt;
			origin.ApptExterior = dAddExt;
			origin.ApptInterior = dAddInt;
		}

		private void ConvertPrelimRptContents() {
			ContentsDoc contents = ClaimInfo.PreliminaryRpt.Contents;
			ContentsTypeEnum oldType = contents.OldType;

			// Only the listed old values set a flag. Any other old type or location leaves every
			// flag unchanged, and the old values themselves are not cleared.
			switch ( oldType ) {
				case ContentsTypeEnum.Household:
					contents.Household = true;
					break;
				case ContentsTypeEnum.Other:
					contents.OtherThanHousehold = true;
					break;
			}

			ContentsLocationEnum oldLocation = contents.OldLocation;
			switch ( oldLocation ) {
				case ContentsLocationEnum.Basement:
					contents.Basement = true;
					break;
				case ContentsLocationEnum.BasementAndFirst:
					contents.BasementAndFirstFloor = true;
					break;
				case ContentsLocationEnum.FirstFloor:
					contents.FirstFloor = true;
					break;
				case ContentsLocationEnum.FirstFloorAndAbove:
					contents.FirstFloorAndAbove = true;
					break;
				case ContentsLocationEnum.SecondFloorAndAbove:
					contents.SecondFloorAndAbove = true;
					break;
			}
		}

		/// <summary>
		/// Checks the project version first, then the sketch version. On failure it sets
		/// LastErrorType to TypeNotSupported and sets the matching message.
		/// </summary>
		public bool IsVersionSupported() {
			if ( !IsProjectVersionSupported() ) {
				LastErrorType = XactDocErrorType.UnsupportedVersion;
				LastErrorMsg = RS.PROJECT_IS_UNSUPPORTED_VERSION( Info.Version );
				return false;
			}

			if ( !IsSketchVersionSupported() ) {
				LastErrorType = XactDocErrorType.UnsupportedVersion;

				int sketchVersion = GetSketchVersion();
				LastErrorMsg = RS.SKETCH_IS_UNSUPPORTED_VERSION( sketchVersion);
				return false;
			}
			return true;
		}

		/// <summary>
		/// check the document version and if necessary
		/// upgrade the document to the current version
		/// </summary>
		/// <returns></returns>
		protected override bool CheckConvert() {
			// Opening a document runs the full check and upgrade chain. A false result leaves
			// LastErrorType and LastErrorMsg set to describe why.
			return DoConvert();
		}


		private void ConvertMovePWIFromLinToSum() {
			SumItemDoc item;
			var sums = SumItems; // use sums in the foreach rather than SumItems because SumItems is a computed property
			
			if ( sums.GetFirst( out item ) ) {
				do {
					ConvertMovePWIFromLinToSumSingleSum( item );
				} while ( sums.GetNext( ref item ) );
			}
		}

		/// <summary>
		/// If any item under the sum was Pay When Incurred, the sum itself becomes Pay When
		/// Incurred. The items that were not are then moved to a copy of the sum that has the flag
		/// off. If every item was Pay When Incurred, or none was, no new sum is created. Items with
		/// no summary reference are ignored.
		/// </summary>
		private void ConvertMovePWIFromLinToSumSingleSum( [NotNull] SumItemDoc sumItem ) {
			bool doAdd = false;
			List<int> addList = new List<int>();
			int sumId = sumItem.ID;
			//Determine if there are any items for the current sum that are marked Pay When Incurred
			ItemDoc itemDoc;
			ItemSummaryRefDoc original;
			if ( GetFirstItemForSum( sumId, out itemDoc ) ) {
				do {
					if ( itemDoc.GetSummaryRef( out original ) ) {
						if ( original.OldPaidIfIncurred ) {
							sumItem.PaidIfIncurred = true;
							// The old per-item flag is cleared once it has been lifted to the sum.
							original.OldPaidIfIncurred = false;
							doAdd = true;
						} else {
							// Item IDs are collected first and their references are changed after
							// the loop, so the item walk over this sum is not disturbed while it
							// runs.
							addList.Add( itemDoc.ID );
						}
					}
				} while ( GetNextItemForSum( sumId, itemDoc, out itemDoc ) );
			}
			//Create new sum with Pay With Incurred if there are any items for which Pwi was marked
			if ( doAdd && addList.Count > 0 ) {
				// The copy takes its settings from the original sum, and then only the ID and the
				// Pay When Incurred flag are changed.
				var newSum = new SumItemDoc( sumItem );
				// The new ID is read before the copy is added. Every moved reference must point at
				// this same value.
				int nextId = NextAvailSumID;
				newSum.ID = nextId;
				newSum.PaidIfIncurred = false;
				//Add the new sum
				SumItems.Add( newSum );

				//Change SumRefs to the new sum
				foreach ( int id in addList ) {
					ItemSummaryRefDoc updateRef;
					Get( id, out itemDoc );
					if ( itemDoc.GetSummaryRef( out updateRef ) ) {
						updateRef.SumRef = nextId;
					}
				}
			}
		}

		private void ConvertInspectionXpertToVersionSeven() {
			// The audit date is taken from the status-change time only when the project is
			// Completed. Otherwise the audit date is left unchanged.
			if ( Info.Status == ProjectStatus.Completed ) {
				InspectionAudit.Date = Info.DateTimeStatusChanged;
			}

			int oldVersion = InspectionAudit.Version;
			// The old version is recorded before the version is overwritten with 7.
			InspectionAudit.ConvertedFromVersion = oldVersion;
			InspectionAudit.Version = 7;

			//Update violations with unique violation ids.
			InspectEstimateDoc inspectEstimateDoc = InspectionAudit.InspectEstimate;
			foreach ( InspectRoomDoc roomDoc in inspectEstimateDoc ) {
				//Assign a unique violationId for each violation
				UpdateViolationsToVersionSeven( inspectEstimateDoc, roomDoc, oldVersion );
			}

		}

		private static void UpdateViolationsToVersionSeven( [NotNull] InspectEstimateDoc inspectEstimateDoc, [NotNull] InspectRoomDoc roomDoc, int version ) {
			foreach ( InspectViolationDoc violationDoc in roomDoc ) {
				// Violation IDs come from the estimate's counter, not a per-room counter, so the
				// IDs are drawn from one sequence across all rooms.
				violationDoc.UniqueViolationId = inspectEstimateDoc.NextAvailViolationId;
				// Each violation records the inspection version it was converted from.
				violationDoc.ConvertedFromVersion = version;
			}
		}

		#endregion
	}
}
