using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using Core.Data.Res;
using Core.Interface.ITables;

namespace Core.Busi.SmartObjects
{
	/// <summary>
	/// This is an information class that holds the general type and specific type of SMOBJ types used on in the SMOBJ_TYPE_CD field
	/// in the SMART_OBJ table and other related information (e.g.: its description that is used in the SMLVW view in the database).
	/// The objects are used in SmartObject's finder method to search for specific types and also in constructor of SmartObjects to 
	/// set the general and specific types based on the SMARTOBJ Type Enum value used to create the SmartObject.
	/// All objects are pre-setup for the SMARTOBJ types that have a DESC string (resource) in the DATAPARMTXT table.
	/// </summary>
	public class TypeInfo
	{
		/// <summary>
		/// Guards creation of both culture maps and the per-culture fill, so two requests on a new
		/// culture never add the same keys twice.
		/// </summary>
		private static object _lock = new object(); // lock-object to do inits
		private readonly string _general;
		private readonly string _specific;
		private readonly string _description;
		private readonly SmartObjectTypeEnum _type;
		/// <summary>
		/// Keyed first by culture name, then by "general|specific". Each culture gets its own copy
		/// because descriptions are read from resources while that culture is active.
		/// </summary>
		private static Dictionary<string, Dictionary<string, TypeInfo>> _allByKeys;
		/// <summary>
		/// Same entries as _allByKeys, indexed by enum. Every type may appear only once per
		/// culture, or Dictionary.Add throws during initialization.
		/// </summary>
		private static Dictionary<string, Dictionary<SmartObjectTypeEnum, TypeInfo>> _allByTypes;

		internal TypeInfo(string general, string specific, string description, SmartObjectTypeEnum type)
		{
			_general = general;
			_specific = specific;
			_description = description;
			_type = type;
		}

		//////// Class Interface

		public string Description
		{
			get { return _description; }
		}

		public string GeneralType
		{
			get { return _general; }
		}

		public string SpecificType
		{
			get { return _specific; }
		}

		/// <summary>
		/// The SmartObjectTypeEnum that corresponds to this type
		/// </summary>
		public SmartObjectTypeEnum Type
		{
			get { return _type; }
		}


		///////// Class Implementation

		private static string ComposeKey(string general, string specific)
		{
			// Example: "EST" and "ASG" give "EST|ASG". The separator keeps pairs such as "AB"+"C"
			// and "A"+"BC" distinct.
			return general + "|" + specific;
		}

		/// <summary>
		/// Adds one entry to both indexes for the given culture. The culture's inner dictionaries
		/// must already exist. A duplicate code pair or a duplicate enum value throws
		/// ArgumentException.
		/// </summary>
		private static void AddToAll(string culture, string general, string specific, string resDesc, SmartObjectTypeEnum type)
		{
			TypeInfo meta = new TypeInfo(general, specific, resDesc, type);
			// heterogenous index lookup
			_allByKeys[culture].Add(ComposeKey(general, specific), meta);
			// index lookup by type 
			_allByTypes[culture].Add(type, meta);
		}

