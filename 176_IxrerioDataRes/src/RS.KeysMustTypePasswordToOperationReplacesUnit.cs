/*
 * Exposes a fixed set of text resources as static members of RS, each tied to a string key that is
 * handed to RC.GetStr. Entries that need no caller data are read-only properties that call
 * RC.GetStr with only the key. Entries that need caller data are methods that pass the key
 * followed by their arguments in declaration order. The class keeps no state, so every read or
 * call goes straight to RC.GetStr and nothing is cached here. The quoted key literal, not the
 * member name, decides what is looked up, and in two members the two differ.
 */
#region Using Directives

using Core.Sys;

#endregion

namespace Ixrerio.Data.Res
{
  public static partial class RS
  {
		/// <summary>
		/// The NotNull attribute on each member marks the returned string as not null, but the
		/// getter adds no check of its own, so that promise rests on RC.GetStr. Keys are written as
		/// literals rather than derived from the member name. Renaming a property therefore leaves
		/// its lookup unchanged, while editing the literal changes it.
		/// </summary>
		[NotNull]
    public static string MUST_TYPE_PASSWORD { get { return RC.GetStr("MUST_TYPE_PASSWORD"); } }
		[NotNull]
    public static string MUST_USER_TYPE_LOGIN_CREDENTIALS { get { return RC.GetStr("MUST_USER_TYPE_LOGIN_CREDENTIALS"); } }
		/// <summary>
		/// The key literal is spelled exactly like the property name, MUTLI included. The letters
		/// inside the quotes are what get looked up, regardless of how the identifier is spelled.
		/// </summary>
		[NotNull]
    public static string MUTLI_JOBS_PER_DAY { get { return RC.GetStr("MUTLI_JOBS_PER_DAY"); } }
		[NotNull]
    public static string MW_EXTERIOR { get { return RC.GetStr("MW_EXTERIOR"); } }
		[NotNull]
    public static string MYSTERIOUS_REFERRAL_PROBLEM { get { return RC.GetStr("MYSTERIOUS_REFERRAL_PROBLEM"); } }
		[NotNull]
    public static string NAME { get { return RC.GetStr("NAME"); } }
		[NotNull]
    public static string NAME_CANNOT_BE_EMPTY { get { return RC.GetStr("NAME_CANNOT_BE_EMPTY"); } }
		[NotNull]
    public static string NAME_EAGLEVIEW { get { return RC.GetStr("NAME_EAGLEVIEW"); } }
		[NotNull]
    public static string NAME_EXCEED_MAX_LEN { get { return RC.GetStr("NAME_EXCEED_MAX_LEN"); } }
		[NotNull]
    public static string NAME_GEO_ESTIMATOR { get { return RC.GetStr("NAME_GEO_ESTIMATOR"); } }
		[NotNull]
    public static string NARRATIVE_REPORT { get { return RC.GetStr("NARRATIVE_REPORT"); } }
		[NotNull]
    public static string NARRATIVE_REPORT_ADJ_FILE_NO { get { return RC.GetStr("NARRATIVE_REPORT_ADJ_FILE_NO"); } }
		[NotNull]
    public static string NARRATIVE_SECTION_NOTES { get { return RC.GetStr("NARRATIVE_SECTION_NOTES"); } }
		/// <summary>
		/// This is the first method-style entry. NARRATIVE_SECTION_TEXT(x) becomes
		/// RC.GetStr("NARRATIVE_SECTION_TEXT", x), with x placed right after the key. Its parameter
		/// carries NotNull, which only declares intent; nothing here rejects a null argument before
		/// the call.
		/// </summary>
		[NotNull]
    public static string NARRATIVE_SECTION_TEXT([NotNull] object arg0) { return RC.GetStr("NARRATIVE_SECTION_TEXT", arg0); }
		/// <summary>
		/// NAV_TT_PRINT sits before the NAVIGATOR entries. A member's position in the class has no
		/// effect on lookup; only its literal key does.
		/// </summary>
		[NotNull]
    public static string NAV_TT_PRINT { get { return RC.GetStr("NAV_TT_PRINT"); } }
		[NotNull]
    public static string NAVIGATOR_LINE_ITEM_ENTRY { get { return RC.GetStr("NAVIGATOR_LINE_ITEM_ENTRY"); } }
		[NotNull]
    public static string NAVIGATOR_QUICK_ENTRY { get { return RC.GetStr("NAVIGATOR_QUICK_ENTRY"); } }
		[NotNull]
    public static string NEED_ESTIMATOR_EMAIL { get { return RC.GetStr("NEED_ESTIMATOR_EMAIL"); } }
		[NotNull]
    public static string NEED_ESTIMATOR_NAME { get { return RC.GetStr("NEED_ESTIMATOR_NAME"); } }
		[NotNull]
    public static string NEED_ESTIMATOR_PHONE { get { return RC.GetStr("NEED_ESTIMATOR_PHONE"); } }
		[NotNull]
    public static string NEED_VALIDATE_FENDANEX_ID_EMAIL { get { return RC.GetStr("NEED_VALIDATE_FENDANEX_ID_EMAIL"); } }
		[NotNull]
    public static string NET_ADDR_CLAIM_REP { get { return RC.GetStr("NET_ADDR_CLAIM_REP"); } }
		[NotNull]
    public static string NET_ADDR_GROUP { get { return RC.GetStr("NET_ADDR_GROUP"); } }
		[NotNull]
    public static string NET_ADDR_MEMBER { get { return RC.GetStr("NET_ADDR_MEMBER"); } }
		[NotNull]
    public static string NET_CHANGE { get { return RC.GetStr("NET_CHANGE"); } }
		[NotNull]
    public static string NEVER { get { return RC.GetStr("NEVER"); } }
		[NotNull]
    public static string NEW_GRP { get { return RC.GetStr("NEW_GRP"); } }
		[NotNull]
    public static string NEW_LABOR_MINIMUM { get { return RC.GetStr("NEW_LABOR_MINIMUM"); } }
		[NotNull]
    public static string NEW_PROJECT_FROM_SCOPE { get { return RC.GetStr("NEW_PROJECT_FROM_SCOPE"); } }
		[NotNull]
    public static string NEW_PROJECT_LABEL_COMPANY_TYPE { get { return RC.GetStr("NEW_PROJECT_LABEL_COMPANY_TYPE"); } }
		/// <summary>
		/// The doubled LABEL in this name is mirrored in its key, so both read
		/// NEW_PROJECT_LABEL_LABEL_COLOR, and callers must use the name as it stands.
		/// </summary>
		[NotNull]
    public static string NEW_PROJECT_LABEL_LABEL_COLOR { get { return RC.GetStr("NEW_PROJECT_LABEL_LABEL_COLOR"); } }
		[NotNull]
    public static string NEW_PROJECT_LABEL_PROFILE { get { return RC.GetStr("NEW_PROJECT_LABEL_PROFILE"); } }
		[NotNull]
    public static string NEW_PROJECT_LABEL_PROJECT { get { return RC.GetStr("NEW_PROJECT_LABEL_PROJECT"); } }
		[NotNull]
    public static string NEW_PROJECT_LABEL_PROJECT_TYPE { get { return RC.GetStr("NEW_PROJECT_LABEL_PROJECT_TYPE"); } }
		[NotNull]
    public static string NEW_PROJECT_PROJECT_EMPTY { get { return RC.GetStr("NEW_PROJECT_PROJECT_EMPTY"); } }
		/// <summary>
		/// This entry and the following NEW_PROJECT_SELECTED entries through VALUATION_TYPE share
		/// one prefix and suffix, but each is its own literal key. Adding another selection type
		/// means adding a new property with its own literal, since nothing composes these keys at
		/// run time.
		/// </summary>
		[NotNull]
    public static string NEW_PROJECT_SELECTED_BASE_SERVICE_CHARGE_TYPE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_BASE_SERVICE_CHARGE_TYPE_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_COMPANY_TYPE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_COMPANY_TYPE_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_LABOR_COST_MODEL_TYPE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_LABOR_COST_MODEL_TYPE_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_LABOR_EFFICIENCY_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_LABOR_EFFICIENCY_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_PROFILE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_PROFILE_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_PROJECT_TYPE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_PROJECT_TYPE_NULL"); } }
		[NotNull]
    public static string NEW_PROJECT_SELECTED_VALUATION_TYPE_NULL { get { return RC.GetStr("NEW_PROJECT_SELECTED_VALUATION_TYPE_NULL"); } }
		[NotNull]
    public static string NEW_REGION { get { return RC.GetStr("NEW_REGION"); } }
		[NotNull]
    public static string NEWEL_HEIGHT { get { return RC.GetStr("NEWEL_HEIGHT"); } }
		[NotNull]
    public static string NEWELS { get { return RC.GetStr("NEWELS"); } }
		/// <summary>
		/// Takes three arguments and forwards them in declaration order: NEWER_SU_VERSION(a, b, c)
		/// calls RC.GetStr("NEWER_SU_VERSION", a, b, c). All three are typed object, so the
		/// compiler cannot catch swapped arguments at a call site. Reordering the parameters here
		/// would silently change which value sits in each position.
		/// </summary>
		[NotNull]
    public static string NEWER_SU_VERSION([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("NEWER_SU_VERSION", arg0, arg1, arg2); }
		[NotNull]
    public static string NEXT { get { return RC.GetStr("NEXT"); } }
		[NotNull]
    public static string NEXTAG { get { return RC.GetStr("NEXTAG"); } }
		[NotNull]
    public static string NEXTAG_AVAILABILITY_PRICING_DISCLAIMER { get { return RC.GetStr("NEXTAG_AVAILABILITY_PRICING_DISCLAIMER"); } }
		[NotNull]
    public static string NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT { get { return RC.GetStr("NFIP_FEE_TYPE_ERRONEOUS_ASSIGNMENT"); } }
		[NotNull]
    public static string NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT { get { return RC.GetStr("NFIP_FEE_TYPE_CLOSED_WITHOUT_PAYMENT"); } }
		[NotNull]
    public static string NINE { get { return RC.GetStr("NINE"); } }
		[NotNull]
    public static string NO { get { return RC.GetStr("NO"); } }
		[NotNull]
    public static string NO_COMP_HEAD { get { return RC.GetStr("NO_COMP_HEAD"); } }
		[NotNull]
    public static string NO_CONTENTS_ITEMS_IN_ESTIMATE { get { return RC.GetStr("NO_CONTENTS_ITEMS_IN_ESTIMATE"); } }
		[NotNull]
    public static string NO_ESTIMATES_TO_COMPARE { get { return RC.GetStr("NO_ESTIMATES_TO_COMPARE"); } }
		[NotNull]
    public static string NO_FACTOR_WITH_ADD_UPGRADE { get { return RC.GetStr("NO_FACTOR_WITH_ADD_UPGRADE"); } }
		[NotNull]
    public static string NO_FILE_SELECTED_LOWER { get { return RC.GetStr("NO_FILE_SELECTED_LOWER"); } }
		[NotNull]
    public static string NO_FILTER_APPLIED { get { return RC.GetStr("NO_FILTER_APPLIED"); } }
		[NotNull]
    public static string NO_FILTER_TEXT { get { return RC.GetStr("NO_FILTER_TEXT"); } }
		[NotNull]
    public static string NO_INSTALLED_PROFILES_ALLOWED_ON_NEWER_VERSION { get { return RC.GetStr("NO_INSTALLED_PROFILES_ALLOWED_ON_NEWER_VERSION"); } }
		[NotNull]
    public static string NO_INSTANCE_ASSOCIATED { get { return RC.GetStr("NO_INSTANCE_ASSOCIATED"); } }
		[NotNull]
    public static string NO_INSURABLE_DAMAGE { get { return RC.GetStr("NO_INSURABLE_DAMAGE"); } }
		[NotNull]
    public static string NO_ITEMS_IN_SELECTION { get { return RC.GetStr("NO_ITEMS_IN_SELECTION"); } }
		[NotNull]
    public static string NO_ITEMS_TO_REPRICE { get { return RC.GetStr("NO_ITEMS_TO_REPRICE"); } }
		[NotNull]
    public static string NO_JEWELRY_ITEMS_IN_ESTIMATE { get { return RC.GetStr("NO_JEWELRY_ITEMS_IN_ESTIMATE"); } }
		[NotNull]
    public static string NO_LIFE_EXP { get { return RC.GetStr("NO_LIFE_EXP"); } }
		[NotNull]
    public static string NO_MOBILE_CONFIGURATION { get { return RC.GetStr("NO_MOBILE_CONFIGURATION"); } }
		/// <summary>
		/// This is a method rather than a property because the lookup takes one argument. For
		/// NO_PRICELISTS_DOWNLOADED_FOR_ZIP(z), the value z follows the key as the single extra
		/// argument.
		/// </summary>
		[NotNull]
    public static string NO_PRICELISTS_DOWNLOADED_FOR_ZIP([NotNull] object arg0) { return RC.GetStr("NO_PRICELISTS_DOWNLOADED_FOR_ZIP", arg0); }
		[NotNull]
    public static string NO_PROBLEMS_NO_ROOF_REQUEST { get { return RC.GetStr("NO_PROBLEMS_NO_ROOF_REQUEST"); } }
		/// <summary>
		/// NO_PROFILES_FOR_THIS_VERSION and the next entry each take one argument. Unlike their
		/// neighbouring properties, they need call syntax with a value.
		/// </summary>
		[NotNull]
    public static string NO_PROFILES_FOR_THIS_VERSION([NotNull] object arg0) { return RC.GetStr("NO_PROFILES_FOR_THIS_VERSION", arg0); }
		[NotNull]
    public static string NO_PROFILES_MAY_WANT_TO_UNINSTALL([NotNull] object arg0) { return RC.GetStr("NO_PROFILES_MAY_WANT_TO_UNINSTALL", arg0); }
		[NotNull]
    public static string NO_PROFILES_TO_PUBLISH { get { return RC.GetStr("NO_PROFILES_TO_PUBLISH"); } }
		[NotNull]
    public static string NO_PROJS_RETRIEVED { get { return RC.GetStr("NO_PROJS_RETRIEVED"); } }
		[NotNull]
    public static string NO_REFERRAL_RULES_FOR_PROVIDER([NotNull] object arg0) { return RC.GetStr("NO_REFERRAL_RULES_FOR_PROVIDER", arg0); }
		/// <summary>
		/// This two-argument entry is separate from the one-argument NO_REFERRAL_RULES_FOR_PROVIDER
		/// above, with its own key. Calling one never reaches the other, and here arg0 then arg1
		/// follow the key in that order.
		/// </summary>
		[NotNull]
    public static string NO_REFERRAL_RULES_FOR_PROVIDER_ON_EST([NotNull] object arg0, [NotNull] object arg1) { return RC.GetStr("NO_REFERRAL_RULES_FOR_PROVIDER_ON_EST", arg0, arg1); }
		[NotNull]
    public static string NO_RESULTS_RETURNED { get { return RC.GetStr("NO_RESULTS_RETURNED"); } }
		[NotNull]
    public static string NO_ROOF_REQUEST { get { return RC.GetStr("NO_ROOF_REQUEST"); } }
		[NotNull]
    public static string NO_ROOF_REQUESTS { get { return RC.GetStr("NO_ROOF_REQUESTS"); } }
		[NotNull]
    public static string NO_SCENARIO { get { return RC.GetStr("NO_SCENARIO"); } }
		[NotNull]
    public static string NO_SEWER_BACKUP { get { return RC.GetStr("NO_SEWER_BACKUP"); } }
		[NotNull]
    public static string NO_SKETCH { get { return RC.GetStr("NO_SKETCH"); } }
		[NotNull]
    public static string NO_SNAPSHOTS_TO_COMPARE { get { return RC.GetStr("NO_SNAPSHOTS_TO_COMPARE"); } }
		[NotNull]
    public static string NO_SPECIFIC_PROFILE { get { return RC.GetStr("NO_SPECIFIC_PROFILE"); } }
		[NotNull]
    public static string NO_STATEMENT { get { return RC.GetStr("NO_STATEMENT"); } }
		[NotNull]
    public static string NO_SUBLIMIT { get { return RC.GetStr("NO_SUBLIMIT"); } }
		[NotNull]
    public static string NO_TEMPLATE_AVAILABLE { get { return RC.GetStr("NO_TEMPLATE_AVAILABLE"); } }
		[NotNull]
    public static string NO_UPDATE_INFORMATION_DOWNLOADED { get { return RC.GetStr("NO_UPDATE_INFORMATION_DOWNLOADED"); } }
		[NotNull]
    public static string NO_UPGRADE_WITH_FACTOR { get { return RC.GetStr("NO_UPGRADE_WITH_FACTOR"); } }
		[NotNull]
    public static string NO_XCMIL_FROM_LOAD_FROM_DISK { get { return RC.GetStr("NO_XCMIL_FROM_LOAD_FROM_DISK"); } }
		[NotNull]
    public static string NON_CONSECUTIVE_UPDATES_DETECTED { get { return RC.GetStr("NON_CONSECUTIVE_UPDATES_DETECTED"); } }
		[NotNull]
    public static string NON_TEST_ECS_WONT_WORK { get { return RC.GetStr("NON_TEST_ECS_WONT_WORK"); } }
		/// <summary>
		/// The key contains a hyphen, NON-BEARING, which a C# identifier cannot hold, so the
		/// property name uses an underscore instead. Searching resource keys for the property name
		/// will not find this entry.
		/// </summary>
		[NotNull]
    public static string NON_BEARING { get { return RC.GetStr("NON-BEARING"); } }
		[NotNull]
    public static string NONE { get { return RC.GetStr("NONE"); } }
		[NotNull]
    public static string NONE_CURRENT { get { return RC.GetStr("NONE_CURRENT"); } }
		[NotNull]
    public static string NONRECOVERABLE { get { return RC.GetStr("NONRECOVERABLE"); } }
		/// <summary>
		/// Uses the same hyphen-to-underscore mapping as NON_BEARING: the property
		/// NON_TREATED_LUMBER looks up NON-TREATED_LUMBER. NON_TEST_ECS_WONT_WORK above, by
		/// contrast, keeps underscores in both name and key.
		/// </summary>
		[NotNull]
    public static string NON_TREATED_LUMBER { get { return RC.GetStr("NON-TREATED_LUMBER"); } }
		[NotNull]
    public static string NOT_ALL_INFO_SEEN { get { return RC.GetStr("NOT_ALL_INFO_SEEN"); } }
		/// <summary>
		/// NOT_AN_ASSIGNMENT and the next entry, NOT_ASSIGNMENT, are distinct keys with no link
		/// between them in this code, so each must be kept and edited on its own.
		/// </summary>
		[NotNull]
    public static string NOT_AN_ASSIGNMENT { get { return RC.GetStr("NOT_AN_ASSIGNMENT"); } }
		[NotNull]
    public static string NOT_ASSIGNMENT { get { return RC.GetStr("NOT_ASSIGNMENT"); } }
		[NotNull]
    public static string NOT_ATTACHED { get { return RC.GetStr("NOT_ATTACHED"); } }
		[NotNull]
    public static string NOT_REGISTERED_WITH_XACTNET { get { return RC.GetStr("NOT_REGISTERED_WITH_XACTNET"); } }
		[NotNull]
    public static string NOT_RESTRICTED { get { return RC.GetStr("NOT_RESTRICTED"); } }
		[NotNull]
    public static string NOT_TAXABLE { get { return RC.GetStr("NOT_TAXABLE"); } }
		[NotNull]
    public static string NOTE_ATTACHED_IMAGE { get { return RC.GetStr("NOTE_ATTACHED_IMAGE"); } }
		[NotNull]
    public static string NOTE_ATTACHED_SOUND { get { return RC.GetStr("NOTE_ATTACHED_SOUND"); } }
		[NotNull]
    public static string NOTE_EMPTY_IMAGE_NOTE { get { return RC.GetStr("NOTE_EMPTY_IMAGE_NOTE"); } }
		[NotNull]
    public static string NOTE_EMPTY_NOTE { get { return RC.GetStr("NOTE_EMPTY_NOTE"); } }
		[NotNull]
    public static string NOTE_EMPTY_SOUND_NOTE { get { return RC.GetStr("NOTE_EMPTY_SOUND_NOTE"); } }
		[NotNull]
    public static string NOTE_FIELD_IS_EMPTY { get { return RC.GetStr("NOTE_FIELD_IS_EMPTY"); } }
		[NotNull]
    public static string NOTE_INSTRUCTION_FOR_ROOF_MSR_REQ { get { return RC.GetStr("NOTE_INSTRUCTION_FOR_ROOF_MSR_REQ"); } }
		[NotNull]
    public static string NOTE_TYPE_SOUND { get { return RC.GetStr("NOTE_TYPE_SOUND"); } }
		[NotNull]
    public static string NOTES { get { return RC.GetStr("NOTES"); } }
		[NotNull]
    public static string NOTICE_OF_LOSS { get { return RC.GetStr("NOTICE_OF_LOSS"); } }
		[NotNull]
    public static string NUM2_PINE { get { return RC.GetStr("NUM2_PINE"); } }
		[NotNull]
    public static string NUMBER_OF_BALUSTERS { get { return RC.GetStr("NUMBER_OF_BALUSTERS"); } }
		[NotNull]
    public static string NUMBER_OF_FITTINGS { get { return RC.GetStr("NUMBER_OF_FITTINGS"); } }
		[NotNull]
    public static string NUMBER_OF_LINE_ITEMS_ASSIGNED { get { return RC.GetStr("NUMBER_OF_LINE_ITEMS_ASSIGNED"); } }
		[NotNull]
    public static string NUMBER_OF_NEWELS { get { return RC.GetStr("NUMBER_OF_NEWELS"); } }
		[NotNull]
    public static string NUMBER_OF_SQUARES { get { return RC.GetStr("NUMBER_OF_SQUARES"); } }
		[NotNull]
    public static string NUMBER_OF_STRINGERS { get { return RC.GetStr("NUMBER_OF_STRINGERS"); } }
		[NotNull]
    public static string OCCUPIED_FLOOR_BASEMENT { get { return RC.GetStr("OCCUPIED_FLOOR_BASEMENT"); } }
		[NotNull]
    public static string OCCUPIED_FLOOR_FIRST { get { return RC.GetStr("OCCUPIED_FLOOR_FIRST"); } }
		[NotNull]
    public static string OCCUPIED_FLOOR_SECOND_UP { get { return RC.GetStr("OCCUPIED_FLOOR_SECOND_UP"); } }
		[NotNull]
    public static string OF { get { return RC.GetStr("OF"); } }
		/// <summary>
		/// Several OFFICE entries are one-argument methods, while OFFICE_FINAL_RPT_FAILED and
		/// OFFICE_TOKEN_INSERTION_FAILURE are properties with no argument. Whether a member takes
		/// an argument is fixed per key. Turning a property into a method breaks every caller that
		/// reads it without parentheses, and the reverse breaks every caller that passes a value.
		/// </summary>
		[NotNull]
    public static string OFFICE_DEFAULT_DOCUMENT_PATH_FAILURE([NotNull] object arg0) { return RC.GetStr("OFFICE_DEFAULT_DOCUMENT_PATH_FAILURE", arg0); }
		[NotNull]
    public static string OFFICE_EXCEL_ERROR([NotNull] object arg0) { return RC.GetStr("OFFICE_EXCEL_ERROR", arg0); }
		[NotNull]
    public static string OFFICE_EXCEL_ERROR_PROTECTED([NotNull] object arg0) { return RC.GetStr("OFFICE_EXCEL_ERROR_PROTECTED", arg0); }
		[NotNull]
    public static string OFFICE_FINAL_RPT_FAILED { get { return RC.GetStr("OFFICE_FINAL_RPT_FAILED"); } }
		[NotNull]
    public static string OFFICE_TOKEN_INSERTION_FAILURE { get { return RC.GetStr("OFFICE_TOKEN_INSERTION_FAILURE"); } }
		[NotNull]
    public static string OFFICE_WORD_ERROR([NotNull] object arg0) { return RC.GetStr("OFFICE_WORD_ERROR", arg0); }
		[NotNull]
    public static string OFFICE_WORD_ERROR_PROTECTED([NotNull] object arg0) { return RC.GetStr("OFFICE_WORD_ERROR_PROTECTED", arg0); }
		[NotNull]
    public static string OLD_COVERAGE { get { return RC.GetStr("OLD_COVERAGE"); } }
		[NotNull]
    public static string OLD_LABOR_MINIMUM { get { return RC.GetStr("OLD_LABOR_MINIMUM"); } }
		[NotNull]
    public static string OLD_QR_ASSIGNMENT { get { return RC.GetStr("OLD_QR_ASSIGNMENT"); } }
		[NotNull]
    public static string ONE { get { return RC.GetStr("ONE"); } }
		/// <summary>
		/// Digits and words in names such as ONE_4TH_EQ_1 pass into the key unchanged. No part of
		/// the name is parsed or computed; the whole literal is the lookup.
		/// </summary>
		[NotNull]
    public static string ONE_4TH_EQ_1 { get { return RC.GetStr("ONE_4TH_EQ_1"); } }
		[NotNull]
    public static string ONE_8TH_EQ_1 { get { return RC.GetStr("ONE_8TH_EQ_1"); } }
		[NotNull]
    public static string ONE_EQ_1 { get { return RC.GetStr("ONE_EQ_1"); } }
		[NotNull]
    public static string ONE_HALF_EQ_1 { get { return RC.GetStr("ONE_HALF_EQ_1"); } }
		[NotNull]
    public static string ONLINE_LOG_OUT { get { return RC.GetStr("ONLINE_LOG_OUT"); } }
		[NotNull]
    public static string ONLINE_TRAINING_CENTER { get { return RC.GetStr("ONLINE_TRAINING_CENTER"); } }
		[NotNull]
    public static string ONLINE_TRAINING_CENTER_LOADING { get { return RC.GetStr("ONLINE_TRAINING_CENTER_LOADING"); } }
		[NotNull]
    public static string ONLINE_XACTCONTENTS { get { return RC.GetStr("ONLINE_XACTCONTENTS"); } }
		/// <summary>
		/// OPACITY_DESCRIPTION is a separate key from OPACITY rather than OPACITY plus a suffix
		/// applied at run time. Each read makes its own RC.GetStr call.
		/// </summary>
		[NotNull]
    public static string OPACITY { get { return RC.GetStr("OPACITY"); } }
		[NotNull]
    public static string OPACITY_DESCRIPTION { get { return RC.GetStr("OPACITY_DESCRIPTION"); } }
		[NotNull]
    public static string OPEN_ALL { get { return RC.GetStr("OPEN_ALL"); } }
		[NotNull]
    public static string OPEN_COPY { get { return RC.GetStr("OPEN_COPY"); } }
		[NotNull]
    public static string OPEN_EXISTING_PROJECT { get { return RC.GetStr("OPEN_EXISTING_PROJECT"); } }
		[NotNull]
    public static string OPEN_LOG_FILE_QUESTION { get { return RC.GetStr("OPEN_LOG_FILE_QUESTION"); } }
		[NotNull]
    public static string OPEN_READ_ONLY { get { return RC.GetStr("OPEN_READ_ONLY"); } }
		[NotNull]
    public static string OPENING_HEIGHT_LABEL { get { return RC.GetStr("OPENING_HEIGHT_LABEL"); } }
		[NotNull]
    public static string OPENING_LENGTH_LABEL { get { return RC.GetStr("OPENING_LENGTH_LABEL"); } }
		[NotNull]
    public static string OPENING_WIDTH_LABEL { get { return RC.GetStr("OPENING_WIDTH_LABEL"); } }
		[NotNull]
    public static string OPERATION_COMPLETED { get { return RC.GetStr("OPERATION_COMPLETED"); } }
		/// <summary>
		/// Any new entry added here should carry the same NotNull attribute and getter shape as the
		/// rest of the class. Its quoted literal is used exactly as written when RC.GetStr is
		/// called.
		/// </summary>
		[NotNull]
    public static string OPERATION_REPLACES_UNIT_PRICES { get { return RC.GetStr("OPERATION_REPLACES_UNIT_PRICES"); } }
	}
}
