/*
 * Exposes localized text entries as static members of RS. Each member hands a fixed key string to
 * RC.GetStr and returns what that call yields. Plain entries are expression-bodied properties, so
 * the lookup runs again on every read and nothing is cached here; code that reads a value inside a
 * loop makes one RC.GetStr call per read. Entries that take a value are methods instead: they wrap
 * their single argument in a one-element object array and pass it along with the key. Every key
 * literal is spelled exactly like its member name, and that match is kept only by hand, since
 * nothing ties the two together. The members hold no state of their own.
 */
namespace Shared.Res {
public partial class RS {
	/// <summary>
	/// The member name and the key literal are independent. Renaming CATEGORY_FLOORING with a
	/// refactoring tool leaves the string "CATEGORY_FLOORING" untouched. Editing the literal
	/// changes which entry RC.GetStr is asked for while callers keep compiling. Keep both in step
	/// when adding or renaming an entry.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_FLOORING => RC.GetStr("CATEGORY_FLOORING");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_FURNITURE => RC.GetStr("CATEGORY_FURNITURE");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_HARDWARE => RC.GetStr("CATEGORY_HARDWARE");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_HVAC => RC.GetStr("CATEGORY_HVAC");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_INSULATION => RC.GetStr("CATEGORY_INSULATION");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_LABOR => RC.GetStr("CATEGORY_LABOR");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_LANDSCAPING => RC.GetStr("CATEGORY_LANDSCAPING");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_MISCELLANEOUS => RC.GetStr("CATEGORY_MISCELLANEOUS");
	/// <summary>
	/// Multi-word keys use underscores exactly as the member does, so CATEGORY_MOBILE_HOME looks up
	/// "CATEGORY_MOBILE_HOME" and not a spaced or shortened form.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_MOBILE_HOME => RC.GetStr("CATEGORY_MOBILE_HOME");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_PAINT => RC.GetStr("CATEGORY_PAINT");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_PERMITS_FEES => RC.GetStr("CATEGORY_PERMITS_FEES");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_PLUMBING => RC.GetStr("CATEGORY_PLUMBING");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_REMEDIATION => RC.GetStr("CATEGORY_REMEDIATION");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_ROOF => RC.GetStr("CATEGORY_ROOF");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_SPECIALTY => RC.GetStr("CATEGORY_SPECIALTY");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_STEEL => RC.GetStr("CATEGORY_STEEL");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_TEMPORARY => RC.GetStr("CATEGORY_TEMPORARY");
	[Core.Sys.NoRes.NotNull] public static string CATEGORY_TILE_MARBLE => RC.GetStr("CATEGORY_TILE_MARBLE");
	[Core.Sys.NoRes.NotNull] public static string CAUSE_OF_LOSS => RC.GetStr("CAUSE_OF_LOSS");
	[Core.Sys.NoRes.NotNull] public static string CDM => RC.GetStr("CDM");
	/// <summary>
	/// The CEILING_TYPE_ members are separate properties with separate keys rather than one lookup
	/// taking a type argument. Supporting a new ceiling type here therefore means adding a member
	/// with a matching key literal.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_BOX => RC.GetStr("CEILING_TYPE_BOX");
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_NON_STANDARD => RC.GetStr("CEILING_TYPE_NON_STANDARD");
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_PEAKED => RC.GetStr("CEILING_TYPE_PEAKED");
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_SLOPED => RC.GetStr("CEILING_TYPE_SLOPED");
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_STEPPED => RC.GetStr("CEILING_TYPE_STEPPED");
	[Core.Sys.NoRes.NotNull] public static string CEILING_TYPE_TRAY => RC.GetStr("CEILING_TYPE_TRAY");
	[Core.Sys.NoRes.NotNull] public static string CELLULAR => RC.GetStr("CELLULAR");
	[Core.Sys.NoRes.NotNull] public static string CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES => RC.GetStr("CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES");
	[Core.Sys.NoRes.NotNull] public static string CHECKING_UPDATED_HELP => RC.GetStr("CHECKING_UPDATED_HELP");
	/// <summary>
	/// This is the first member that takes an argument, so it is a method rather than a property;
	/// the NotNull attribute is placed on both the return value and arg0. A call such as
	/// CHECKPOINT_PL_NOT_FOUND(name) puts name into element 0 of a new object array, so each call
	/// allocates one array before RC.GetStr is reached.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CHECKPOINT_PL_NOT_FOUND([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("CHECKPOINT_PL_NOT_FOUND", new object[] { arg0 });
	/// <summary>
	/// CHECKPOINT_PRICE_LIST and CHECKPOINT_PRICE_LISTS on the next line are distinct keys
	/// differing only by the trailing S. A typo that drops or adds that letter in either literal
	/// silently fetches the other entry.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CHECKPOINT_PRICE_LIST => RC.GetStr("CHECKPOINT_PRICE_LIST");
	[Core.Sys.NoRes.NotNull] public static string CHECKPOINT_PRICE_LISTS => RC.GetStr("CHECKPOINT_PRICE_LISTS");
	[Core.Sys.NoRes.NotNull] public static string CHK_PL_REQUIRED => RC.GetStr("CHK_PL_REQUIRED");
	[Core.Sys.NoRes.NotNull] public static string CHOOSE_REPORT_LANGUAGE => RC.GetStr("CHOOSE_REPORT_LANGUAGE");
	[Core.Sys.NoRes.NotNull] public static string CLAIM_AMOUNT => RC.GetStr("CLAIM_AMOUNT");
	[Core.Sys.NoRes.NotNull] public static string CLAIM_NUMBER => RC.GetStr("CLAIM_NUMBER");
	[Core.Sys.NoRes.NotNull] public static string CLAIM_REP => RC.GetStr("CLAIM_REP");
	[Core.Sys.NoRes.NotNull] public static string CLAIM_STATUS => RC.GetStr("CLAIM_STATUS");
	[Core.Sys.NoRes.NotNull] public static string CLAIM_VALIDITY_REQUIRED => RC.GetStr("CLAIM_VALIDITY_REQUIRED");
	[Core.Sys.NoRes.NotNull] public static string CLAIMANT => RC.GetStr("CLAIMANT");
	[Core.Sys.NoRes.NotNull] public static string CLEAN_ACT => RC.GetStr("CLEAN_ACT");
	[Core.Sys.NoRes.NotNull] public static string CLEAR => RC.GetStr("CLEAR");
	[Core.Sys.NoRes.NotNull] public static string CLEAR_ALL => RC.GetStr("CLEAR_ALL");
	[Core.Sys.NoRes.NotNull] public static string CLOSING_STATEMENT => RC.GetStr("CLOSING_STATEMENT");
	[Core.Sys.NoRes.NotNull] public static string CLOUD_PRINT_ERROR_MISSING_EMAIL => RC.GetStr("CLOUD_PRINT_ERROR_MISSING_EMAIL");
	[Core.Sys.NoRes.NotNull] public static string CLOUD_PRINT_ERROR_MISSING_SETUP => RC.GetStr("CLOUD_PRINT_ERROR_MISSING_SETUP");
	[Core.Sys.NoRes.NotNull] public static string CODE_REQUIRED => RC.GetStr("CODE_REQUIRED");
	[Core.Sys.NoRes.NotNull] public static string COMMERCIAL => RC.GetStr("COMMERCIAL");
	[Core.Sys.NoRes.NotNull] public static string COMPANY_ACCOUNT_DISABLED => RC.GetStr("COMPANY_ACCOUNT_DISABLED");
	[Core.Sys.NoRes.NotNull] public static string COMPANY_CODE_EXISTS => RC.GetStr("COMPANY_CODE_EXISTS");
	[Core.Sys.NoRes.NotNull] public static string COMPANY_HEADER => RC.GetStr("COMPANY_HEADER");
	[Core.Sys.NoRes.NotNull] public static string COMPANY_HEADER_CANNOT_SAVE => RC.GetStr("COMPANY_HEADER_CANNOT_SAVE");
	[Core.Sys.NoRes.NotNull] public static string COMPANY_NAME => RC.GetStr("COMPANY_NAME");
	[Core.Sys.NoRes.NotNull] public static string COMPARABLE_ESTIMATE => RC.GetStr("COMPARABLE_ESTIMATE");
	[Core.Sys.NoRes.NotNull] public static string COMPARABLE_NAME => RC.GetStr("COMPARABLE_NAME");
	/// <summary>
	/// COMPLETE, COMPLETE_AND_SEND, COMPLETE_SEND and COMPLETED are four separate keys. Merging or
	/// renaming one does not affect the others.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string COMPLETE => RC.GetStr("COMPLETE");
	[Core.Sys.NoRes.NotNull] public static string COMPLETE_AND_SEND => RC.GetStr("COMPLETE_AND_SEND");
	[Core.Sys.NoRes.NotNull] public static string COMPLETE_AND_SEND_FIELD_ASSIGNMENT => RC.GetStr("COMPLETE_AND_SEND_FIELD_ASSIGNMENT");
	[Core.Sys.NoRes.NotNull] public static string COMPLETE_SEND => RC.GetStr("COMPLETE_SEND");
	/// <summary>
	/// The two COMPLETE_USER_WAIT_TIME_MESSAGE members have the same shape but use different keys,
	/// ASSIGNMENT here and ESTIMATE on the next line. Callers choose the text by which method they
	/// call, not by a parameter.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string COMPLETE_USER_WAIT_TIME_MESSAGE_ASSIGNMENT([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("COMPLETE_USER_WAIT_TIME_MESSAGE_ASSIGNMENT", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string COMPLETE_USER_WAIT_TIME_MESSAGE_ESTIMATE([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("COMPLETE_USER_WAIT_TIME_MESSAGE_ESTIMATE", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string COMPLETED => RC.GetStr("COMPLETED");
	[Core.Sys.NoRes.NotNull] public static string CONDITION => RC.GetStr("CONDITION");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_ADD_ITEM => RC.GetStr("CONFIRM_ADD_ITEM");
	/// <summary>
	/// CONFIRM_ADD_ITEMS is the argument-taking counterpart of the CONFIRM_ADD_ITEM property above,
	/// and the two use separate keys. Because arg0 is typed object, passing a count such as 5 boxes
	/// the int, so the array holds a boxed 5.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_ADD_ITEMS([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("CONFIRM_ADD_ITEMS", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_DELETE_ANNOTATIONS => RC.GetStr("CONFIRM_DELETE_ANNOTATIONS");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_DELETE_SELECTED_MEDIA => RC.GetStr("CONFIRM_DELETE_SELECTED_MEDIA");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_OPEN_COMPLETED => RC.GetStr("CONFIRM_OPEN_COMPLETED");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_PAY_PER_ESTIMATE => RC.GetStr("CONFIRM_PAY_PER_ESTIMATE");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_REJECT_ASSIGNMENT => RC.GetStr("CONFIRM_REJECT_ASSIGNMENT");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_REMOVE_LEVEL => RC.GetStr("CONFIRM_REMOVE_LEVEL");
	[Core.Sys.NoRes.NotNull] public static string CONFIRM_SAVE_CHANGES => RC.GetStr("CONFIRM_SAVE_CHANGES");
	[Core.Sys.NoRes.NotNull] public static string CONNECTING_TO_SERVER => RC.GetStr("CONNECTING_TO_SERVER");
	[Core.Sys.NoRes.NotNull] public static string CONNECTION_ERROR => RC.GetStr("CONNECTION_ERROR");
	[Core.Sys.NoRes.NotNull] public static string CONNECTION_LOST => RC.GetStr("CONNECTION_LOST");
	[Core.Sys.NoRes.NotNull] public static string CONNECTION_RE_ESTABLISHED => RC.GetStr("CONNECTION_RE_ESTABLISHED");
	/// <summary>
	/// Like the other argument-taking members, this passes exactly one value. Text that needs a
	/// second value cannot get it through this method without changing its signature and the array
	/// it builds.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CONTACT_DOES_NOT_EXIST_MSG([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("CONTACT_DOES_NOT_EXIST_MSG", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string CONTACT_PERMISSION_MESSAGE => RC.GetStr("CONTACT_PERMISSION_MESSAGE");
	[Core.Sys.NoRes.NotNull] public static string CONTACT_SUPPORT => RC.GetStr("CONTACT_SUPPORT");
	[Core.Sys.NoRes.NotNull] public static string CONTACTS => RC.GetStr("CONTACTS");
	[Core.Sys.NoRes.NotNull] public static string CONTENTS => RC.GetStr("CONTENTS");
	[Core.Sys.NoRes.NotNull] public static string CONTENTS_FILTERS => RC.GetStr("CONTENTS_FILTERS");
	[Core.Sys.NoRes.NotNull] public static string CONTENTS_SEARCH => RC.GetStr("CONTENTS_SEARCH");
	[Core.Sys.NoRes.NotNull] public static string CONTRACTOR => RC.GetStr("CONTRACTOR");
	[Core.Sys.NoRes.NotNull] public static string CONTRACTOR_PRICE => RC.GetStr("CONTRACTOR_PRICE");
	[Core.Sys.NoRes.NotNull] public static string COPIED => RC.GetStr("COPIED");
	[Core.Sys.NoRes.NotNull] public static string COPY => RC.GetStr("COPY");
	[Core.Sys.NoRes.NotNull] public static string CORRECTION => RC.GetStr("CORRECTION");
	[Core.Sys.NoRes.NotNull] public static string COULD_NOT_ACCESS_PRINTERS_FROM_ACCOUNT => RC.GetStr("COULD_NOT_ACCESS_PRINTERS_FROM_ACCOUNT");
	[Core.Sys.NoRes.NotNull] public static string COULD_NOT_ADD_ATTACHMENT => RC.GetStr("COULD_NOT_ADD_ATTACHMENT");
	/// <summary>
	/// COULD_NOT_OPEN_PL has the same one-argument shape as CHECKPOINT_PL_NOT_FOUND. Whatever the
	/// caller passes as arg0 goes into RC.GetStr unchanged, and this member performs no check or
	/// conversion on it.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string COULD_NOT_OPEN_PL([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("COULD_NOT_OPEN_PL", new object[] { arg0 });
	/// <summary>
	/// Each country has its own property, so these names cannot be looked up by a country value at
	/// run time through this class. Adding a country means adding another member whose key literal
	/// matches its name.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_AUSTRALIA => RC.GetStr("COUNTRY_AUSTRALIA");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_BELGIUM => RC.GetStr("COUNTRY_BELGIUM");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_BRAZIL => RC.GetStr("COUNTRY_BRAZIL");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_CANADA => RC.GetStr("COUNTRY_CANADA");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_FRANCE => RC.GetStr("COUNTRY_FRANCE");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_GERMANY => RC.GetStr("COUNTRY_GERMANY");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_IRELAND => RC.GetStr("COUNTRY_IRELAND");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_NEDERLAND => RC.GetStr("COUNTRY_NEDERLAND");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_NEWZEALAND => RC.GetStr("COUNTRY_NEWZEALAND");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_SPAIN => RC.GetStr("COUNTRY_SPAIN");
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_UK => RC.GetStr("COUNTRY_UK");
	/// <summary>
	/// COUNTRY_UK and COUNTRY_USA use abbreviated keys while other entries in this group spell the
	/// name out. The key literal must match that exact spelling, not a longer form.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string COUNTRY_USA => RC.GetStr("COUNTRY_USA");
	[Core.Sys.NoRes.NotNull] public static string COVERAGE => RC.GetStr("COVERAGE");
	[Core.Sys.NoRes.NotNull] public static string COVERAGE_LIMITS => RC.GetStr("COVERAGE_LIMITS");
	[Core.Sys.NoRes.NotNull] public static string COVERED_LOSS => RC.GetStr("COVERED_LOSS");
	[Core.Sys.NoRes.NotNull] public static string CREATE_CUSTOM_ITEM => RC.GetStr("CREATE_CUSTOM_ITEM");
	[Core.Sys.NoRes.NotNull] public static string CREATE_FORM => RC.GetStr("CREATE_FORM");
	[Core.Sys.NoRes.NotNull] public static string CREATE_ID => RC.GetStr("CREATE_ID");
	[Core.Sys.NoRes.NotNull] public static string CREATE_NEW => RC.GetStr("CREATE_NEW");
	[Core.Sys.NoRes.NotNull] public static string CREATE_SUBLIMIT => RC.GetStr("CREATE_SUBLIMIT");
	[Core.Sys.NoRes.NotNull] public static string CREATED_COLON => RC.GetStr("CREATED_COLON");
	/// <summary>
	/// CREATED_MSG follows the same single-argument pattern. Calling CREATED_MSG(x) is equivalent
	/// to calling RC.GetStr("CREATED_MSG", new object[] { x }) directly, so either form reaches the
	/// same lookup.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string CREATED_MSG([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("CREATED_MSG", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string CREDIT_ITEM => RC.GetStr("CREDIT_ITEM");
	[Core.Sys.NoRes.NotNull] public static string CROP => RC.GetStr("CROP");
	[Core.Sys.NoRes.NotNull] public static string CUMULATIVE_OP => RC.GetStr("CUMULATIVE_OP");
	[Core.Sys.NoRes.NotNull] public static string CUSTOM => RC.GetStr("CUSTOM");
	[Core.Sys.NoRes.NotNull] public static string CUSTOM_ALBUMS => RC.GetStr("CUSTOM_ALBUMS");
	[Core.Sys.NoRes.NotNull] public static string DATABASE_READ_LOCK => RC.GetStr("DATABASE_READ_LOCK");
	[Core.Sys.NoRes.NotNull] public static string DATE_MODIFIED => RC.GetStr("DATE_MODIFIED");
	[Core.Sys.NoRes.NotNull] public static string DATES => RC.GetStr("DATES");
	[Core.Sys.NoRes.NotNull] public static string DECK => RC.GetStr("DECK");
	/// <summary>
	/// The DECK_ entries that follow are all plain properties with fixed keys. Their names group
	/// them by prefix, but this code keeps no list or enumeration of the group.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DECK_BEAM_IN_JOISTS => RC.GetStr("DECK_BEAM_IN_JOISTS");
	[Core.Sys.NoRes.NotNull] public static string DECK_BEAM_UNDER_JOISTS => RC.GetStr("DECK_BEAM_UNDER_JOISTS");
	[Core.Sys.NoRes.NotNull] public static string DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING => RC.GetStr("DECK_BEAM_UNDER_JOISTS_WITH_BLOCKING");
	[Core.Sys.NoRes.NotNull] public static string DECK_END_BOARD_BEAM => RC.GetStr("DECK_END_BOARD_BEAM");
	[Core.Sys.NoRes.NotNull] public static string DECK_END_BOARD_LEDGER => RC.GetStr("DECK_END_BOARD_LEDGER");
	[Core.Sys.NoRes.NotNull] public static string DECK_END_BOARD_RIM => RC.GetStr("DECK_END_BOARD_RIM");
	[Core.Sys.NoRes.NotNull] public static string DECK_FOOTING => RC.GetStr("DECK_FOOTING");
	[Core.Sys.NoRes.NotNull] public static string DECK_HOLE_FRAMING_CROSS_BEAMS => RC.GetStr("DECK_HOLE_FRAMING_CROSS_BEAMS");
	[Core.Sys.NoRes.NotNull] public static string DECK_HOLE_FRAMING_FACE_BOARD_ONLY => RC.GetStr("DECK_HOLE_FRAMING_FACE_BOARD_ONLY");
	[Core.Sys.NoRes.NotNull] public static string DECK_HOLE_FRAMING_POST_AND_BEAM => RC.GetStr("DECK_HOLE_FRAMING_POST_AND_BEAM");
	[Core.Sys.NoRes.NotNull] public static string DEDUCTIBLE => RC.GetStr("DEDUCTIBLE");
	[Core.Sys.NoRes.NotNull] public static string DEDUCTIBLE_CREDIT => RC.GetStr("DEDUCTIBLE_CREDIT");
	/// <summary>
	/// Because arg0 is object, any value is accepted. DELAY_COLON_X_SECONDS(30) passes new object[]
	/// { 30 } with the int boxed, and nothing here checks whether the number is negative, zero or
	/// in any range.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DELAY_COLON_X_SECONDS([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("DELAY_COLON_X_SECONDS", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string DELETE => RC.GetStr("DELETE");
	[Core.Sys.NoRes.NotNull] public static string DELETE_ALBUM_CONFIRMATION => RC.GetStr("DELETE_ALBUM_CONFIRMATION");
	/// <summary>
	/// DELETE_ALBUM_TITLE takes an argument while DELETE_ALBUM_CONFIRMATION above is a plain
	/// property. Only the method form can pass a value to RC.GetStr.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DELETE_ALBUM_TITLE([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("DELETE_ALBUM_TITLE", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string DELETE_MACRO => RC.GetStr("DELETE_MACRO");
	[Core.Sys.NoRes.NotNull] public static string DELETE_SELECTED_FOLDERS => RC.GetStr("DELETE_SELECTED_FOLDERS");
	[Core.Sys.NoRes.NotNull] public static string DELETE_USER_DATA_CONFIRMATION => RC.GetStr("DELETE_USER_DATA_CONFIRMATION");
	/// <summary>
	/// DELETED_ITEMS_MSG and DELETED_MSG on the next line are separate keys with the same
	/// one-argument shape. Swapping which one a caller uses changes the entry fetched but not the
	/// call pattern.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DELETED_ITEMS_MSG([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("DELETED_ITEMS_MSG", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string DELETED_MSG([Core.Sys.NoRes.NotNull] object arg0) => RC.GetStr("DELETED_MSG", new object[] { arg0 });
	[Core.Sys.NoRes.NotNull] public static string DEMO => RC.GetStr("DEMO");
	[Core.Sys.NoRes.NotNull] public static string DENIAL => RC.GetStr("DENIAL");
	[Core.Sys.NoRes.NotNull] public static string DEPR_PERCENTAGE => RC.GetStr("DEPR_PERCENTAGE");
	/// <summary>
	/// The DEPREC_USE_ group, like every other property here, evaluates RC.GetStr each time it is
	/// read. Storing the result in a field elsewhere would keep the string current only as of that
	/// read.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DEPREC_USE_HEAVY => RC.GetStr("DEPREC_USE_HEAVY");
	[Core.Sys.NoRes.NotNull] public static string DEPREC_USE_INS_REPLACED => RC.GetStr("DEPREC_USE_INS_REPLACED");
	[Core.Sys.NoRes.NotNull] public static string DEPREC_USE_LIGHT => RC.GetStr("DEPREC_USE_LIGHT");
	[Core.Sys.NoRes.NotNull] public static string DEPREC_USE_NEW => RC.GetStr("DEPREC_USE_NEW");
	[Core.Sys.NoRes.NotNull] public static string DEPREC_USE_NORMAL => RC.GetStr("DEPREC_USE_NORMAL");
	/// <summary>
	/// DEPRECIATE_BY and its _AGE, _AMOUNT and _PERCENT variants are four independent keys. The
	/// shorter name is its own entry, not a prefix that RC.GetStr combines with the others.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATE_BY => RC.GetStr("DEPRECIATE_BY");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATE_BY_AGE => RC.GetStr("DEPRECIATE_BY_AGE");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATE_BY_AMOUNT => RC.GetStr("DEPRECIATE_BY_AMOUNT");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATE_BY_PERCENT => RC.GetStr("DEPRECIATE_BY_PERCENT");
	/// <summary>
	/// The DEPRECIATION_ entries differ from the DEPREC_USE_ ones above only by prefix spelling.
	/// Each key literal has to keep its own prefix exactly, or the lookup asks for a different key.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_DEFAULT => RC.GetStr("DEPRECIATION_DEFAULT");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_MATERIAL => RC.GetStr("DEPRECIATION_MATERIAL");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_NON_MATERIAL => RC.GetStr("DEPRECIATION_NON_MATERIAL");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_OP => RC.GetStr("DEPRECIATION_OP");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_OPTIONS => RC.GetStr("DEPRECIATION_OPTIONS");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_REMOVAL => RC.GetStr("DEPRECIATION_REMOVAL");
	[Core.Sys.NoRes.NotNull] public static string DEPRECIATION_SALES_TAX => RC.GetStr("DEPRECIATION_SALES_TAX");
	/// <summary>
	/// DESCENDING is a property like the rest, so reading it twice results in two RC.GetStr calls
	/// with the same key.
	/// </summary>
	[Core.Sys.NoRes.NotNull] public static string DESCENDING => RC.GetStr("DESCENDING");
}}