		/// <summary>
		/// Builds the catalog once per culture name; later calls for the same culture return
		/// straight away. Everything runs under the lock, and the maps are created lazily on first
		/// use.
		/// </summary>
		private static void InitAllForLanguage(string culture)
		{
			lock (_lock)
			{
				if (_allByKeys == null)
				{
					_allByKeys = new Dictionary<string, Dictionary<string, TypeInfo>>();
					_allByTypes = new Dictionary<string, Dictionary<SmartObjectTypeEnum, TypeInfo>>();
				}
				// The culture is marked as loaded before it is filled. If an AddToAll below
				// throws, this culture stays partly filled and is never retried.
				if (_allByKeys.ContainsKey(culture)) return;
				_allByKeys.Add(culture, new Dictionary<string, TypeInfo>());
				_allByTypes.Add(culture, new Dictionary<SmartObjectTypeEnum, TypeInfo>());

				// Both codes of a pair are three letters, and every pair must be unique within a
				// culture. The same resource string may be reused by several entries, as with
				// SMOBJ_TYPE_REFERRAL_DOC and SMOBJ_TYPE_COMP_EST_REQ below.
				AddToAll(culture, "EST", "ASG", RS.SMOBJ_TYPE_ASGN,									SmartObjectTypeEnum.Assignment);
				AddToAll(culture, "EST", "CMP", RS.SMOBJ_TYPE_COMP_EST,								SmartObjectTypeEnum.CompletedEstimate);
				AddToAll(culture, "EST", "COR", RS.SMOBJ_TYPE_COR_EST,								SmartObjectTypeEnum.CorrectedEstimate);
				AddToAll(culture, "EST", "EST", RS.SMOBJ_TYPE_EST_NO_STAT,							SmartObjectTypeEnum.Estimate);
				AddToAll(culture, "EST", "FLD", RS.SMOBJ_TYPE_FILED_EST,							SmartObjectTypeEnum.FieldEstimate);
				AddToAll(culture, "EST", "RRE", RS.SMOBJ_TYPE_REROUT_EST,							SmartObjectTypeEnum.ReroutedEstimate);
				AddToAll(culture, "FBK", "EST", RS.SMOBJ_TYPE_FDBK_EST,								SmartObjectTypeEnum.FeedbackEstimate);
				AddToAll(culture, "MSG", "MSG", RS.SMOBJ_TYPE_MSG,									SmartObjectTypeEnum.Message);
				AddToAll(culture, "PRC", "PRC", RS.SMOBJ_TYPE_PL_NORMAL,							SmartObjectTypeEnum.PriceList);
				AddToAll(culture, "PRC", "RPC", RS.SMOBJ_TYPE_RO_PL,								SmartObjectTypeEnum.ReadOnlyPriceList);
				AddToAll(culture, "REJ", "ASG", RS.SMOBJ_TYPE_REJECT,								SmartObjectTypeEnum.RejectItem);
				AddToAll(culture, "REP", "ANY", RS.SMOBJ_TYPE_RPL_FILE,								SmartObjectTypeEnum.ReplaceFile);
				AddToAll(culture, "REQ", "RPC", RS.SMOBJ_TYPE_RO_PL_REQ,							SmartObjectTypeEnum.ReadOnlyPriceListRequest);
				AddToAll(culture, "REQ", "TELDAFEN", RS.SMOBJ_TYPE_PL_REQ,								SmartObjectTypeEnum.PriceListRequest);
				AddToAll(culture, "SYS", "CHD", RS.SMOBJ_TYPE_CH_TBL,								SmartObjectTypeEnum.CompanyHeaderTable);
				AddToAll(culture, "SYS", "COL", RS.SMOBJ_TYPE_TOL_TBL,								SmartObjectTypeEnum.TypeOfLossTable);
				AddToAll(culture, "SYS", "COV", RS.SMOBJ_TYPE_COVERAGE_TBL,							SmartObjectTypeEnum.CoverageTable);
				AddToAll(culture, "SYS", "CON", RS.SMOBJ_TYPE_CONTR_TBL,							SmartObjectTypeEnum.ContractorTable);
				AddToAll(culture, "SYS", "EMR", RS.SMOBJ_TYPE_ESTMTR_TBL,							SmartObjectTypeEnum.EstimatorTable);
				AddToAll(culture, "SYS", "GCL", RS.SMOBJ_TYPE_GRP_CD_TBL,							SmartObjectTypeEnum.GroupCodeTable);
				AddToAll(culture, "SYS", "MAC", RS.SMOBJ_TYPE_MACRO_TBL,							SmartObjectTypeEnum.MacroTable);
				AddToAll(culture, "SYS", "MOS", RS.SMOBJ_TYPE_MOS,									SmartObjectTypeEnum.ModelOpeningStatement);
				AddToAll(culture, "SYS", "NOT", RS.SMOBJ_TYPE_PRC_NT_TBL,							SmartObjectTypeEnum.PriceNoteTable);
				AddToAll(culture, "SYS", "OPR", RS.SMOBJ_TYPE_OP_TBL,								SmartObjectTypeEnum.OperatorTable);
				AddToAll(culture, "SYS", "PCA", RS.SMOBJ_TYPE_PCA,									SmartObjectTypeEnum.PropertyClaimAgreement);
				AddToAll(culture, "SYS", "REF", RS.SMOBJ_TYPE_REF_TBL,								SmartObjectTypeEnum.ReferenceTable);
				AddToAll(culture, "SYS", "SYN", RS.SMOBJ_TYPE_SYN_TBL,								SmartObjectTypeEnum.SynonymTable);
				AddToAll(culture, "SYS", "UNT", RS.SMOBJ_TYPE_UNIT_TYPE_TBL,						SmartObjectTypeEnum.UnitTypeTable);
				AddToAll(culture, "SYS", "SKT", RS.SMOBJ_TYPE_SKT_TMPL_TBL,							SmartObjectTypeEnum.SketchTemplateTable);
				AddToAll(culture, "SYS", "CNT", RS.SMOBJ_TYPE_CONTACT_TBL,							SmartObjectTypeEnum.ContactTable);
				AddToAll(culture, "SYS", "CMP", RS.SMOBJ_TYPE_COMPANY_TBL,							SmartObjectTypeEnum.CompanyTable);
				AddToAll(culture, "SYS", "TAG", RS.SMOBJ_TYPE_TAG_TBL,								SmartObjectTypeEnum.TagTable);
				AddToAll(culture, "WKS", "WKS", RS.SMOBJ_TYPE_WKSHT,								SmartObjectTypeEnum.Worksheet);
				AddToAll(culture, "IXRERIO", "PFL", RS.SMOBJ_TYPE_IXRERIO_PROFILE,							SmartObjectTypeEnum.JalterelProfile);
				AddToAll(culture, "IXRERIO", "XPR", RS.SMOBJ_TYPE_IXRERIO_XPRT,								SmartObjectTypeEnum.JalterelXperts);
				AddToAll(culture, "CAN", "ASG", RS.SMOBJ_TYPE_CANCEL_ASGN,							SmartObjectTypeEnum.AssignmentCancellation);
				AddToAll(culture, "STD", "DXF", RS.SMOBJ_TYPE_STD_DB_XFER,							SmartObjectTypeEnum.StandardDatabaseTransfer);
				AddToAll(culture, "SYS", "ZIP", RS.SMOBJ_TYPE_CONTR_ROT_TBL,						SmartObjectTypeEnum.ContractorRotationTables);
				AddToAll(culture, "REQ", "ZIP", RS.SMOBJ_TYPE_CONTR_ROT_TBL_REQ,					SmartObjectTypeEnum.ContractorRotationTablesRequest);
				AddToAll(culture, "REQ", "CMP", RS.SMOBJ_TYPE_COMP_EST_REQ,							SmartObjectTypeEnum.CompletedEstimateRequest);
				AddToAll(culture, "UPD", "APP", RS.SMOBJ_TYPE_UP_APP,								SmartObjectTypeEnum.UpdateApplication);
				AddToAll(culture, "UPD", "DAT", RS.SMOBJ_TYPE_UP_DATA,								SmartObjectTypeEnum.UpdateData);
				AddToAll(culture, "SYS", "POS", RS.SMOBJ_TYPE_ZIP_TBL,								SmartObjectTypeEnum.ZipPostalCodeTable);
				AddToAll(culture, "REQ", "POS", RS.SMOBJ_TYPE_ZIP_TBL_REQ,							SmartObjectTypeEnum.ZipPostalCodeTableRequest);
				AddToAll(culture, "UPD", "INF", RS.SMOBJ_TYPE_UP_INFO,								SmartObjectTypeEnum.UpdateInformation);
				AddToAll(culture, "REQ", "UPD", RS.SMOBJ_TYPE_UP_REQ,								SmartObjectTypeEnum.UpdateRequest);
				AddToAll(culture, "UPD", "EXE", RS.SMOBJ_TYPE_SM_UP,								SmartObjectTypeEnum.SmartUpdate);
				AddToAll(culture, "VAL", "ASG", RS.SMOBJ_TYPE_VAL_ASGN,								SmartObjectTypeEnum.ValuationAssignment);
				AddToAll(culture, "VAL", "CMP", RS.SMOBJ_TYPE_COMP_VAL,								SmartObjectTypeEnum.CompletedValuation);
				AddToAll(culture, "VAL", "COR", RS.SMOBJ_TYPE_COR_VAL,								SmartObjectTypeEnum.CorrectedValuation);
				AddToAll(culture, "VAL", "EST", RS.SMOBJ_TYPE_VAL_NO_STAT,							SmartObjectTypeEnum.Valuation);
				AddToAll(culture, "EST", "HST", RS.SMOBJ_TYPE_SH_EST,								SmartObjectTypeEnum.SmartHomesiteEstimate);
				AddToAll(culture, "PRC", "HST", RS.SMOBJ_TYPE_MST_LST_HIST,							SmartObjectTypeEnum.MasterListHistory);
				AddToAll(culture, "EST", "CUS", RS.SMOBJ_TYPE_CUST_FILE,							SmartObjectTypeEnum.CustomFile);
				AddToAll(culture, "EST", "UPD", RS.SMOBJ_TYPE_ASGN_DATA_UP,							SmartObjectTypeEnum.EstimateDataUpdate);
				AddToAll(culture, "SYS", "PLF", RS.SMOBJ_TYPE_PL_FLTR_TBL,							SmartObjectTypeEnum.PriceListFilterTable);
				AddToAll(culture, "SYS", "PAN", RS.SMOBJ_TYPE_PROCESS_ACTIVITY_TBL,					SmartObjectTypeEnum.ProcessActivityTable);
				AddToAll(culture, "MSG", "ACT", RS.SMOBJ_TYPE_ACT_ITM,								SmartObjectTypeEnum.ActionItem);
				AddToAll(culture, "XML", "DXF", RS.SMOBJ_TYPE_XML_DB_XFER,							SmartObjectTypeEnum.XMLDatabaseTransfer);
				AddToAll(culture, "STD", "ZIP", RS.SMOBJ_TYPE_STD_ZIP,								SmartObjectTypeEnum.StandardZipFile);
				AddToAll(culture, "UPD", "SUT", RS.SMOBJ_TYPE_FF_UP,								SmartObjectTypeEnum.FeatureFlagUpdate);
				AddToAll(culture, "PRC", "MIL", RS.SMOBJ_TYPE_MIL_UP,								SmartObjectTypeEnum.MILUpdate);
				AddToAll(culture, "RPT", "DEF", RS.SMOBJ_TYPE_REP_DEF,								SmartObjectTypeEnum.ReportDefinition);
				AddToAll(culture, "RPT", "TMP", RS.SMOBJ_TYPE_REP_TMPL,								SmartObjectTypeEnum.ReportTemplate);
				AddToAll(culture, "MIL", "DIS", RS.SMOBJ_TYPE_MIL_DISCOUNTS,						SmartObjectTypeEnum.MILCarrierDiscounts);
				AddToAll(culture, "EST", "SAT", RS.SMOBJ_TYPE_SAT_IMG_UP,							SmartObjectTypeEnum.SatelliteImageUpdate);
				AddToAll(culture, "MIL", "FUL", RS.SMOBJ_TYPE_MIL_REPLACE,							SmartObjectTypeEnum.MILReplacement);
				AddToAll(culture, "VAL", "FLD", RS.SMOBJ_TYPE_FIELD_VAL,							SmartObjectTypeEnum.FieldValuation);
				AddToAll(culture, "EST", "ITM", RS.SMOBJ_TYPE_CUST_ITEM_UPDATE,						SmartObjectTypeEnum.CustomItemUpdate); // Custom item update	
				AddToAll(culture, "LNG", "DOC", RS.SMOBJ_TYPE_TRANSLATION_DOC,						SmartObjectTypeEnum.TranslationDocument);
				AddToAll(culture, "UPD", "REF", RS.SMOBJ_TYPE_REFERRAL_DOC,							SmartObjectTypeEnum.ReferralDocument); // Referral
				AddToAll(culture, "PRC", "SHR", RS.SMOBJ_TYPE_SH_PL,								SmartObjectTypeEnum.SharedPriceListPortion);
				AddToAll(culture, "REQ", "SHR", RS.SMOBJ_TYPE_SH_PL_REQ,							SmartObjectTypeEnum.SharedPriceListPortionRequest);
				AddToAll(culture, "SYS", "SET", RS.SMOBJ_TYPE_SYSTEM_SETUP,							SmartObjectTypeEnum.SystemSetup); // System setup	
				AddToAll(culture, "RQV", "CMP", RS.SMOBJ_TYPE_COMP_VAL_REQ,							SmartObjectTypeEnum.CompletedValuationRequest); // Review Request
				AddToAll(culture, "CST", "DOC", RS.SMOBJ_TYPE_CUSTOM_DOC,							SmartObjectTypeEnum.CustomDocuments); // Custom Document
				AddToAll(culture, "VAL", "CUS", RS.SMOBJ_TYPE_VAL_CUST_FILE,						SmartObjectTypeEnum.ValCustomFile); // Validation of Custom File
				AddToAll(culture, "UPD", "RCD", RS.SMOBJ_TYPE_REQUIRED_CUSTOM_DOC,					SmartObjectTypeEnum.RequiredCustomDocument); // Required Custom Document
				AddToAll(culture, "REQ", "RCD", RS.SMOBJ_TYPE_REQUIRED_CUSTOM_DOC_REQUEST,			SmartObjectTypeEnum.RequiredCustomDocumentRequest); // Required Custom Document Request
				AddToAll(culture, "XIF", "UPD", RS.SMOBJ_TYPE_XIF_DATA_UP,							SmartObjectTypeEnum.XInfoUpdate); // XIF data update
				AddToAll(culture, "ATC", "DOC", RS.SMOBJ_TYPE_ATTACHED_DOC,							SmartObjectTypeEnum.AttachedDocuments); // Attached Document
				// Shares its description resource with REFERRAL_DATA_UP. Only the code pair and
				// the enum value have to be unique.
				AddToAll(culture, "EST", "SUB", RS.SMOBJ_TYPE_REFERRAL_DOC,							SmartObjectTypeEnum.ReferToXNAddress); // Submission
				AddToAll(culture, "EST", "ICS", RS.SMOBJ_TYPE_ICS_EST,								SmartObjectTypeEnum.ClaimSearchFile);
				AddToAll(culture, "SMO", "ZIP", RS.SMOBJ_TYPE_SMART_OBJECT_ZIP,						SmartObjectTypeEnum.SmartObjectZip); // SmartObject object
				AddToAll(culture, "EST", "PLI", RS.SMOBJ_TYPE_PREV_LOSS,							SmartObjectTypeEnum.Xm8PrevLossFile); // Previous Loss
				AddToAll(culture, "PLF", "DOC", RS.SMOBJ_TYPE_PRICELIST_FILTER,						SmartObjectTypeEnum.PriceListFilter); // PRICELIST Filter object
				AddToAll(culture, "UPD", "FUU", RS.SMOBJ_TYPE_UP_FEATURE_USAGE_COUNT,				SmartObjectTypeEnum.UsageCount);
				AddToAll(culture, "NOT", "TMP", RS.SMOBJ_TYPE_NOTE_TMPL,							SmartObjectTypeEnum.NoteTemplate);
				AddToAll(culture, "EST", "RMA", RS.SMOBJ_TYPE_ROOF_MEASUREMENT_UPDATE,				SmartObjectTypeEnum.RoofMeasurementUpdate);
				AddToAll(culture, "EST", "PID", RS.SMOBJ_TYPE_PROPERTY_MEASUREMENT_UPDATE,			SmartObjectTypeEnum.PropertyMeasurementUpdate);
				AddToAll(culture, "UPD", "LIC", RS.SMOBJ_TYPE_LICENSE_UPDATE,						SmartObjectTypeEnum.UpdateLicense);
				AddToAll(culture, "EST", "TMP", RS.SMOBJ_TYPE_PROJ_MGMT_TMPL,						SmartObjectTypeEnum.ProjMgmtTemplate);
				AddToAll(culture, "UPD", "XVZ", RS.SMOBJ_TYPE_XV_ZIP_CODES,							SmartObjectTypeEnum.SoldeFenZipCodes);
				AddToAll(culture, "UPD", "SML", RS.SMOBJ_TYPE_SMALL_UPDATE,							SmartObjectTypeEnum.SmallUpdate);
				AddToAll(culture, "UPD", "XEZ", RS.SMOBJ_TYPE_XE_ZIP_CODES,							SmartObjectTypeEnum.JalterelZipCodes);
				AddToAll(culture, "UPD", "QRQ", RS.SMOBJ_TYPE_QR_RULES,								SmartObjectTypeEnum.QRRules);
				AddToAll(culture, "PGM", "RES", RS.SMOBJ_TYPE_PROJ_MGMT_RES,						SmartObjectTypeEnum.ProjMgmtResource); // Project Rscource
				AddToAll(culture, "PMG", "SCH", RS.SMOBJ_TYPE_PROJ_MGMT_SCH,						SmartObjectTypeEnum.ProjMgmtSchedule); // Project Schedule
				AddToAll(culture, "UPD", "XFR", RS.SMOBJ_TYPE_DATA_TRANSFER,						SmartObjectTypeEnum.DataTransfer); // Data Transfer
				AddToAll(culture, "XCC", "ASG", RS.SMOBJ_TYPE_XCC_CREATE,							SmartObjectTypeEnum.XCCCreate); // XCC Created
				AddToAll(culture, "XCC", "INV", RS.SMOBJ_TYPE_XCC_INV,								SmartObjectTypeEnum.XCCInventory); // XCC Inventory
				AddToAll(culture, "XCC", "RAI", RS.SMOBJ_TYPE_XCC_RAI,								SmartObjectTypeEnum.XCCRequestForAddtionalInfo); // XCC RAI
				AddToAll(culture, "XCC", "ADD", RS.SMOBJ_TYPE_XCC_ADD,								SmartObjectTypeEnum.XCCAdditionalInfo); // XCC Add
				AddToAll(culture, "XCC", "RFR", RS.SMOBJ_TYPE_XCC_RFR,								SmartObjectTypeEnum.XCCReadyForReceipts); // XCC RFR
				AddToAll(culture, "XCC", "REC", RS.SMOBJ_TYPE_XCC_REC,								SmartObjectTypeEnum.XCCReceipts); // XCC REC
				AddToAll(culture, "XCC", "REP", RS.SMOBJ_TYPE_XCC_REP,								SmartObjectTypeEnum.XCCReports); // XCC REP
				AddToAll(culture, "EST", "ARI", RS.SMOBJ_TYPE_AER_IMG_UP,							SmartObjectTypeEnum.AerialImageUpdate); // Aerial diagram update
				AddToAll(culture, "SYS", "AGY", RS.SMOBJ_TYPE_AGENCY_TBL,							SmartObjectTypeEnum.AgencyTable); // Agency							
				AddToAll(culture, "XCS", "INV", RS.SMOBJ_TYPE_IOS_INV,								SmartObjectTypeEnum.ContentsScopeInventory); // XCS Inventory							
				AddToAll(culture, "XCS", "ASG", RS.SMOBJ_TYPE_XCS_ASG,								SmartObjectTypeEnum.ContentsScopeAssignment); // XCS Assignment
				AddToAll(culture, "XML", "TBL", RS.SMOBJ_TYPE_XML_INSTANCE_TABLE,					SmartObjectTypeEnum.XmlInstanceTable); // XML Instance Table
				AddToAll(culture, "BIL", "DAT", RS.SMOBJ_TYPE_BILLING_DATA,							SmartObjectTypeEnum.BillingData);
				// Shares its description with COMPANYESTIMATEREQUEST, but is stored under a
				// different code pair ("EST|REQ" rather than "REQ|CMP").
				AddToAll(culture, "EST", "REQ", RS.SMOBJ_TYPE_COMP_EST_REQ,							SmartObjectTypeEnum.CompletedEstimateResults); //VelmeRo estimate request
				AddToAll(culture, "EST", "FLO", RS.SMOBJ_TYPE_FLOOD_REPORTS,						SmartObjectTypeEnum.FloodReports); //Flood Reports
				AddToAll(culture, "PAK", "OUT", RS.SMOBJ_TYPE_PACK_OUT,								SmartObjectTypeEnum.PackOut); //Pack Outs
			}
		}

