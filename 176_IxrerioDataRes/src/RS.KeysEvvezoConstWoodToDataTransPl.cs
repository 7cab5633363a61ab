/*
 * Exposes a set of named text entries as static members of RS, each of which fetches its string by
 * calling RC.GetStr with a key literal spelled the same as the member's own name. Entries without
 * placeholders are read-only properties. Entries that need values are methods taking object
 * arguments, which they pass to RC.GetStr after the key in the order they are declared. RS holds
 * no fields and caches nothing, so every read does a fresh lookup and returns whatever RC gives
 * back at that moment. No member depends on another, and they can be called in any order.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The key is a hand-written string literal, not derived from the property name. Renaming
		/// the property leaves the looked-up key unchanged, while editing only the literal silently
		/// points the property at a different entry. The compiler checks neither, so a rename needs
		/// the name and the literal changed together.
		/// </summary>
		[NotNull]
		public static string EVVEZO_CONST_WOOD_AND_BRICK { get { return RC.GetStr("EVVEZO_CONST_WOOD_AND_BRICK"); } }

		/// <summary>
		/// A getter body runs on every read, so binding this property in a loop or a repeatedly
		/// refreshed grid cell repeats the RC.GetStr call each time. Hold the result in a local
		/// when it is read many times in a row.
		/// </summary>
		[NotNull]
		public static string EVVEZO_CONST_WOOD_AND_STEEL { get { return RC.GetStr("EVVEZO_CONST_WOOD_AND_STEEL"); } }

		/// <summary>
		/// The EVVEZO_OCCP_ keys form one group of occupancy labels and EVVEZO_CONST_ keys a group of
		/// construction labels; each is looked up on its own, with no shared list here.
		/// </summary>
		[NotNull]
		public static string EVVEZO_OCCP_BORROWER { get { return RC.GetStr("EVVEZO_OCCP_BORROWER"); } }

		/// <summary>
		/// Each OCCP property is its own lookup, and none of them knows about the others. Code that
		/// offers these labels as choices must enumerate the properties itself.
		/// </summary>
		[NotNull]
		public static string EVVEZO_OCCP_CERTIFICATE_HOLDER { get { return RC.GetStr("EVVEZO_OCCP_CERTIFICATE_HOLDER"); } }

		[NotNull]
		public static string EVVEZO_OCCP_CHURCH { get { return RC.GetStr("EVVEZO_OCCP_CHURCH"); } }

		[NotNull]
		public static string EVVEZO_OCCP_COMMERCIAL { get { return RC.GetStr("EVVEZO_OCCP_COMMERCIAL"); } }

		[NotNull]
		public static string EVVEZO_OCCP_GOVERNMENT { get { return RC.GetStr("EVVEZO_OCCP_GOVERNMENT"); } }

		[NotNull]
		public static string EVVEZO_OCCP_OFFICE { get { return RC.GetStr("EVVEZO_OCCP_OFFICE"); } }

		[NotNull]
		public static string EVVEZO_OCCP_OWNER { get { return RC.GetStr("EVVEZO_OCCP_OWNER"); } }

		/// <summary>
		/// SEASONAL_OCCUPIED and SEASONAL_RENTAL differ only in their last word, and both return
		/// string. Picking the wrong one compiles cleanly and just shows the other entry's text.
		/// </summary>
		[NotNull]
		public static string EVVEZO_OCCP_SEASONAL_OCCUPIED { get { return RC.GetStr("EVVEZO_OCCP_SEASONAL_OCCUPIED"); } }

		[NotNull]
		public static string EVVEZO_OCCP_SEASONAL_RENTAL { get { return RC.GetStr("EVVEZO_OCCP_SEASONAL_RENTAL"); } }

		[NotNull]
		public static string EVVEZO_OCCP_TENANT { get { return RC.GetStr("EVVEZO_OCCP_TENANT"); } }

		/// <summary>
		/// UNOCCUPIED and VACANT are separate keys. The returned text comes from RC, so code
		/// elsewhere that compares it with a literal is tied to the resource content rather than to
		/// this key.
		/// </summary>
		[NotNull]
		public static string EVVEZO_OCCP_UNOCCUPIED { get { return RC.GetStr("EVVEZO_OCCP_UNOCCUPIED"); } }

		[NotNull]
		public static string EVVEZO_OCCP_VACANT { get { return RC.GetStr("EVVEZO_OCCP_VACANT"); } }

		/// <summary>
		/// GALTAVEX_FORMS and GALTAVEX_REPORTS follow the same single-key pattern with no shared
		/// prefix handling. Each literal must match an entry RC can resolve.
		/// </summary>
		[NotNull]
		public static string GALTAVEX_FORMS { get { return RC.GetStr("GALTAVEX_FORMS"); } }

		[NotNull]
		public static string GALTAVEX_REPORTS { get { return RC.GetStr("GALTAVEX_REPORTS"); } }

		[NotNull]
		public static string CRAWL_SPACE { get { return RC.GetStr("CRAWL_SPACE"); } }

		/// <summary>
		/// The long key name is repeated verbatim in the literal. A typo there only shows up when
		/// RC.GetStr runs, not at build time.
		/// </summary>
		[NotNull]
		public static string CREATE_COLLABORATION_CARRIER_DEFINED_INSTRUCTIONS { get { return RC.GetStr("CREATE_COLLABORATION_CARRIER_DEFINED_INSTRUCTIONS"); } }

		[NotNull]
		public static string CREATE_PRICE_LIST { get { return RC.GetStr("CREATE_PRICE_LIST"); } }

		[NotNull]
		public static string CREATE_PROJ_FROM_SCOPE { get { return RC.GetStr("CREATE_PROJ_FROM_SCOPE"); } }

		[NotNull]
		public static string CREATE_PROJ_FROM_SCOPE_STATEMENT { get { return RC.GetStr("CREATE_PROJ_FROM_SCOPE_STATEMENT"); } }

		[NotNull]
		public static string CREATE_VALUATION_ASGN { get { return RC.GetStr("CREATE_VALUATION_ASGN"); } }

		[NotNull]
		public static string CREATED { get { return RC.GetStr("CREATED"); } }

		[NotNull]
		public static string CREATING_AUDIT_REPORT { get { return RC.GetStr("CREATING_AUDIT_REPORT"); } }

		[NotNull]
		public static string CREATING_COLLAB_REPORTS { get { return RC.GetStr("CREATING_COLLAB_REPORTS"); } }

		[NotNull]
		public static string CREATING_ESTIMATE_DATA_REPORT { get { return RC.GetStr("CREATING_ESTIMATE_DATA_REPORT"); } }

		[NotNull]
		public static string CREATING_PDF_REPORTS { get { return RC.GetStr("CREATING_PDF_REPORTS"); } }

		/// <summary>
		/// This is the first method-form entry. A call such as CREATING_REFERRAL_PACKAGE(x) becomes
		/// RC.GetStr("CREATING_REFERRAL_PACKAGE", x). The [NotNull] on arg0 is only an annotation
		/// and adds no runtime check, so a null argument still reaches RC.GetStr unchanged.
		/// </summary>
		[NotNull]
		public static string CREATING_REFERRAL_PACKAGE([NotNull] object arg0) { return RC.GetStr("CREATING_REFERRAL_PACKAGE", arg0); }

		[NotNull]
		public static string CREATING_REQUESTS { get { return RC.GetStr("CREATING_REQUESTS"); } }

		[NotNull]
		public static string CREATING_XML_REPORTS { get { return RC.GetStr("CREATING_XML_REPORTS"); } }

		/// <summary>
		/// The four CREATION_TYPE_ keys (COMPARE_MERGE, DUPLICATE, NEW and SAVE_AS) are independent
		/// properties. Nothing here maps them to or from any enum or code value, so such a mapping
		/// has to live with the caller.
		/// </summary>
		[NotNull]
		public static string CREATION_TYPE_COMPARE_MERGE { get { return RC.GetStr("CREATION_TYPE_COMPARE_MERGE"); } }

		[NotNull]
		public static string CREATION_TYPE_DUPLICATE { get { return RC.GetStr("CREATION_TYPE_DUPLICATE"); } }

		[NotNull]
		public static string CREATION_TYPE_NEW { get { return RC.GetStr("CREATION_TYPE_NEW"); } }

		[NotNull]
		public static string CREATION_TYPE_SAVE_AS { get { return RC.GetStr("CREATION_TYPE_SAVE_AS"); } }

		[NotNull]
		public static string CRITICAL_PATH { get { return RC.GetStr("CRITICAL_PATH"); } }

		/// <summary>
		/// The CS_ entries form another prefix group. Like the rest, each one is resolved only when
		/// read, so a missing key for one of them does not affect the others.
		/// </summary>
		[NotNull]
		public static string CS_COMMUNICATION_ERROR { get { return RC.GetStr("CS_COMMUNICATION_ERROR"); } }

		[NotNull]
		public static string CS_DEVICE_EMAIL { get { return RC.GetStr("CS_DEVICE_EMAIL"); } }

		[NotNull]
		public static string CS_DEVICE_NAME { get { return RC.GetStr("CS_DEVICE_NAME"); } }

		[NotNull]
		public static string CS_LOADING_DEVICES { get { return RC.GetStr("CS_LOADING_DEVICES"); } }

		[NotNull]
		public static string CS_REGISTER_CONTENTSSCOPE_APPLICATION { get { return RC.GetStr("CS_REGISTER_CONTENTSSCOPE_APPLICATION"); } }

		[NotNull]
		public static string CS_REGISTRATION_DATE { get { return RC.GetStr("CS_REGISTRATION_DATE"); } }

		[NotNull]
		public static string CS_REGISTRATION_SENT { get { return RC.GetStr("CS_REGISTRATION_SENT"); } }

		[NotNull]
		public static string CS_SENDING_EMAIL { get { return RC.GetStr("CS_SENDING_EMAIL"); } }

		[NotNull]
		public static string CS_UNREGISTER_DEVICE { get { return RC.GetStr("CS_UNREGISTER_DEVICE"); } }

		[NotNull]
		public static string CS_UNREGISTERING_DEVICE { get { return RC.GetStr("CS_UNREGISTERING_DEVICE"); } }

		[NotNull]
		public static string CUFFLINK_FITTING_BAR { get { return RC.GetStr("CUFFLINK_FITTING_BAR"); } }

		[NotNull]
		public static string CUFFLINK_FITTING_CHAIN { get { return RC.GetStr("CUFFLINK_FITTING_CHAIN"); } }

		[NotNull]
		public static string CUFFLINK_SHAPE_OBLONG { get { return RC.GetStr("CUFFLINK_SHAPE_OBLONG"); } }

		[NotNull]
		public static string CUFFLINK_SHAPE_OVAL { get { return RC.GetStr("CUFFLINK_SHAPE_OVAL"); } }

		[NotNull]
		public static string CUFFLINK_SHAPE_ROUND { get { return RC.GetStr("CUFFLINK_SHAPE_ROUND"); } }

		[NotNull]
		public static string CUFFLINK_SHAPE_SQUARE { get { return RC.GetStr("CUFFLINK_SHAPE_SQUARE"); } }

		[NotNull]
		public static string CURRENCY_ALL_MATCH { get { return RC.GetStr("CURRENCY_ALL_MATCH"); } }

		/// <summary>
		/// Three values are forwarded in declared order: CURRENCY_CHANGE(a, b, c) calls
		/// RC.GetStr("CURRENCY_CHANGE", a, b, c). Swapping arguments at a call site changes which
		/// value lands in each position, and because all three are object, the compiler cannot
		/// catch the swap.
		/// </summary>
		[NotNull]
		public static string CURRENCY_CHANGE([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)
		{ return RC.GetStr("CURRENCY_CHANGE", arg0, arg1, arg2); }

		[NotNull]
		public static string CURRENCY_CHK_MATCH { get { return RC.GetStr("CURRENCY_CHK_MATCH"); } }

		[NotNull]
		public static string CURRENCY_PL_CHANGE { get { return RC.GetStr("CURRENCY_PL_CHANGE"); } }

		[NotNull]
		public static string CURRENT_PROFILE_DOESNT_ALLOW_MODIFYING_LIST { get { return RC.GetStr("CURRENT_PROFILE_DOESNT_ALLOW_MODIFYING_LIST"); } }

		[NotNull]
		public static string CURRENT_SELECTION_HAS_CHECKED_OUT_UNABLE_TO_TRANSFER { get { return RC.GetStr("CURRENT_SELECTION_HAS_CHECKED_OUT_UNABLE_TO_TRANSFER"); } }

		/// <summary>
		/// The parameter is object, so an int passed here is boxed, and any type compiles. How the
		/// value is turned into text is decided inside RC.GetStr, not in this method.
		/// </summary>
		[NotNull]
		public static string CUST_GRAPHICS_MAX([NotNull] object arg0) { return RC.GetStr("CUST_GRAPHICS_MAX", arg0); }

		[NotNull]
		public static string CUSTOM_UPPER { get { return RC.GetStr("CUSTOM_UPPER"); } }

		[NotNull]
		public static string CUSTOM_FILTER { get { return RC.GetStr("CUSTOM_FILTER"); } }

		[NotNull]
		public static string CUSTOM_GRAPHIC { get { return RC.GetStr("CUSTOM_GRAPHIC"); } }

		[NotNull]
		public static string CUSTOM_INSPECTION_RULES { get { return RC.GetStr("CUSTOM_INSPECTION_RULES"); } }

		[NotNull]
		public static string CUSTOM_SETTING { get { return RC.GetStr("CUSTOM_SETTING"); } }

		[NotNull]
		public static string CUSTOMER_SPECIFIC_REFERRAL { get { return RC.GetStr("CUSTOMER_SPECIFIC_REFERRAL"); } }

		[NotNull]
		public static string CUT_ROOMS { get { return RC.GetStr("CUT_ROOMS"); } }

		[NotNull]
		public static string DAMAGE_BELOW_DEDUCTIBLE { get { return RC.GetStr("DAMAGE_BELOW_DEDUCTIBLE"); } }

		[NotNull]
		public static string DASHBOARD { get { return RC.GetStr("DASHBOARD"); } }

		[NotNull]
		public static string DATA_LOSS_PROMPT { get { return RC.GetStr("DATA_LOSS_PROMPT"); } }

		/// <summary>
		/// Takes one value, placed after the key exactly as in CREATING_REFERRAL_PACKAGE. The same
		/// forwarding shape applies to every method entry below.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_ALREADY_EXIST([NotNull] object arg0) { return RC.GetStr("DATA_TRANS_ALREADY_EXIST", arg0); }

		/// <summary>
		/// Most DATA_TRANS_ entries come in pairs with a _PLURAL twin under a separate key. This
		/// class never chooses between them; the caller picks the singular or the _PLURAL property
		/// according to its own count.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_ARCHIVED_PRICELIST { get { return RC.GetStr("DATA_TRANS_ARCHIVED_PRICELIST"); } }

		[NotNull]
		public static string DATA_TRANS_ARCHIVED_PRICELIST_PLURAL { get { return RC.GetStr("DATA_TRANS_ARCHIVED_PRICELIST_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_ARCHIVED_PROJECT { get { return RC.GetStr("DATA_TRANS_ARCHIVED_PROJECT"); } }

		[NotNull]
		public static string DATA_TRANS_ARCHIVED_PROJECT_PLURAL { get { return RC.GetStr("DATA_TRANS_ARCHIVED_PROJECT_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_BAD_PATH { get { return RC.GetStr("DATA_TRANS_BAD_PATH"); } }

		[NotNull]
		public static string DATA_TRANS_BAD_PATH_CREATE { get { return RC.GetStr("DATA_TRANS_BAD_PATH_CREATE"); } }

		[NotNull]
		public static string DATA_TRANS_CANNOT_COPY_TO_SELF { get { return RC.GetStr("DATA_TRANS_CANNOT_COPY_TO_SELF"); } }

		[NotNull]
		public static string DATA_TRANS_CANNOT_DELETE_FROM_LOCAL { get { return RC.GetStr("DATA_TRANS_CANNOT_DELETE_FROM_LOCAL"); } }

		/// <summary>
		/// The declaration spans two lines but behaves like the one-line methods: one object
		/// argument, forwarded after the key. It returns whatever RC.GetStr produces for the
		/// result.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_CANT_OVERWRITE_ASSIGNMENT([NotNull] object arg0)
		{ return RC.GetStr("DATA_TRANS_CANT_OVERWRITE_ASSIGNMENT", arg0); }

		[NotNull]
		public static string DATA_TRANS_CHECKED_OUT_NOT_ALLOW { get { return RC.GetStr("DATA_TRANS_CHECKED_OUT_NOT_ALLOW"); } }

		[NotNull]
		public static string DATA_TRANS_CLAIM_REP_EST { get { return RC.GetStr("DATA_TRANS_CLAIM_REP_EST"); } }

		[NotNull]
		public static string DATA_TRANS_CLAIM_REP_EST_PLURAL { get { return RC.GetStr("DATA_TRANS_CLAIM_REP_EST_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_CO_HEADER { get { return RC.GetStr("DATA_TRANS_CO_HEADER"); } }

		[NotNull]
		public static string DATA_TRANS_CO_HEADER_PLURAL { get { return RC.GetStr("DATA_TRANS_CO_HEADER_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_COLLABORATE_NOT_ALLOW { get { return RC.GetStr("DATA_TRANS_COLLABORATE_NOT_ALLOW"); } }

		[NotNull]
		public static string DATA_TRANS_COMPANY { get { return RC.GetStr("DATA_TRANS_COMPANY"); } }

		[NotNull]
		public static string DATA_TRANS_COMPANY_PLURAL { get { return RC.GetStr("DATA_TRANS_COMPANY_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_COMPLETED_NOT_ALLOW { get { return RC.GetStr("DATA_TRANS_COMPLETED_NOT_ALLOW"); } }

		[NotNull]
		public static string DATA_TRANS_CONTACT { get { return RC.GetStr("DATA_TRANS_CONTACT"); } }

		[NotNull]
		public static string DATA_TRANS_CONTACT_PLURAL { get { return RC.GetStr("DATA_TRANS_CONTACT_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_CONTRACTOR { get { return RC.GetStr("DATA_TRANS_CONTRACTOR"); } }

		[NotNull]
		public static string DATA_TRANS_CONTRACTOR_PLURAL { get { return RC.GetStr("DATA_TRANS_CONTRACTOR_PLURAL"); } }

		/// <summary>
		/// The single argument goes straight through with no check or conversion here. For example,
		/// passing a path string yields RC.GetStr("DATA_TRANS_COULD_NOT_FIND_FILE", path).
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_COULD_NOT_FIND_FILE([NotNull] object arg0)
		{ return RC.GetStr("DATA_TRANS_COULD_NOT_FIND_FILE", arg0); }

		[NotNull]
		public static string DATA_TRANS_COVERAGE { get { return RC.GetStr("DATA_TRANS_COVERAGE"); } }

		[NotNull]
		public static string DATA_TRANS_COVERAGE_PLURAL { get { return RC.GetStr("DATA_TRANS_COVERAGE_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_DATA_TRANSFER { get { return RC.GetStr("DATA_TRANS_DATA_TRANSFER"); } }

		[NotNull]
		public static string DATA_TRANS_DRIVE_NOT_READY { get { return RC.GetStr("DATA_TRANS_DRIVE_NOT_READY"); } }

		/// <summary>
		/// EBRCB is used as it stands in both this key and its _PLURAL twin, and again in
		/// DATA_TRANS_OVERWRITE_EBRCB below. Those are three distinct keys.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_EBRCB { get { return RC.GetStr("DATA_TRANS_EBRCB"); } }

		[NotNull]
		public static string DATA_TRANS_EBRCB_PLURAL { get { return RC.GetStr("DATA_TRANS_EBRCB_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_EMPTY_PATH { get { return RC.GetStr("DATA_TRANS_EMPTY_PATH"); } }

		[NotNull]
		public static string DATA_TRANS_EST_ASSIGN { get { return RC.GetStr("DATA_TRANS_EST_ASSIGN"); } }

		[NotNull]
		public static string DATA_TRANS_EST_ASSIGN_PLURAL { get { return RC.GetStr("DATA_TRANS_EST_ASSIGN_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_ESTIMATOR { get { return RC.GetStr("DATA_TRANS_ESTIMATOR"); } }

		[NotNull]
		public static string DATA_TRANS_ESTIMATOR_PLURAL { get { return RC.GetStr("DATA_TRANS_ESTIMATOR_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_GO_OR_CANCEL_MSG { get { return RC.GetStr("DATA_TRANS_GO_OR_CANCEL_MSG"); } }

		[NotNull]
		public static string DATA_TRANS_GO_TO_OUTBOX_MSG { get { return RC.GetStr("DATA_TRANS_GO_TO_OUTBOX_MSG"); } }

		[NotNull]
		public static string DATA_TRANS_GROUP_CODE { get { return RC.GetStr("DATA_TRANS_GROUP_CODE"); } }

		[NotNull]
		public static string DATA_TRANS_GROUP_CODE_PLURAL { get { return RC.GetStr("DATA_TRANS_GROUP_CODE_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_INCOMPLETE_PL_INFO { get { return RC.GetStr("DATA_TRANS_INCOMPLETE_PL_INFO"); } }

		[NotNull]
		public static string DATA_TRANS_INS_REF { get { return RC.GetStr("DATA_TRANS_INS_REF"); } }

		[NotNull]
		public static string DATA_TRANS_INS_REF_PLURAL { get { return RC.GetStr("DATA_TRANS_INS_REF_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_INSERT_ANOTHER_DISK { get { return RC.GetStr("DATA_TRANS_INSERT_ANOTHER_DISK"); } }

		[NotNull]
		public static string DATA_TRANS_INVALID_NAME { get { return RC.GetStr("DATA_TRANS_INVALID_NAME"); } }

		[NotNull]
		public static string DATA_TRANS_INVALID_PATH { get { return RC.GetStr("DATA_TRANS_INVALID_PATH"); } }

		/// <summary>
		/// DATA_TRANS_ITEM_IN_USE takes one value and DATA_TRANS_ITEM_IN_USE_BY takes two. They are
		/// separately named members rather than overloads, so a call with the wrong number of
		/// arguments fails to compile instead of binding to the other key.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_ITEM_IN_USE([NotNull] object arg0) { return RC.GetStr("DATA_TRANS_ITEM_IN_USE", arg0); }

		/// <summary>
		/// The two values are forwarded as arg0 then arg1. Calling DATA_TRANS_ITEM_IN_USE_BY(x, y)
		/// produces RC.GetStr("DATA_TRANS_ITEM_IN_USE_BY", x, y), so their order at the call site
		/// must match what the entry expects.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_ITEM_IN_USE_BY([NotNull] object arg0, [NotNull] object arg1)
		{ return RC.GetStr("DATA_TRANS_ITEM_IN_USE_BY", arg0, arg1); }

		[NotNull]
		public static string DATA_TRANS_LIMIT { get { return RC.GetStr("DATA_TRANS_LIMIT"); } }

		[NotNull]
		public static string DATA_TRANS_LIMIT_PLURAL { get { return RC.GetStr("DATA_TRANS_LIMIT_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_LOCAL { get { return RC.GetStr("DATA_TRANS_LOCAL"); } }

		[NotNull]
		public static string DATA_TRANS_MACRO { get { return RC.GetStr("DATA_TRANS_MACRO"); } }

		[NotNull]
		public static string DATA_TRANS_MACRO_PLURAL { get { return RC.GetStr("DATA_TRANS_MACRO_PLURAL"); } }

		/// <summary>
		/// MOS has four related keys: MOS, MOS_PLURAL, MOS_SINGLE and MOS_SINGLE_PLURAL. Each is
		/// fetched on its own, and the MS group below repeats the same four-way split.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_MOS { get { return RC.GetStr("DATA_TRANS_MOS"); } }

		[NotNull]
		public static string DATA_TRANS_MOS_PLURAL { get { return RC.GetStr("DATA_TRANS_MOS_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_MOS_SINGLE { get { return RC.GetStr("DATA_TRANS_MOS_SINGLE"); } }

		[NotNull]
		public static string DATA_TRANS_MOS_SINGLE_PLURAL { get { return RC.GetStr("DATA_TRANS_MOS_SINGLE_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_MS { get { return RC.GetStr("DATA_TRANS_MS"); } }

		[NotNull]
		public static string DATA_TRANS_MS_PLURAL { get { return RC.GetStr("DATA_TRANS_MS_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_MS_SINGLE { get { return RC.GetStr("DATA_TRANS_MS_SINGLE"); } }

		[NotNull]
		public static string DATA_TRANS_MS_SINGLE_PLURAL { get { return RC.GetStr("DATA_TRANS_MS_SINGLE_PLURAL"); } }

		/// <summary>
		/// DATA_TRANS_MULT has no _PLURAL twin, unlike most neighbours in this group. It is a plain
		/// single-key property.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_MULT { get { return RC.GetStr("DATA_TRANS_MULT"); } }

		[NotNull]
		public static string DATA_TRANS_NO_ITEMS_SELECTED { get { return RC.GetStr("DATA_TRANS_NO_ITEMS_SELECTED"); } }

		[NotNull]
		public static string DATA_TRANS_NO_PERMISSION { get { return RC.GetStr("DATA_TRANS_NO_PERMISSION"); } }

		[NotNull]
		public static string DATA_TRANS_NO_PL_SELECTED { get { return RC.GetStr("DATA_TRANS_NO_PL_SELECTED"); } }

		/// <summary>
		/// This and DATA_TRANS_ONLY_READ_ONLY_PL_TO_VELMERO_ADDR share a suffix and a one-argument
		/// shape but use distinct keys. Exchanging one method name for the other compiles and
		/// passes the same argument to a different entry.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_NON_PROFILE_PL_TO_VELMERO_ADDR([NotNull] object arg0)
		{ return RC.GetStr("DATA_TRANS_NON_PROFILE_PL_TO_VELMERO_ADDR", arg0); }

		[NotNull]
		public static string DATA_TRANS_NOTE_TEMPLATE { get { return RC.GetStr("DATA_TRANS_NOTE_TEMPLATE"); } }

		[NotNull]
		public static string DATA_TRANS_NOTE_TEMPLATE_PLURAL { get { return RC.GetStr("DATA_TRANS_NOTE_TEMPLATE_PLURAL"); } }

		[NotNull]
		public static string DATA_TRANS_ONLY_READ_ONLY_PL_TO_VELMERO_ADDR([NotNull] object arg0)
		{ return RC.GetStr("DATA_TRANS_ONLY_READ_ONLY_PL_TO_VELMERO_ADDR", arg0); }

		/// <summary>
		/// The nine DATA_TRANS_OVERWRITE_ properties (COVERAGE, EBRCB, GRP_CODE, LIMIT, MOS,
		/// PRC_NOTE, TAG, TOL and UNIT_TYPE) take no arguments.
		/// DATA_TRANS_CANT_OVERWRITE_ASSIGNMENT, by contrast, is a method that needs one value.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_OVERWRITE_COVERAGE { get { return RC.GetStr("DATA_TRANS_OVERWRITE_COVERAGE"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_EBRCB { get { return RC.GetStr("DATA_TRANS_OVERWRITE_EBRCB"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_GRP_CODE { get { return RC.GetStr("DATA_TRANS_OVERWRITE_GRP_CODE"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_LIMIT { get { return RC.GetStr("DATA_TRANS_OVERWRITE_LIMIT"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_MOS { get { return RC.GetStr("DATA_TRANS_OVERWRITE_MOS"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_PRC_NOTE { get { return RC.GetStr("DATA_TRANS_OVERWRITE_PRC_NOTE"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_TAG { get { return RC.GetStr("DATA_TRANS_OVERWRITE_TAG"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_TOL { get { return RC.GetStr("DATA_TRANS_OVERWRITE_TOL"); } }

		[NotNull]
		public static string DATA_TRANS_OVERWRITE_UNIT_TYPE { get { return RC.GetStr("DATA_TRANS_OVERWRITE_UNIT_TYPE"); } }

		/// <summary>
		/// This is another plain property with no arguments. Its key literal must stay identical to
		/// the name to keep the naming convention that the rest of the class follows.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PARTIAL_PROJECT_NOT_ALLOW { get { return RC.GetStr("DATA_TRANS_PARTIAL_PROJECT_NOT_ALLOW"); } }

		[NotNull]
		public static string DATA_TRANS_PL { get { return RC.GetStr("DATA_TRANS_PL"); } }

		/// <summary>
		/// The last pair follows the same singular and _PLURAL split. DATA_TRANS_PL_FILTER and
		/// DATA_TRANS_PL_FILTER_PLURAL are independent lookups, and the caller decides which to
		/// read.
		/// </summary>
		[NotNull]
		public static string DATA_TRANS_PL_FILTER { get { return RC.GetStr("DATA_TRANS_PL_FILTER"); } }

		[NotNull]
		public static string DATA_TRANS_PL_FILTER_PLURAL { get { return RC.GetStr("DATA_TRANS_PL_FILTER_PLURAL"); } }
	}
}
