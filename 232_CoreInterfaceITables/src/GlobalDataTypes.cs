/*
 * Translates between the GlobalDataType enum and the fixed string stored for each type, in both
 * directions. EnumToString and StringToEnum are two hand-kept switches over the same private
 * constants, so for every enum member listed here a round trip returns the original member. Values
 * outside the lists fall back: EnumToString gives null and StringToEnum gives
 * GlobalDataType.Unknown. Both methods are static and hold no state.
 */
using Core.Data.Enums;

namespace Core.Interface.ITables
{
	/// <summary>
	/// This class holds all of the values in a type parameter. When a type is used
	/// in our application, it should be an enumerator as defined in GlobalDataType. 
	/// When you need to reference the type in a function call, you should first use the
	/// EnumToString on the type, and it will give you back the proper reference.
	/// 
	/// Likewise when you need to convert a type passed as a string to an enum, use the StringToEnum.
	/// 
	/// If you want to add another type, add it to this class, and to the corresponding functions,
	/// as well as the GlobalDataType enum.
	/// </summary>
	public class GlobalDataTypes
	{
		//These need to be kept by hand as they are used in remoting tables
		// and we cannot use the enum (no guarantee that the order will remain the same)
		private const string TYPE_PL_CATALOG = "PLCatalog";
		/// <summary>
		/// The stored strings do not always echo the constant names; for example, the depreciation
		/// list is stored as "DeprList" and note templates as "NoteTemplate". Only the string value
		/// matters to StringToEnum, so if a value here is edited, any text written with the old
		/// value comes back as Unknown.
		/// </summary>
		private const string TYPE_SKETCH_ITEM_DEFS = "SketchItemDefs";
		private const string TYPE_INTEGRATED_SEARCH_MAPPINGS = "IntegratedSearchMappings";
		private const string TYPE_XCMIL_CURRENT_INSTANCE = "XCMILCurrentInstance";
		private const string TYPE_EARLIEST_DATA_UPDATE = "EarliestDataUpdate";
		private const string TYPE_BASE_XACTNET_VERSION = "BaseXactNetVersion";
		private const string TYPE_VERSION_CONTROL = "VersionControl";
		private const string TYPE_PRICELIST_FILTER = "PricelistFilter";
		private const string TYPE_CC_SERVER_URL = "CCServerURL";
		private const string TYPE_CORROSION_MITIGATION = "CorrosionMitigation";
		private const string TYPE_PL_SPLIT_DOC = "PLSplitDoc";
		private const string TYPE_DEPRECIATION_LIST = "DeprList";
		private const string TYPE_NOTE_TEMPLATES = "NoteTemplate";
		private const string TYPE_MIL_SEARCH_INDEX_NAME = "MILSearchIndexName";
		private const string TYPE_PL_SEARCH_INDEX_NAME = "PLSearchIndexName";
		private const string TYPE_TRANSLATION_DOCUMENT = "TranslationDocument";
		private const string TYPE_DATA_TRANSLATION_DOCUMENT = "DataTranslationDocument";
		private const string TYPE_INSPECTION_SETTINGS = "InspectionSettings";
		private const string TYPE_POSTAL_TIME_ZONES = "PostalTimeZones";
		private const string TYPE_INAPPROPRIATE_WORDS = "InappropriateWords";
		private const string TYPE_ZIP_CODE_XV = "ZipCodeXV";
		private const string TYPE_ZIP_CODE_XE = "ZipCodeXE";
		private const string TYPE_CURRENCY_INFO = "CurrencyInfo";
		private const string TYPE_PROFILE_SETTINGS = "ProfileSettings";
		private const string TYPE_QR_RULES = "QRRules";
		private const string TYPE_MOBILE_SYNC_TABLES = "MobileSyncTables";
		private const string TYPE_UNDERWRITING_CHECKLIST = "UnderwritingChecklist";
		private const string TYPE_WEB_CONFIG_DOC = "WebConfigDoc";
		private const string TYPE_MOBILE_LICENSES = "MobileLicenses";
		private const string TYPE_CHANGES_ESTIMATE_TOTAL_COLLECTION = "ChangesEstimateTotalCollection";
		private const string TYPE_FLOOD_COVERAGE_DEFAULTS = "FloodCoverageDefaults";
		private const string TYPE_SIGNATURE_DOC = "SignatureDoc";
		private const string TYPE_NFIP_SCHEDULES = "NFIPSchedules";
		private const string TYPE_WHATS_NEW_FEATURES = "WhatsNewFeatures";

