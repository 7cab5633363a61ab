/*
 * Stores a user's project default preferences as attributes on one XML element tagged
 * PROJ_DEFAULTS, where each property reads or writes a single attribute through the base
 * document's typed Read and Write helpers. Four nested documents (category addons, loss defaults,
 * statements, MideViaRates) are created lazily with this document as parent, and
 * DestroySubElements drops them so the next access rebuilds them from newly loaded XML. A new
 * instance takes its values from SetDefaults and is then stamped with CURRENT_VERSION, while
 * loaded content passes through CheckConvert, which upgrades version 1 to version 2. Enum settings
 * are stored as ints, and lists as comma-joined or ToString text.
 */
using System;
using Core.Data;
using Core.Data.Estimation;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ProjDefaultsDoc : UserPreferenceXactDoc {
		#region constants and attribute strings
		/// <summary>
		/// Element tag that the default constructor passes to the base and that EleTag returns, so
		/// the two stay the same.
		/// </summary>
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("PROJ_DEFAULTS");

		/// <summary>
		/// Schema version written by the default constructor and targeted by CheckConvert. The
		/// conversion loop only ends once Version reaches this value, so every lower version needs
		/// a case there that advances Version.
		/// </summary>
		public const int CURRENT_VERSION = 2;

		private static readonly XMLTag ATTR_VERSION = XMLTagStrings.GetTag("version");
		private static readonly XMLTag ATTR_PL_CODE = XMLTagStrings.GetTag("PL");
		private static readonly XMLTag ATTR_PL_JUR = XMLTagStrings.GetTag("PLJur");
		private static readonly XMLTag ATTR_PL_FILTER = XMLTagStrings.GetTag("PLFilter");
		private static readonly XMLTag ATTR_COMP_HEAD = XMLTagStrings.GetTag("ComHead");
		private static readonly XMLTag ATTR_IS_PROF_DEF_STMT = XMLTagStrings.GetTag("IsProfDefStmt");
		private static readonly XMLTag ATTR_IS_PROF_DEF_CONSTR = XMLTagStrings.GetTag("IsProfDefConstr");
		private static readonly XMLTag ATTR_MOS = XMLTagStrings.GetTag("MOS");
		private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("Act");
		private static readonly XMLTag ATTR_REP_BY_PREF_DEFAULT = XMLTagStrings.GetTag("RepairedByPreferenceDefault");
		private static readonly XMLTag ATTR_CLAIM_REP = XMLTagStrings.GetTag("ClaimRep");
		private static readonly XMLTag ATTR_ESTIMATOR = XMLTagStrings.GetTag("Estimator");
		private static readonly XMLTag ATTR_OVERHEAD = XMLTagStrings.GetTag("Overhead");
		private static readonly XMLTag ATTR_PROFIT = XMLTagStrings.GetTag("Profit");
		private static readonly XMLTag ATTR_MARGIN = XMLTagStrings.GetTag("Margin");
		private static readonly XMLTag ATTR_MARKUP = XMLTagStrings.GetTag("Markup");
		private static readonly XMLTag ATTR_CAT_REQ = XMLTagStrings.GetTag("CatReq");
		private static readonly XMLTag ATTR_ZIP_MATCHING = XMLTagStrings.GetTag("ZipMatch");
		private static readonly XMLTag ATTR_CUM_OP = XMLTagStrings.GetTag("CumOP");
		private static readonly XMLTag ATTR_IS_MARGIN = XMLTagStrings.GetTag("IsMargin");
		private static readonly XMLTag ATTR_IS_POST_ADDON = XMLTagStrings.GetTag("isPostAddon");
		private static readonly XMLTag ATTR_INSIDE_CLAIM_HANDLER = XMLTagStrings.GetTag("ClaimHandler");
		private static readonly XMLTag ATTR_DEPR_RECOVER = XMLTagStrings.GetTag("DeprRecover");
		private static readonly XMLTag ATTR_DEPR_BY = XMLTagStrings.GetTag("DeprBy");
		private static readonly XMLTag ATTR_BACKUP_INT = XMLTagStrings.GetTag("BackupInt");
		private static readonly XMLTag ATTR_LAB_EFF = XMLTagStrings.GetTag("LaborEff");
		private static readonly XMLTag ATTR_USE_QB = XMLTagStrings.GetTag("UseQB");
		private static readonly XMLTag ATTR_USE_MS_PROJ = XMLTagStrings.GetTag("UseMSProj");
		private static readonly XMLTag ATTR_USE_ACT = XMLTagStrings.GetTag("UseAct");
		private static readonly XMLTag ATTR_INSIDE_REP = XMLTagStrings.GetTag("InsideRep");
		private static readonly XMLTag ATTR_LAB_CST_MDL = XMLTagStrings.GetTag("LaborCstMdl");
		/// <summary>
		/// Stores the negation of ApplyLaborMinimums, so a stored true means minimums are not
		/// applied.
		/// </summary>
		private static readonly XMLTag ATTR_DONT_APPLY_LAB_MINS = XMLTagStrings.GetTag("DontApplyLaborMins");
		private static readonly XMLTag ATTR_APPLY_BSC = XMLTagStrings.GetTag("ApplyBSC");
		private static readonly XMLTag ATTR_HAS_BEEN_SET = XMLTagStrings.GetTag("Set");
		private static readonly XMLTag ATTR_REFERENCE = XMLTagStrings.GetTag("Reference");
		private static readonly XMLTag ATTR_CONTRACTOR = XMLTagStrings.GetTag("Contractor");
		private static readonly XMLTag ATTR_DISCLAIMER = XMLTagStrings.GetTag("Disclaimer");
		private static readonly XMLTag ATTR_DISCLAIMER_SET = XMLTagStrings.GetTag("DisclaimerSet");
		private static readonly XMLTag ATTR_PROFILE_CODE = XMLTagStrings.GetTag("ProfileCode");
		private static readonly XMLTag ATTR_USER_CODE = XMLTagStrings.GetTag("User");
		private static readonly XMLTag ATTR_INCLUDE_ADV_PMTS = XMLTagStrings.GetTag("incAdvPmts");
		/// <summary>
		/// Holds the recent macros as a single comma-joined string.
		/// </summary>
		private static readonly XMLTag ATTR_MACRO_LIST = XMLTagStrings.GetTag("MacrosList");
		private static readonly XMLTag ATTR_TAG_COLLECTION = XMLTagStrings.GetTag("tagCol");
		private static readonly XMLTag ATTR_TAGS_OFF = XMLTagStrings.GetTag("tagsOff");
		private static readonly XMLTag ATTR_APPORTION_SC = XMLTagStrings.GetTag("apportionSC");
		private static readonly XMLTag ATTR_INSPECTION_NOT_PERFORMED = XMLTagStrings.GetTag("inspNotPerf");
		private static readonly XMLTag ATTR_PROMPT_PAY_ACV = XMLTagStrings.GetTag("promptPayACV");
		private static readonly XMLTag ATTR_ALWAYS_PAY_ACV = XMLTagStrings.GetTag("alwaysPayACV");
		private static readonly XMLTag ATTR_DO_NOT_PRESERVE_ORIG_ITM_DESC = XMLTagStrings.GetTag("doNotPresOrigItmDesc");
		private static readonly XMLTag ATTR_CLOSING_STATEMENT = XMLTagStrings.GetTag("closingStmt");
		private static readonly XMLTag ATTR_HIDE_CLEANING_ITEMS = XMLTagStrings.GetTag("hideCleaningItems");
		private static readonly XMLTag ATTR_AUTO_DOWNLOAD_AERIAL_IMAGES = XMLTagStrings.GetTag("autoDownloadAerialImages");
		private static readonly XMLTag ATTR_GEOCODE_DOWNLOAD_AERIAL_IMAGES = XMLTagStrings.GetTag("geocodeDownloadAerialImages");
		private static readonly XMLTag ATTR_SHOW_AERIAL_SKETCH_HELP = XMLTagStrings.GetTag("showAerialSketchHelp");
		// Named by 103 (Ixrerio.MP.ControlCenter: the pricing preferences and the default price-list download), which no
		// version of the document held; attributes as their neighbours.
		private static readonly XMLTag ATTR_PL_CULTURE = XMLTagStrings.GetTag("plCulture");
		private static readonly XMLTag ATTR_PT_GROUP_BY_STRUCTURAL = XMLTagStrings.GetTag("ptGroupByStructuralCat");
		private static readonly XMLTag ATTR_PT_GROUP_BY_OTHER_STRUCTURES = XMLTagStrings.GetTag("ptGroupByOtherStructuresCat");
		private static readonly XMLTag ATTR_PT_GROUP_BY_CONTENTS = XMLTagStrings.GetTag("ptGroupByContentsCat");
		private static readonly XMLTag ATTR_XC_ORIG_DESC_NEW_LINE = XMLTagStrings.GetTag("xcOrigItemDescOnNewLine");

		#endregion constants and attribute strings

		#region constructors

		/// <summary>
		/// SetDefaults runs before Version is written, so the defaults land first and the version
		/// stamp comes last.
		/// </summary>
		public ProjDefaultsDoc() : base(TAG_ID) {
			SetDefaults();
			Version = CURRENT_VERSION;
		}

		/// <summary>
		/// Copies the peer's XML through the base. The cached nested-document fields start out null
		/// here, so each nested document is built over the copied content on its first access.
		/// </summary>
		public ProjDefaultsDoc([NotNull] ProjDefaultsDoc peer)
			: base(peer) {
		}

		/// <summary>
		/// The four fields below cache wrappers over nested XML and are created on demand by their
		/// properties.
		/// </summary>
		private CategoryAddonsDoc _catSpecificAddons;

		private LossDefaultsDoc _lossDefaults;

		private StatementsDoc _statementsDefault;

		private CashSettlementRatesDoc _ingRates;

		private EnumDbUIList<DeprecType> _deprecTypeList;


		#endregion
		
		/// <summary>
		/// a list of the different depreciation types along with their code and 
		/// localized description
		/// </summary>
		public EnumDbUIList<DeprecType> DeprecTypeList {
			// Built once on first read and then reused. DeprecType.Unknown is passed ahead of the
			// three entries, and each entry pairs a DeprecType with a short code ("%", "$", "Age")
			// and localized text. The list holds no XML, which is why DestroySubElements leaves it
			// alone.
			get {
				if(_deprecTypeList==null)
					_deprecTypeList = new EnumDbUIList<DeprecType>(
						DeprecType.Unknown,
						new EnumDbUI<DeprecType>(DeprecType.Percent, "%", RS.EWD2_DEP_BY_PERCENT),
						new EnumDbUI<DeprecType>(DeprecType.Amount, "$", RS.EWD2_DEP_BY_AMOUNT),
						new EnumDbUI<DeprecType>(DeprecType.Age, "Age", RS.EWD2_DEP_BY_AGE));
				return _deprecTypeList;
			}
		}

		#region abstract implementation

		protected override XMLTag EleTag { get { return TAG_ID; } }

		#endregion

		#region properties

		/// <summary>
		/// Read and rewritten step by step by CheckConvert during conversion, so it must stay an
		/// int attribute.
		/// </summary>
		public int Version {
			get { return ReadInt(ATTR_VERSION); }
			set { Write(ATTR_VERSION, value); }
		}

		public string PriceList {
			get { return ReadString(ATTR_PL_CODE); }
			set { Write(ATTR_PL_CODE, value); }
		}

		/// <summary>
		/// The culture of the default price list (PriceList), as the price-list service names it.
		/// </summary>
		public string PriceListCulture {
			get { return ReadString(ATTR_PL_CULTURE); }
			set { Write(ATTR_PL_CULTURE, value); }
		}

		public string PriceListJurisdiction {
			get { return ReadString(ATTR_PL_JUR); }
			set { Write(ATTR_PL_JUR, value); }
		}

		public string PriceListFilter {
			get { return ReadString(ATTR_PL_FILTER); }
			set { Write(ATTR_PL_FILTER, value); }
		}

		public string CompanyHeader {
			get { return ReadString(ATTR_COMP_HEAD); }
			set { Write(ATTR_COMP_HEAD, value); }
		}

		/// <summary>
		/// Holds the Statements Default that is in the User object
		/// </summary>
		public StatementsDoc StatementsDefault {
			// Created with this document as parent, so the statements content lives inside this
			// preference's XML.
			get {
				if(_statementsDefault== null)
					_statementsDefault = new StatementsDoc(this);
				return _statementsDefault;
			}
			// Copies the given document's content into the cached instance through Assign instead
			// of replacing the reference, so callers already holding the object keep a live view.
			set { StatementsDefault.Assign(value); }
		}

		public string ModelOpeningStatement {
			get { return ReadString(ATTR_MOS); }
			set { Write(ATTR_MOS, value); }
		}

		public bool IsProfileDefinedStatement {
			get { return ReadBool(ATTR_IS_PROF_DEF_STMT); }
			set { Write(ATTR_IS_PROF_DEF_STMT, value); }
		}

		public bool IsProfileDefinedConstructionDefaults {
			get { return ReadBool(ATTR_IS_PROF_DEF_CONSTR); }
			set { Write(ATTR_IS_PROF_DEF_CONSTR, value); }
		}

		public string Activity {
			get { return ReadString(ATTR_ACT); }
			set { Write(ATTR_ACT, value); }
		}

		public RepairedBy RepairedByPreferenceDefault {
			// Stored as an int and cast back with no range check, so a stored number with no
			// matching member gives an unnamed RepairedBy value.
			get { return (RepairedBy)ReadInt(ATTR_REP_BY_PREF_DEFAULT); }
			set { Write(ATTR_REP_BY_PREF_DEFAULT, (int)value); }
		}

		public bool HasBeenSet {
			get { return ReadBool(ATTR_HAS_BEEN_SET); }
			set { Write(ATTR_HAS_BEEN_SET, value); }
		}

		public string ClaimRep {
			get { return ReadString(ATTR_CLAIM_REP); }
			[param: NotNull]
			set { Write(ATTR_CLAIM_REP, value); }
		}

		public double Overhead {
			get { return ReadDouble(ATTR_OVERHEAD); }
			[param: NotNull]
			set { Write(ATTR_OVERHEAD, value); }
		}

		public string Estimator {
			get { return ReadString(ATTR_ESTIMATOR); }
			[param: NotNull]
			set { Write(ATTR_ESTIMATOR, value); }
		}

		public double Profit {
			get { return ReadDouble(ATTR_PROFIT); }
			[param: NotNull]
			set { Write(ATTR_PROFIT, value); }
		}

		public double Margin {
			get { return ReadDouble(ATTR_MARGIN); }
			[param: NotNull]
			set { Write(ATTR_MARGIN, value); }
		}

		public double Markup {
			get { return ReadDouble(ATTR_MARKUP); }
			[param: NotNull]
			set { Write(ATTR_MARKUP, value); }
		}

		public bool CatastropheRequired {
			get { return ReadBool(ATTR_CAT_REQ); }
			set { Write(ATTR_CAT_REQ, value); }
		}

		public bool ZipCodeMatching {
			get { return ReadBool(ATTR_ZIP_MATCHING); }
			set { Write(ATTR_ZIP_MATCHING, value); }
		}

		public bool CumulativeOP {
			get { return ReadBool(ATTR_CUM_OP); }
			set { Write(ATTR_CUM_OP, value); }
		}

		public bool IsMargin {
			get { return ReadBool(ATTR_IS_MARGIN); }
			[param: NotNull]
			set { Write(ATTR_IS_MARGIN, value); }
		}

		public bool IsPostAddon {
			// A missing attribute reads as true, so content saved without it behaves as
			// post-addon. The setter uses WriteEmptyIsSig rather than the plain Write, matching
			// the AttributeExists check in the getter.
			get { return AttributeExists(ATTR_IS_POST_ADDON) ? ReadBool(ATTR_IS_POST_ADDON) : true; }
			[param: NotNull]
			set { WriteEmptyIsSig(ATTR_IS_POST_ADDON, value); }
		}

		public bool InsideClaimHandler {
			get { return ReadBool(ATTR_INSIDE_CLAIM_HANDLER); }
			[param: NotNull]
			set { Write(ATTR_INSIDE_CLAIM_HANDLER, value); }
		}

		public bool InsideRep {
			get { return ReadBool(ATTR_INSIDE_REP); }
			[param: NotNull]
			set { Write(ATTR_INSIDE_REP, value); }
		}

		public bool DepreciateRecover {
			// Like IsPostAddon, a missing attribute reads as true. SetDefaults also writes true
			// explicitly for new documents.
			get { return AttributeExists(ATTR_DEPR_RECOVER) ? ReadBool(ATTR_DEPR_RECOVER) : true; }
			[param: NotNull]
			set { WriteEmptyIsSig(ATTR_DEPR_RECOVER, value); }
		}

		public DeprecType DepreciateBy {
			// Stored as the enum's int. Its values correspond to the entries offered by
			// DeprecTypeList.
			get { return (DeprecType)ReadInt(ATTR_DEPR_BY); }
			[param: NotNull]
			set { Write(ATTR_DEPR_BY, (int)value); }
		}

		public int BackupInterval {
			get { return ReadInt(ATTR_BACKUP_INT); }
			set { Write(ATTR_BACKUP_INT, value); }
		}

		public LaborEfficienciesType LaborEfficienciesType {
			get { return (LaborEfficienciesType)ReadInt(ATTR_LAB_EFF); }
			[param: NotNull]
			set { Write(ATTR_LAB_EFF, (int)value); }
		}

		public LCMChoice LaborCostModel {
			get { return (LCMChoice)ReadInt(ATTR_LAB_CST_MDL); }
			[param: NotNull]
			set { Write(ATTR_LAB_CST_MDL, (int)value); }
		}

		public bool ApplyLaborMinimums {
			// The logic is inverted on storage. Setting true writes false to DontApplyLaborMins,
			// and reading false back gives true.
			get { return !ReadBool(ATTR_DONT_APPLY_LAB_MINS); }
			[param: NotNull]
			set { Write(ATTR_DONT_APPLY_LAB_MINS, !value); }
		}

		public BSCComponentChoice ApplyBSC {
			get { return (BSCComponentChoice)ReadInt(ATTR_APPLY_BSC); }
			[param: NotNull]
			set { Write(ATTR_APPLY_BSC, (int)value); }
		}

		public string ProjDefaultsDocProfileCode {
			get { return ReadString(ATTR_PROFILE_CODE); }
			[param: NotNull]
			set { Write(ATTR_PROFILE_CODE, value); }
		}

		public string UserCode {
			get { return ReadString(ATTR_USER_CODE); }
			[param: NotNull]
			set { Write(ATTR_USER_CODE, value); }
		}

		public bool IncludeAdvancePayments {
			get { return ReadBool(ATTR_INCLUDE_ADV_PMTS); }
			set { Write(ATTR_INCLUDE_ADV_PMTS, value); }
		}

		/// <summary>
		/// Returns the set of Entity Level Addons
		/// </summary>
		[NotNull]
		public CategoryAddonsDoc CategorySpecificAddons {
			// Created on first access with this document as parent and reused until
			// DestroySubElements clears it.
			get {
				if(_catSpecificAddons==null)
					_catSpecificAddons = new CategoryAddonsDoc(this);
				return _catSpecificAddons;
			}
			// Copies content into the existing instance through Assign, as the StatementsDefault
			// setter does.
			set { CategorySpecificAddons.Assign(value); }
		}

		/// <summary>
		/// Holds the Loss Setting Defaults that is in the User object
		/// </summary>
		[NotNull]
		public LossDefaultsDoc LossDefaults {
			// Lazily built over this document and cleared by DestroySubElements, so it is rebuilt
			// after a reload.
			get {
				if(_lossDefaults== null)
					_lossDefaults = new LossDefaultsDoc(this);
				return _lossDefaults;
			}
			set{ LossDefaults.Assign(value);}
		}

		/// <summary>
		/// Holds the MideViaRates Default that is in the User object
		/// </summary>
		[NotNull]
		public CashSettlementRatesDoc MideViaRates {
			// Backed by the _ingRates field, which DestroySubElements clears along with the other
			// nested documents.
			get {
				if(_ingRates== null)
					_ingRates = new CashSettlementRatesDoc(this);
				return _ingRates;
			}
			set { MideViaRates.Assign(value);}
		}

		public string Reference {
			get { return ReadString(ATTR_REFERENCE); }
			[param: NotNull]
			set { Write(ATTR_REFERENCE, value); }
		}

		public string Contractor {
			get { return ReadString(ATTR_CONTRACTOR); }
			[param: NotNull]
			set { Write(ATTR_CONTRACTOR, value); }
		}

		public Boolean UseQB {
			get { return ReadBool(ATTR_USE_QB); }
			set { Write(ATTR_USE_QB, value); }
		}

		public Boolean UseMSProject {
			get { return ReadBool(ATTR_USE_MS_PROJ); }
			set { Write(ATTR_USE_MS_PROJ, value); }
		}

		public Boolean UseACT {
			get { return ReadBool(ATTR_USE_ACT); }
			set { Write(ATTR_USE_ACT, value); }
		}

		public string Disclaimer {
			get { return ReadString(ATTR_DISCLAIMER); }
			[param: NotNull]
			set { Write(ATTR_DISCLAIMER, value); }
		}

		/// <summary>
		/// Should be used prior to persisting the Disclaimer field in the Model window.
		/// Once the Disclaimer field is changed and clicked out of, this flag gets set
		/// to turn on the checkbox displaying the Disclaimer
		/// </summary>
		public bool DisclaimerSet {
			get { return ReadBool(ATTR_DISCLAIMER_SET); }
			set { Write(ATTR_DISCLAIMER_SET, value); }
		}

		/// <summary>
		/// Returns the recently used macros as an array of strings
		/// </summary>
		[NotNull]
		public string[] GetRecentMacroList() {
			// Splits on commas and drops empty pieces. For example, "A,,B," gives ["A", "B"], and
			// an empty string gives an empty array.
			return ReadString(ATTR_MACRO_LIST).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public void SetRecentMacroList(string[] macList) {
			// A null array writes null, while ["A", "B"] writes "A,B". A macro name that contains
			// a comma comes back from GetRecentMacroList as two entries.
			Write(ATTR_MACRO_LIST, macList == null ? null : string.Join(",", macList));
		}

		/// <summary>
		/// Gets and sets the TagCollection associated with this ProjDefaults
		/// </summary>
		[NotNull]
		public TagCollection Tags {
			// Each read parses a fresh TagCollection from the stored string. Changing the returned
			// object does not touch the document until it is assigned back through the setter,
			// which stores value.ToString().
			get {
				String tags = ReadString(ATTR_TAG_COLLECTION);
				TagCollection col = new TagCollection(tags);
				return col;
			}
			set { Write(ATTR_TAG_COLLECTION, value.ToString()); }
		}

		/// <summary>
		/// Determines whether tags are turned off or not.
		/// </summary>
		public bool TagsTurnedOff {
			get { return ReadBool(ATTR_TAGS_OFF); }
			set { Write(ATTR_TAGS_OFF, value); }
		}

		/// <summary>
		/// Determines whether the inspection was not performed/completed. stored here because it is entity level
		/// </summary>
		public bool InspectionNotPerformed {
			get { return ReadBool(ATTR_INSPECTION_NOT_PERFORMED); }
			set { Write(ATTR_INSPECTION_NOT_PERFORMED, value); }
		}

		/// <summary>
		/// Determines whether to pay a line item that is a cap exclusion immediately upon being marked complete
		/// </summary>
		public bool PromptPayAcvOnComplete {
			get { return ReadBool(ATTR_PROMPT_PAY_ACV); }
			set { Write(ATTR_PROMPT_PAY_ACV, value); }
		}

		/// <summary>
		/// Determines whether to automatically pay a line item that is a cap exclusion upon being marked complete
		/// </summary>
		public bool AlwaysPayAcvOnComplete {
			get { return ReadBool(ATTR_ALWAYS_PAY_ACV); }
			set { Write(ATTR_ALWAYS_PAY_ACV, value); }
		}

		/// <summary>
		/// Determines whether to apportion soft costs when changing tax rates in material item list
		/// </summary>
		public bool ApportionSoftCosts {
			get { return ReadBool(ATTR_APPORTION_SC); }
			set { Write(ATTR_APPORTION_SC, value); }
		}

		/// <summary>
		/// Do not preserve the original item description when sketcher makes changes to sketch
		/// </summary>
		public bool DoNotPreserveOrigItemDesc {
			get { return ReadBool(ATTR_DO_NOT_PRESERVE_ORIG_ITM_DESC); }
			set { Write(ATTR_DO_NOT_PRESERVE_ORIG_ITM_DESC, value); }
		}

		public String ClosingStatement {
			get { return ReadString(ATTR_CLOSING_STATEMENT); }
			set { Write(ATTR_CLOSING_STATEMENT, value); }
		}

		public bool HideCleaningItems {
			get { return ReadBool(ATTR_HIDE_CLEANING_ITEMS); }
			set { Write(ATTR_HIDE_CLEANING_ITEMS, value); }
		}

		public bool AutoDownloadAerialImages {
			// A missing attribute reads as true, and SetDefaults also writes true.
			get { return AttributeExists(ATTR_AUTO_DOWNLOAD_AERIAL_IMAGES) ? ReadBool(ATTR_AUTO_DOWNLOAD_AERIAL_IMAGES) : true; }
			set { WriteEmptyIsSig(ATTR_AUTO_DOWNLOAD_AERIAL_IMAGES, value); }
		}

		public bool UseGeoCodeDownloadAerialImages {
			// A missing attribute reads as false. For new documents, SetDefaults sets it according
			// to the build product.
			get { return AttributeExists(ATTR_GEOCODE_DOWNLOAD_AERIAL_IMAGES) ? ReadBool(ATTR_GEOCODE_DOWNLOAD_AERIAL_IMAGES) : false; }
			set { WriteEmptyIsSig(ATTR_GEOCODE_DOWNLOAD_AERIAL_IMAGES, value); }
		}

		public bool ShowAerialSketchHelp {
			// A missing attribute reads as true, so the help shows until a value is stored.
			get { return AttributeExists(ATTR_SHOW_AERIAL_SKETCH_HELP) ? ReadBool(ATTR_SHOW_AERIAL_SKETCH_HELP) : true; }
			set { WriteEmptyIsSig(ATTR_SHOW_AERIAL_SKETCH_HELP, value); }
		}

		/// <summary>
		/// Whether ShowAerialSketchHelp was written (a missing attribute reads as true).
		/// </summary>
		public bool IsShowAerialSketchHelpSetValue {
			// Tells an absent attribute apart from a stored true, which ShowAerialSketchHelp alone
			// cannot do because both read as true.
			get { return AttributeExists(ATTR_SHOW_AERIAL_SKETCH_HELP); }
		}

		// The payment tracker's grouping of items by coverage category (structural, other structures, contents).
		public bool PaymentTrackerGroupByStructuralCategory {
			get { return ReadBool(ATTR_PT_GROUP_BY_STRUCTURAL); }
			set { Write(ATTR_PT_GROUP_BY_STRUCTURAL, value); }
		}

		public bool PaymentTrackerGroupByOtherStructuresCategory {
			get { return ReadBool(ATTR_PT_GROUP_BY_OTHER_STRUCTURES); }
			set { Write(ATTR_PT_GROUP_BY_OTHER_STRUCTURES, value); }
		}

		public bool PaymentTrackerGroupByContentsCategory {
			get { return ReadBool(ATTR_PT_GROUP_BY_CONTENTS); }
			set { Write(ATTR_PT_GROUP_BY_CONTENTS, value); }
		}

		/// <summary>
		/// Whether XactContents items show their original description on a line of its own.
		/// </summary>
		public bool XCOriginalItemDescriptionOnNewLine {
			get { return ReadBool(ATTR_XC_ORIG_DESC_NEW_LINE); }
			set { Write(ATTR_XC_ORIG_DESC_NEW_LINE, value); }
		}
	

		#endregion
		

		#region methods
		/// <summary>
		/// copies the content of the given document into this document
		/// </summary>
		public void Assign([NotNull] ProjDefaultsDoc peer) {
			// Delegates to the base copy. The typed parameter limits the source to another
			// ProjDefaultsDoc.
			base.Assign(peer);
		}

		/// <summary>
		/// Destroys the contained xactdoc objects.  This allows the next access
		/// to this preference to go and recreate this preference with the newly
		/// read xml.  This should be performed after loading a new
		/// user preference
		/// </summary>
		protected override void DestroySubElements() {
			// Only the XML-backed nested documents are dropped. DeprecTypeList stays cached
			// because it does not depend on the loaded content.
			_catSpecificAddons = null;
			_lossDefaults = null;
			_ingRates = null;
			_statementsDefault = null;
		}

		/// <summary>
		/// Called only from the default constructor. Properties not listed here, such as Estimator,
		/// Disclaimer, Tags and the payment tracker flags, are left unwritten.
		/// </summary>
		private void SetDefaults() {
			CatastropheRequired = false;
			LaborCostModel = LCMChoice.LaborMinimums;
			// Writes false to the DontApplyLaborMins attribute, because that stored flag is
			// inverted.
			ApplyLaborMinimums = true;
			LaborEfficienciesType = LaborEfficienciesType.RSRWithFactor;
			ApplyBSC = BSCComponentChoice.Yes;
			Overhead = 0d;
			Profit = 0d;
			Margin = 0d;
			Markup = 0d;
			CumulativeOP = false;
			IsMargin = false;
			ZipCodeMatching = false;
			InsideRep = false;
			BackupInterval = 0;
			PriceListFilter = "";
			DepreciateRecover = true;
			DepreciateBy = DeprecType.Percent;
			Activity = "";
			RepairedByPreferenceDefault = RepairedBy.Contractor;
			PriceList = "";
			PriceListJurisdiction = "";
			CompanyHeader = "";
			ClaimRep = "";
			ModelOpeningStatement = "";
			// Stores null for the macro list; GetRecentMacroList is expected to return an empty
			// array for this.
			SetRecentMacroList(null);
			UseQB = false;
			UseMSProject = false;
			UseACT = false;
			AutoDownloadAerialImages = true;
			// True only when the build product equals BuildProductEnum.NinjaSketch; any other
			// build gets false.
			UseGeoCodeDownloadAerialImages = BuildType.Product == BuildProductEnum.NinjaSketch;
			ShowAerialSketchHelp = true;

		}

		#endregion methods

		#region conversion

		/// <summary>
		/// Walks the stored version up one step at a time. For version 1, Convert1To2 runs, Version
		/// becomes 2, the loop exits, and the method returns true. Version 0 cannot be converted,
		/// so the method returns false.
		/// </summary>
		protected override bool CheckConvert() {
			while(Version < CURRENT_VERSION) {
				switch(Version) {
					case 0:
						// Returns before Version is written, so the stored version stays 0.
						return false;
					case 1:
						if(!Convert1To2()) return false;
						Version++;
						break;
				}
			}
			// Also applies when Version is already above CURRENT_VERSION: the loop is skipped and
			// the value is overwritten with 2 without any conversion.
			Version = CURRENT_VERSION;
			return true;
		}

		/// <summary>
		/// Version 2 drops the RSRWithBreakout labor-efficiency choice and maps it to
		/// RSRWithFactor; every other value is kept. Always returns true, so CheckConvert goes on
		/// to advance Version.
		/// </summary>
		public bool Convert1To2(){
			if(LaborEfficienciesType == Ixrerio.Data.LaborEfficienciesType.RSRWithBreakout) {
				LaborEfficienciesType = Ixrerio.Data.LaborEfficienciesType.RSRWithFactor;
			}
			return true;
		}

		#endregion conversion
	}
}
