/*
 * Exposes a block of named text entries on the static class RS, each member handing a fixed key
 * string to RC.GetStr and returning what that call gives back. Entries that need no values are
 * read-only properties, and the key literal in each is spelled exactly like the property name.
 * Entries that take values are static methods that put their object parameters, in parameter
 * order, into a new object array passed along with the key. The class holds no fields, caches
 * nothing and shares no state between members, so every read or call goes to RC.GetStr again and
 * members can be used in any order. No member's code checks its arguments or its result for null;
 * the [NotNull] marks are attributes on the declarations.
 */
namespace Ixrerio.Data.Res
{
using Core.Sys;

public static partial class RS
{
	/// <summary>
	/// Each property of this form has only a getter and no backing field, so every read runs
	/// RC.GetStr again with the key literal. The literal repeats the property name exactly;
	/// renaming the property without changing the literal, or the other way round, would break the
	/// match between the name callers use and the key that is actually passed.
	/// </summary>
	[NotNull]  public static string JEWELRY_REFERRAL_ADD_TO_QUOTE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_ADD_TO_QUOTE");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_EMAIL_ADDRESS_CANNOT_BE_BLANK  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_EMAIL_ADDRESS_CANNOT_BE_BLANK");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_ENTER_EMAIL_ADDRESS  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_ENTER_EMAIL_ADDRESS");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_ESTIMATED_COST  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_ESTIMATED_COST");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_EXACT_WEIGHT_IF_KNOWN  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_EXACT_WEIGHT_IF_KNOWN");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_IMPORT_ITEMS_FROM_ESTIMATE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_IMPORT_ITEMS_FROM_ESTIMATE");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_INDICATES_INDUSTRY_STANDARD  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_INDICATES_INDUSTRY_STANDARD");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_INVALID_INFORMATION  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_INVALID_INFORMATION");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_INVALID_ITEM_COUNT  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_INVALID_ITEM_COUNT");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_JEWELRY_ITEMS  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_JEWELRY_ITEMS");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_JEWELRY_TYPE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_JEWELRY_TYPE");  }  }
	/// <summary>
	/// Like every parameterless entry here, this is evaluated on each access. Code that reads it
	/// inside a loop calls RC.GetStr once per pass, because RS keeps no copy of an earlier result.
	/// </summary>
	[NotNull]  public static string JEWELRY_REFERRAL_NO_INTERNET_CONNECTION  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_NO_INTERNET_CONNECTION");  }  }
	/// <summary>
	/// The key is the full identifier text, however long it is. Nothing shortens or builds it, so
	/// the string passed is exactly the characters between the quotes.
	/// </summary>
	[NotNull]  public static string JEWELRY_REFERRAL_PLACE_A_CHECKMARK_IN_THE_APPROPRIATE_CHECKBOX_FOR_THE_ITEMS_YOU_WISH_TO_IMPORT  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PLACE_A_CHECKMARK_IN_THE_APPROPRIATE_CHECKBOX_FOR_THE_ITEMS_YOU_WISH_TO_IMPORT");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_PLEASE_CONFIRM_EMAIL  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PLEASE_CONFIRM_EMAIL");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_PLEASE_ENTER_EMAIL  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PLEASE_ENTER_EMAIL");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_PLEASE_ENTER_OR_CONFIRM_EMAIL_ADDRESS  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PLEASE_ENTER_OR_CONFIRM_EMAIL_ADDRESS");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_PRICING_PROVIDED_BY_ERS_VALUATION_SERVICES  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PRICING_PROVIDED_BY_ERS_VALUATION_SERVICES");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_PRONG_OR_HEAD_METAL_TYPE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_PRONG_OR_HEAD_METAL_TYPE");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_QUOTED_COST  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_QUOTED_COST");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_SEND_MANUAL_QUOTE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_SEND_MANUAL_QUOTE");  }  }
	[NotNull]  public static string JEWELRY_REFERRAL_SETTING_METAL_TYPE  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_SETTING_METAL_TYPE");  }  }
	/// <summary>
	/// The trailing _COLON belongs to both the property name and the key. The returned text is
	/// whatever RC.GetStr gives for that full key; this code appends no colon or other punctuation
	/// itself.
	/// </summary>
	[NotNull]  public static string JEWELRY_REFERRAL_THE_FOLLOWING_INFORMATION_MUST_BE_CORRECTED_BEFORE_THE_ITEMS_CAN_BE_SUBMITTED_COLON  {  get  {  return RC.GetStr("JEWELRY_REFERRAL_THE_FOLLOWING_INFORMATION_MUST_BE_CORRECTED_BEFORE_THE_ITEMS_CAN_BE_SUBMITTED_COLON");  }  }
	[NotNull]  public static string JEWELRY_RELIGIOUS_MEDALLION  {  get  {  return RC.GetStr("JEWELRY_RELIGIOUS_MEDALLION");  }  }
	[NotNull]  public static string JEWELRY_SETTING_PLATINUM  {  get  {  return RC.GetStr("JEWELRY_SETTING_PLATINUM");  }  }
	[NotNull]  public static string JEWELRY_SETTING_PLATINUM_BEZEL  {  get  {  return RC.GetStr("JEWELRY_SETTING_PLATINUM_BEZEL");  }  }
	/// <summary>
	/// Entries in this run differ only by suffix, such as _10K, _14K or _18K, or by an added
	/// _BEZEL. Each one is a separate literal, and nothing here builds these keys from parts, so
	/// code that picks one must name the property it wants.
	/// </summary>
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_10K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_10K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_14K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_14K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_18K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_18K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_BEZEL_10K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_BEZEL_10K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_BEZEL_14K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_BEZEL_14K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_WHITE_GOLD_BEZEL_18K  {  get  {  return RC.GetStr("JEWELRY_SETTING_WHITE_GOLD_BEZEL_18K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_10K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_10K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_14K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_14K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_18K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_18K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_BEZEL_10K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_10K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_BEZEL_14K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_14K");  }  }
	[NotNull]  public static string JEWELRY_SETTING_YELLOW_GOLD_BEZEL_18K  {  get  {  return RC.GetStr("JEWELRY_SETTING_YELLOW_GOLD_BEZEL_18K");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_I1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_I1");  }  }
	/// <summary>
	/// Combined entries such as this one are keys in their own right. They are not joined from the
	/// _I1 and _I2 entries on either side, and each gets its own text from RC.GetStr.
	/// </summary>
	[NotNull]  public static string JEWELRY_STONE_CLARITY_I1_OR_I2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_I1_OR_I2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_I2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_I2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_I2_OR_I3  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_I2_OR_I3");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_I3  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_I3");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_IF  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_IF");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI1");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI1_OR_SI2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI1_OR_SI2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI2_OR_SI3  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI2_OR_SI3");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI3  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI3");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_SI3_OR_I1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_SI3_OR_I1");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VS1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VS1");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VS1_OR_VS2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VS1_OR_VS2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VS2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VS2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VS2_OR_SI1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VS2_OR_SI1");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VVS1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VVS1");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VVS2  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VVS2");  }  }
	[NotNull]  public static string JEWELRY_STONE_CLARITY_VVS2_OR_VS1  {  get  {  return RC.GetStr("JEWELRY_STONE_CLARITY_VVS2_OR_VS1");  }  }
	/// <summary>
	/// The _ADD and _REMOVE entries are two unrelated keys. Nothing links them in this code, and
	/// reading one has no effect on the other.
	/// </summary>
	[NotNull]  public static string JEWELRY_STONE_ITEM_ADD  {  get  {  return RC.GetStr("JEWELRY_STONE_ITEM_ADD");  }  }
	[NotNull]  public static string JEWELRY_STONE_ITEM_OTHER_STONE  {  get  {  return RC.GetStr("JEWELRY_STONE_ITEM_OTHER_STONE");  }  }
	[NotNull]  public static string JEWELRY_STONE_ITEM_REMOVE  {  get  {  return RC.GetStr("JEWELRY_STONE_ITEM_REMOVE");  }  }
	[NotNull]  public static string JEWELRY_STONES_ONLY  {  get  {  return RC.GetStr("JEWELRY_STONES_ONLY");  }  }
	[NotNull]  public static string JEWELRY_TYPE  {  get  {  return RC.GetStr("JEWELRY_TYPE");  }  }
	[NotNull]  public static string JEWELRY_WEDDING_BAND  {  get  {  return RC.GetStr("JEWELRY_WEDDING_BAND");  }  }
	[NotNull]  public static string JEWELRY_WOMENS_RING  {  get  {  return RC.GetStr("JEWELRY_WOMENS_RING");  }  }
	/// <summary>
	/// The key passed is JEWELYR_REFERRAL, letter for letter as the property is named. That makes
	/// it a different key from every JEWELRY_REFERRAL_ entry in this block.
	/// </summary>
	[NotNull]  public static string JEWELYR_REFERRAL  {  get  {  return RC.GetStr("JEWELYR_REFERRAL");  }  }
	[NotNull]  public static string JOB_TAX_TYPE_OPTION  {  get  {  return RC.GetStr("JOB_TAX_TYPE_OPTION");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_COMPANY_NOT_FOUND  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_COMPANY_NOT_FOUND");  }  }
	/// <summary>
	/// Entries that take values are methods, because a C# property other than an indexer cannot
	/// take parameters. arg0 and arg1 go into indexes 0 and 1 of a new object array that is handed
	/// to RC.GetStr with the key. For example, JOB_VIEW_ERROR_MSG_GENERIC_ERROR(x, y) passes { x, y
	/// }, and swapping the arguments at a call site swaps their slots. Each call allocates a fresh
	/// array.
	/// </summary>
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_GENERIC_ERROR([NotNull] object arg0, [NotNull] object arg1)  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_GENERIC_ERROR", new object[] { arg0, arg1 });  }
	/// <summary>
	/// This is the one-argument form: the value becomes the only element, at index 0. Because the
	/// parameter type is object, passing a value type such as an int boxes it before it is stored
	/// in the array.
	/// </summary>
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM([NotNull] object arg0)  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_GENERIC_ERROR_COMM", new object[] { arg0 });  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_INVALID_JOB_ID([NotNull] object arg0)  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_INVALID_JOB_ID", new object[] { arg0 });  }
	/// <summary>
	/// This entry and the one just before it both take one argument but pass different key
	/// literals. Each therefore gets its own text, even though their argument arrays have the same
	/// shape.
	/// </summary>
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_INVALID_JOB_ID_LENGTH([NotNull] object arg0)  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_INVALID_JOB_ID_LENGTH", new object[] { arg0 });  }
	/// <summary>
	/// The code returns to the property form here: there is no argument array, and the key literal
	/// equals the name.
	/// </summary>
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_JOBVIEW_NOT_INSTALLED  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_JOBVIEW_NOT_INSTALLED");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_LOCKED_FILES  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_LOCKED_FILES");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_MISSING_COST_CODE  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_MISSING_COST_CODE");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_COMPANIES  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_COMPANIES");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_COMPANY_SEL  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_COMPANY_SEL");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_CUSTOMER_NAME  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_CUSTOMER_NAME");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_CUSTOMER_SEL  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_CUSTOMER_SEL");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_JOB_ID  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_JOB_ID");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_JOB_NAME  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_JOB_NAME");  }  }
	[NotNull]  public static string JOB_VIEW_ERROR_MSG_NO_JOB_SEL  {  get  {  return RC.GetStr("JOB_VIEW_ERROR_MSG_NO_JOB_SEL");  }  }
	[NotNull]  public static string JOB_VIEW_MSG_SUCCESS  {  get  {  return RC.GetStr("JOB_VIEW_MSG_SUCCESS");  }  }
	[NotNull]  public static string JOB_VIEW_SL_ID  {  get  {  return RC.GetStr("JOB_VIEW_SL_ID");  }  }
	[NotNull]  public static string JOB_VIEW_SL_NAME  {  get  {  return RC.GetStr("JOB_VIEW_SL_NAME");  }  }
	[NotNull]  public static string JOIST_CENTERS_LABEL  {  get  {  return RC.GetStr("JOIST_CENTERS_LABEL");  }  }
	[NotNull]  public static string JOIST_TYPE  {  get  {  return RC.GetStr("JOIST_TYPE");  }  }
	[NotNull]  public static string JOIST_TYPE_NO_LONGER_IN_PRICELIST  {  get  {  return RC.GetStr("JOIST_TYPE_NO_LONGER_IN_PRICELIST");  }  }
	[NotNull]  public static string JOIST_WIDTH_LABEL  {  get  {  return RC.GetStr("JOIST_WIDTH_LABEL");  }  }
	/// <summary>
	/// arg0 goes into the array unchanged; nothing here rounds, scales or formats it. Any unit
	/// conversion the caller wants must be done before the call, because a value of 2048 passed in
	/// stays 2048 at index 0.
	/// </summary>
	[NotNull]  public static string KILOBYTE_ABBREV([NotNull] object arg0)  {  return RC.GetStr("KILOBYTE_ABBREV", new object[] { arg0 });  }
	[NotNull]  public static string LAB_SUM_LIST  {  get  {  return RC.GetStr("LAB_SUM_LIST");  }  }
	/// <summary>
	/// Unlike the _COLON property earlier in the block, this entry takes the label text as arg0, so
	/// one key serves any label. The argument is placed in the array as given, including null,
	/// because no check runs despite the [NotNull] mark.
	/// </summary>
	[NotNull]  public static string LABEL_COLON([NotNull] object arg0)  {  return RC.GetStr("LABEL_COLON", new object[] { arg0 });  }
	[NotNull]  public static string LABOR  {  get  {  return RC.GetStr("LABOR");  }  }
	[NotNull]  public static string LABOR_BURDENS_NO_ITEMS  {  get  {  return RC.GetStr("LABOR_BURDENS_NO_ITEMS");  }  }
	/// <summary>
	/// This entry and LABOR_MINIMUM_INFO_FOR below follow the same one-argument pattern with
	/// different keys. Passing the wrong one changes only which key RC.GetStr receives, not the
	/// shape of the array.
	/// </summary>
	[NotNull]  public static string LABOR_COMPONENT_INFO_FOR([NotNull] object arg0)  {  return RC.GetStr("LABOR_COMPONENT_INFO_FOR", new object[] { arg0 });  }
	[NotNull]  public static string LABOR_MINIMUM  {  get  {  return RC.GetStr("LABOR_MINIMUM");  }  }
	[NotNull]  public static string LABOR_MINIMUM_INFO_FOR([NotNull] object arg0)  {  return RC.GetStr("LABOR_MINIMUM_INFO_FOR", new object[] { arg0 });  }
	[NotNull]  public static string LABOR_MINIMUMS  {  get  {  return RC.GetStr("LABOR_MINIMUMS");  }  }
	[NotNull]  public static string LABOR_MINIMUMS_APPLIED  {  get  {  return RC.GetStr("LABOR_MINIMUMS_APPLIED");  }  }
	[NotNull]  public static string LANDING_LENGTH_LABEL  {  get  {  return RC.GetStr("LANDING_LENGTH_LABEL");  }  }
	[NotNull]  public static string LANDING_WIDTH  {  get  {  return RC.GetStr("LANDING_WIDTH");  }  }
	[NotNull]  public static string LANDING_WIDTH_LABEL  {  get  {  return RC.GetStr("LANDING_WIDTH_LABEL");  }  }
	/// <summary>
	/// Takes two values, like the generic job view error entry: arg0 sits at index 0 and arg1 at
	/// index 1. Callers must keep that order to line each value up with its slot.
	/// </summary>
	[NotNull]  public static string LANG_NOT_AUTHORIZED([NotNull] object arg0, [NotNull] object arg1)  {  return RC.GetStr("LANG_NOT_AUTHORIZED", new object[] { arg0, arg1 });  }
	[NotNull]  public static string LANGUAGE_ALL  {  get  {  return RC.GetStr("LANGUAGE_ALL");  }  }
	[NotNull]  public static string LANGUAGE_MENU  {  get  {  return RC.GetStr("LANGUAGE_MENU");  }  }
	[NotNull]  public static string LAST  {  get  {  return RC.GetStr("LAST");  }  }
	/// <summary>
	/// LATITUDE is a method, not a property. It must be called with a value; writing RS.LATITUDE
	/// without parentheses refers to a method group and does not produce a string.
	/// </summary>
	[NotNull]  public static string LATITUDE([NotNull] object arg0)  {  return RC.GetStr("LATITUDE", new object[] { arg0 });  }
	[NotNull]  public static string LBR_CONT  {  get  {  return RC.GetStr("LBR_CONT");  }  }
	[NotNull]  public static string LBR_EFF_NC_COL  {  get  {  return RC.GetStr("LBR_EFF_NC_COL");  }  }
	[NotNull]  public static string LBR_EFF_NC_PRM_COL  {  get  {  return RC.GetStr("LBR_EFF_NC_PRM_COL");  }  }
	[NotNull]  public static string LBR_EFF_NC_PRM_TXT  {  get  {  return RC.GetStr("LBR_EFF_NC_PRM_TXT");  }  }
	[NotNull]  public static string LBR_EFF_NC_TXT  {  get  {  return RC.GetStr("LBR_EFF_NC_TXT");  }  }
	[NotNull]  public static string LBR_EFF_REM_BRK_COL  {  get  {  return RC.GetStr("LBR_EFF_REM_BRK_COL");  }  }
	/// <summary>
	/// The _REMODEL suffix makes this a key separate from LBR_EFF_REM_BRK_COL on the line above.
	/// Reading one never returns the other's text.
	/// </summary>
	[NotNull]  public static string LBR_EFF_REM_BRK_COL_REMODEL  {  get  {  return RC.GetStr("LBR_EFF_REM_BRK_COL_REMODEL");  }  }
	[NotNull]  public static string LBR_EFF_REM_BRK_TXT  {  get  {  return RC.GetStr("LBR_EFF_REM_BRK_TXT");  }  }
	[NotNull]  public static string LBR_EFF_REM_FAC_COL  {  get  {  return RC.GetStr("LBR_EFF_REM_FAC_COL");  }  }
	[NotNull]  public static string LBR_EFF_REM_FAC_TXT  {  get  {  return RC.GetStr("LBR_EFF_REM_FAC_TXT");  }  }
	[NotNull]  public static string LBR_EFF_REM_PRM_COL  {  get  {  return RC.GetStr("LBR_EFF_REM_PRM_COL");  }  }
	[NotNull]  public static string LBR_EFF_REM_PRM_TXT  {  get  {  return RC.GetStr("LBR_EFF_REM_PRM_TXT");  }  }
	/// <summary>
	/// The LBR_EFF_ entries vary by several name segments, and each full combination is a literal
	/// of its own. None is derived from another, so adding a new combination means adding a new
	/// member with a matching key.
	/// </summary>
	[NotNull]  public static string LBR_EFF_RSR_BRK_TXT  {  get  {  return RC.GetStr("LBR_EFF_RSR_BRK_TXT");  }  }
	[NotNull]  public static string LBR_EFF_RSR_FAC_COL  {  get  {  return RC.GetStr("LBR_EFF_RSR_FAC_COL");  }  }
	[NotNull]  public static string LBR_EFF_RSR_FAC_TXT  {  get  {  return RC.GetStr("LBR_EFF_RSR_FAC_TXT");  }  }
	[NotNull]  public static string LBR_EFF_RSR_PRM_COL  {  get  {  return RC.GetStr("LBR_EFF_RSR_PRM_COL");  }  }
	[NotNull]  public static string LBR_EFF_RSR_PRM_TXT  {  get  {  return RC.GetStr("LBR_EFF_RSR_PRM_TXT");  }  }
	[NotNull]  public static string LBR_HOMEOWNER  {  get  {  return RC.GetStr("LBR_HOMEOWNER");  }  }
	[NotNull]  public static string LCM_DIFFERENT_CANNOT_COPY  {  get  {  return RC.GetStr("LCM_DIFFERENT_CANNOT_COPY");  }  }
	[NotNull]  public static string LCM_DIFFERENT_CANNOT_COPY_ITEMS  {  get  {  return RC.GetStr("LCM_DIFFERENT_CANNOT_COPY_ITEMS");  }  }
	[NotNull]  public static string LCM_DIFFERENT_CANNOT_MERGE  {  get  {  return RC.GetStr("LCM_DIFFERENT_CANNOT_MERGE");  }  }
	/// <summary>
	/// Takes one value, while the three LCM_DIFFERENT_ entries before it take none. All four are
	/// separate keys, and only this one passes an argument array.
	/// </summary>
	[NotNull]  public static string LCM_DIFFERENT_ITEMS_REMOVED([NotNull] object arg0)  {  return RC.GetStr("LCM_DIFFERENT_ITEMS_REMOVED", new object[] { arg0 });  }
	[NotNull]  public static string LEARN_MORE  {  get  {  return RC.GetStr("LEARN_MORE");  }  }
	[NotNull]  public static string LENGTH  {  get  {  return RC.GetStr("LENGTH");  }  }
	[NotNull]  public static string LENGTH_INCHES  {  get  {  return RC.GetStr("LENGTH_INCHES");  }  }
	[NotNull]  public static string LENGTH_LABEL  {  get  {  return RC.GetStr("LENGTH_LABEL");  }  }
	[NotNull]  public static string LESS_THAN_1_YEAR  {  get  {  return RC.GetStr("LESS_THAN_1_YEAR");  }  }
	[NotNull]  public static string LESS_THAN_1000  {  get  {  return RC.GetStr("LESS_THAN_1000");  }  }
	[NotNull]  public static string LESS_THAN_THREE_TRADES  {  get  {  return RC.GetStr("LESS_THAN_THREE_TRADES");  }  }
	[NotNull]  public static string LICENCE_CLIENT_ERROR  {  get  {  return RC.GetStr("LICENCE_CLIENT_ERROR");  }  }
	/// <summary>
	/// This is the largest argument list in the block: three values fill a three-element array in
	/// parameter order. For example, LIFE_EXP(a, b, c) passes { a, b, c }, with a at index 0 and c
	/// at index 2.
	/// </summary>
	[NotNull]  public static string LIFE_EXP([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2)  {  return RC.GetStr("LIFE_EXP", new object[] { arg0, arg1, arg2 });  }
}
}