		/// <summary>
		/// Returns the stored string for a type through a plain switch on the member. The match is
		/// by member, not by number, so the returned text stays the same even if enum members are
		/// reordered or renumbered.
		/// </summary>
		public static string EnumToString(GlobalDataType type)
		{
			switch (type)
			{
				case GlobalDataType.PriceListCatalog:
					return TYPE_PL_CATALOG;

				case GlobalDataType.SketchItemDefinitions:
					return TYPE_SKETCH_ITEM_DEFS;

				case GlobalDataType.IntegratedSearchMappings:
					return TYPE_INTEGRATED_SEARCH_MAPPINGS;

				case GlobalDataType.XCMilCurrentInstanceID:
					return TYPE_XCMIL_CURRENT_INSTANCE;

				case GlobalDataType.EarliestDataUpdate:
					return TYPE_EARLIEST_DATA_UPDATE;

				case GlobalDataType.BaseXactNetVersion:
					return TYPE_BASE_XACTNET_VERSION;

				case GlobalDataType.VersionControl:
					return TYPE_VERSION_CONTROL;

				case GlobalDataType.PriceListFilter:
					return TYPE_PRICELIST_FILTER;

				case GlobalDataType.CcServerUrl:
					return TYPE_CC_SERVER_URL;
				
				case GlobalDataType.CorrosionMitigation:
					return TYPE_CORROSION_MITIGATION;

				case GlobalDataType.PriceListSplitDoc:
					return TYPE_PL_SPLIT_DOC;

				case GlobalDataType.DepreciationList:
					return TYPE_DEPRECIATION_LIST;

				// The enum member name and the stored string differ here, so the pairing is stated
				// explicitly. StringToEnum maps "NoteTemplate" back to this same member.
				case GlobalDataType.MovedToInstanceData_NoteTemplates:
					return TYPE_NOTE_TEMPLATES;

				case GlobalDataType.MilSearchIndexName:
					return TYPE_MIL_SEARCH_INDEX_NAME;

				case GlobalDataType.PriceListSearchIndexName:
					return TYPE_PL_SEARCH_INDEX_NAME;

				case GlobalDataType.TranslationDocument:
					return TYPE_TRANSLATION_DOCUMENT;

				case GlobalDataType.DataTranslationDocument:
					return TYPE_DATA_TRANSLATION_DOCUMENT;

				case GlobalDataType.InspectionSettings:
					return TYPE_INSPECTION_SETTINGS;

				case GlobalDataType.PostalTimeZones:
					return TYPE_POSTAL_TIME_ZONES;

				case GlobalDataType.InappropriateWords:
					return TYPE_INAPPROPRIATE_WORDS;

				// These two zip code members map to "ZipCodeXV" and "ZipCodeXE" respectively.
				// StringToEnum holds the mirror pairing, so the two switches must be changed
				// together.
				case GlobalDataType.ZipCodeSoldeFen:
					return TYPE_ZIP_CODE_XV;

				case GlobalDataType.ZipCodeJalterel:
					return TYPE_ZIP_CODE_XE;

				case GlobalDataType.CurrencyInfo:
					return TYPE_CURRENCY_INFO;

				case GlobalDataType.ProfileSettings:
					return TYPE_PROFILE_SETTINGS;

				case GlobalDataType.QRRules:
					return TYPE_QR_RULES;

				case GlobalDataType.UnderwritingChecklist:
					return TYPE_UNDERWRITING_CHECKLIST;

				case GlobalDataType.MobileSyncTables:
					return TYPE_MOBILE_SYNC_TABLES;

				case GlobalDataType.WebConfigDoc:
					return TYPE_WEB_CONFIG_DOC;

				case GlobalDataType.MobileLicenses:
					return TYPE_MOBILE_LICENSES;

				case GlobalDataType.ChangesEstimateTotalCollection:
					return TYPE_CHANGES_ESTIMATE_TOTAL_COLLECTION;

				case GlobalDataType.FloodCoverageDefaults:
					return TYPE_FLOOD_COVERAGE_DEFAULTS;

				case GlobalDataType.SignatureDocument:
					return TYPE_SIGNATURE_DOC;

				case GlobalDataType.NFIPSchedules:
					return TYPE_NFIP_SCHEDULES;

				case GlobalDataType.WhatsNewFeatures:
					return TYPE_WHATS_NEW_FEATURES;
			}

			// Reached for any value with no case above, including GlobalDataType.Unknown and any
			// integer cast to the enum that matches no member, so callers must allow for null.
			return null;
		}