		/// <summary>
		/// Returns a pre-setup TypeInfo object for the types that have a DESC string in the RES table. It is a pre-setup
		/// list of all TypeInfo objects for the SMOBJ types that we currently use. The list does not include every SMOBJ type because
		/// not all of them have to be used in the back-end. Specially not ones that are not supported even on DV3.
		/// </summary>
		public static TypeInfo GetTypeInfo(string generalType, string specificType, string operation)
		{
			// For REQ and CAN operations the general type is replaced by the operation itself.
			// Example: "EST","CMP" with operation "REQ" is looked up as "REQ|CMP". RMA and PID
			// keep their own general type, so "EST","RMA" stays "EST|RMA".
			if (operation == "REQ" || operation == "CAN") //hack for request objects
			{
				// An UPD general type is first moved into the specific slot. Example: "UPD",
				// anything, "REQ" becomes "REQ|UPD", which is the UPDATE_REQUEST entry.
				if (generalType == "UPD")
				{
					specificType = generalType;
				}
				if (specificType != "RMA" && specificType != "PID")
				{
					generalType = operation;
				}
			}

			string culture;
			HttpContext context = HttpContext.Current;
			// The culture chosen in the session wins. Outside a request, without a session, or
			// when none was chosen, the thread's UI culture is used instead.
			if (context == null
				|| context.Session == null || string.IsNullOrEmpty((string)context.Session["selectedUICulture"]))
			{
				culture = CultureInfo.CurrentUICulture.Name;
			}
			else
			{
				try
				{
					// A session value that is not a string makes this cast throw. The cast in the
					// condition above runs first, outside this try.
					culture = (string)context.Session["selectedUICulture"];
				}
				catch (Exception e)
				{
					throw new Exception("Exception getting culture name from the session while setting up SmartObject Types", e);
				}
			}

			// Fills the catalog for this culture before the lookup, so the first call per culture
			// pays the construction cost.
			InitAllForLanguage(culture);

			// index lookup
			Dictionary<string, TypeInfo> @out;
			TypeInfo info;
			if (_allByKeys.TryGetValue(culture, out @out) && @out.TryGetValue(generalType + "|" + specificType, out info))
			{
				return info;
			}

			// Returns null for any code pair not in the catalog. Callers must handle null rather
			// than an exception.
			return null;
		}