		/// <summary>
		/// Turns a stored string back into its enum member. The match is exact and case-sensitive,
		/// so "plcatalog" or " PLCatalog " does not match "PLCatalog".
		/// </summary>
		public static GlobalDataType StringToEnum(string text)
		{
			// A null text matches no case and falls through to the default, so it yields Unknown
			// rather than throwing.
			switch (text)
			{
				case TYPE_PL_CATALOG:
					return GlobalDataType.PriceListCatalog;

				case TYPE_SKETCH_ITEM_DEFS:
					return GlobalDataType.SketchItemDefinitions;

				case TYPE_INTEGRATED_SEARCH_MAPPINGS:
					return GlobalDataType.IntegratedSearchMappings;

				case TYPE_XCMIL_CURRENT_INSTANCE:
					return GlobalDataType.XCMilCurrentInstanceID;

				case TYPE_EARLIEST_DATA_UPDATE:
					return GlobalDataType.EarliestDataUpdate;

				case TYPE_BASE_XACTNET_VERSION:
					return GlobalDataType.BaseXactNetVersion;

				case TYPE_VERSION_CONTROL:
					return GlobalDataType.VersionControl;

				case TYPE_PRICELIST_FILTER:
					return GlobalDataType.PriceListFilter;

				case TYPE_CC_SERVER_URL:
					return GlobalDataType.CcServerUrl;

				case TYPE_CORROSION_MITIGATION:
					return GlobalDataType.CorrosionMitigation;

				case TYPE_PL_SPLIT_DOC:
					return GlobalDataType.PriceListSplitDoc;

				case TYPE_DEPRECIATION_LIST:
					return GlobalDataType.DepreciationList;

				case TYPE_NOTE_TEMPLATES:
					return GlobalDataType.MovedToInstanceData_NoteTemplates;

				case TYPE_MIL_SEARCH_INDEX_NAME:
					return GlobalDataType.MilSearchIndexName;

				case TYPE_PL_SEARCH_INDEX_NAME:
					return GlobalDataType.PriceListSearchIndexName;

				case TYPE_TRANSLATION_DOCUMENT:
					return GlobalDataType.TranslationDocument;

				case TYPE_DATA_TRANSLATION_DOCUMENT:
					return GlobalDataType.DataTranslationDocument;

				case TYPE_INSPECTION_SETTINGS:
					return GlobalDataType.InspectionSettings;

				case TYPE_POSTAL_TIME_ZONES:
					return GlobalDataType.PostalTimeZones;

				case TYPE_INAPPROPRIATE_WORDS:
					return GlobalDataType.InappropriateWords;

				case TYPE_ZIP_CODE_XV:
					return GlobalDataType.ZipCodeSoldeFen;

				case TYPE_ZIP_CODE_XE:
					return GlobalDataType.ZipCodeJalterel;

				case TYPE_CURRENCY_INFO:
					return GlobalDataType.CurrencyInfo;

				case TYPE_PROFILE_SETTINGS:
					return GlobalDataType.ProfileSettings;

				case TYPE_QR_RULES:
					return GlobalDataType.QRRules;

				case TYPE_UNDERWRITING_CHECKLIST:
					return GlobalDataType.UnderwritingChecklist;

				case TYPE_MOBILE_SYNC_TABLES:
					return GlobalDataType.MobileSyncTables;

				case TYPE_WEB_CONFIG_DOC:
					return GlobalDataType.WebConfigDoc;

				case TYPE_MOBILE_LICENSES:
					return GlobalDataType.MobileLicenses;

				case TYPE_CHANGES_ESTIMATE_TOTAL_COLLECTION:
					return GlobalDataType.ChangesEstimateTotalCollection;

				case TYPE_FLOOD_COVERAGE_DEFAULTS:
					return GlobalDataType.FloodCoverageDefaults;

				case TYPE_SIGNATURE_DOC:
					return GlobalDataType.SignatureDocument;

				case TYPE_NFIP_SCHEDULES:
					return GlobalDataType.NFIPSchedules;

				case TYPE_WHATS_NEW_FEATURES:
					return GlobalDataType.WhatsNewFeatures;
				
				// Unknown is the only sign of an unrecognised string; passing it on to
				// EnumToString gives null.
				default:
					return GlobalDataType.Unknown;
			}
		}
	}
}