		/// <summary>
		/// Returns a pre-setup TypeInfo object for the types that have a DESC string in the RES table. It is a pre-setup
		/// list of all TypeInfo objects for the SMOBJ types that we currently use. The list does not include every SMOBJ type because
		/// not all of them have to be used in the back-end. Specially not ones that are not supported even on DV3.
		/// </summary>
		public static TypeInfo GetTypeInfo(SmartObjectTypeEnum type)
		{
			// wrap in a try-catch because we want to return null instead of failing - this will help in the casses of verifying
			// scripts that are outdated and still passing in a type that we do not support
			try
			{
				string culture;
				HttpContext context = HttpContext.Current;
				// Culture is resolved the same way as in the code-based overload.
				if (context == null ||context.Session == null || string.IsNullOrEmpty((string)context.Session["selectedUICulture"]))
				{
					culture = CultureInfo.CurrentUICulture.Name;
				}
				else
				{
					try
					{
						culture = (string)context.Session["selectedUICulture"];
					}
					catch (Exception e)
					{
						throw new Exception("Exception getting culture name from the session while setting up SmartObject Types", e);
					}
				}

				// A failure while building the catalog is swallowed by the outer catch, and this
				// method then returns null.
				InitAllForLanguage(culture);

				// index lookup, faster than checking each record
				Dictionary<SmartObjectTypeEnum, TypeInfo> @out;
				TypeInfo info;
				// Lookup by enum value. Enum values without an entry give null.
				if (_allByTypes.TryGetValue(culture, out @out) && @out.TryGetValue(type, out info))
				{
					return info;
				}
			}
			catch (Exception)
			{
				// don't want it to fail either, just return null then
			}

			// Reached for both an unknown type and any exception raised above.
			return null;
		}
	}
}
