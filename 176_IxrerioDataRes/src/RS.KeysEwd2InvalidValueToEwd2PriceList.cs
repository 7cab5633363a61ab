/*
 * Exposes a block of text keys as static members of the partial class RS. Each member passes a
 * fixed key string to RC.GetStr and returns the result unchanged. Keys that need no values are
 * read-only properties. Keys that take values are methods whose Object parameters go to RC.GetStr
 * in the same order, after the key. RS keeps no fields or state, so every read repeats the call,
 * and callers can use members in any order.
 */
using System;
using System.Runtime;
using System.Resources;

using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The key literal matches the property name here and in every other member of this part
		/// except EWD2_PRICE_LIST___0. Renaming a property therefore leaves it sending its old key
		/// until the string literal is edited as well.
		/// </summary>
		[NotNull] public static String EWD2_INVALID_VALUE		{ get { return RC.GetStr ("EWD2_INVALID_VALUE"); } }
		[NotNull] public static String EWD2_ITEM				{ get { return RC.GetStr ("EWD2_ITEM"); } }
		[NotNull] public static String EWD2_ITEM_ACT_INFO_TITLE { get { return RC.GetStr ("EWD2_ITEM_ACT_INFO_TITLE"); } }
		[NotNull] public static String EWD2_ITEM_ACT_TO_MODIFY	{ get { return RC.GetStr ("EWD2_ITEM_ACT_TO_MODIFY"); } }

		/// <summary>
		/// Takes three positional arguments, the most any member in this part takes. arg0, arg1 and
		/// arg2 reach RC.GetStr in that order after the key, so reordering the parameters here
		/// changes which value lands in which slot.
		/// </summary>
		[NotNull] public static String EWD2_ITEM_ALREADY_EXISTS_ADD (
			[NotNull] Object arg0,
			[NotNull] Object arg1,
			[NotNull] Object arg2
		) {
			return RC.GetStr ("EWD2_ITEM_ALREADY_EXISTS_ADD", arg0, arg1, arg2);
		}

		/// <summary>
		/// Getter bodies create no cache. Reading EWD2_ITEM_AMOUNT twice makes two RC.GetStr calls,
		/// and a caller that stores the returned string keeps that one value rather than re-reading
		/// it.
		/// </summary>
		[NotNull] public static String EWD2_ITEM_AMOUNT			{ get { return RC.GetStr ("EWD2_ITEM_AMOUNT"); } }
		[NotNull] public static String EWD2_ITEM_CODE			{ get { return RC.GetStr ("EWD2_ITEM_CODE"); } }

		/// <summary>
		/// Two-argument form. For EWD2_ITEM_COUNT(3, 10), both ints are boxed into Object and
		/// RC.GetStr receives ("EWD2_ITEM_COUNT", 3, 10).
		/// </summary>
		[NotNull] public static String EWD2_ITEM_COUNT (
			[NotNull] Object arg0,
			[NotNull] Object arg1
		) {
			return RC.GetStr ("EWD2_ITEM_COUNT", arg0, arg1);
		}

		[NotNull] public static String EWD2_ITEM_DESCRIPTION	{ get { return RC.GetStr ("EWD2_ITEM_DESCRIPTION"); } }
		[NotNull] public static String EWD2_ITEM_IMAGE			{ get { return RC.GetStr ("EWD2_ITEM_IMAGE"); } }
		
		/// <summary>
		/// Parameters are named only by position, so callers must pass values in the order
		/// RC.GetStr is given them. Nothing here checks their runtime types.
		/// </summary>
		[NotNull] public static String EWD2_ITEM_INFO (
			[NotNull] Object arg0,
			[NotNull] Object arg1
		) {
			return RC.GetStr ("EWD2_ITEM_INFO", arg0, arg1);
		}

		/// <summary>
		/// The properties from here through EWD2_LABOR_HRS_INVALID are plain lookups with no
		/// arguments; only the key string differs between them.
		/// </summary>
		[NotNull] public static String EWD2_ITEM_IS_A_NOTE					{ get { return RC.GetStr ("EWD2_ITEM_IS_A_NOTE"); } }
		[NotNull] public static String EWD2_ITEM_IS_A_SOUND_CLIP			{ get { return RC.GetStr ("EWD2_ITEM_IS_A_SOUND_CLIP"); } }
		[NotNull] public static String EWD2_ITEM_IS_AN_IMAGE				{ get { return RC.GetStr ("EWD2_ITEM_IS_AN_IMAGE"); } }
		[NotNull] public static String EWD2_ITEM_TOTAL_EXCEEDS_MAX			{ get { return RC.GetStr ("EWD2_ITEM_TOTAL_EXCEEDS_MAX"); } }
		[NotNull] public static String EWD2_JIFE_CANCEL						{ get { return RC.GetStr ("EWD2_JIFE_CANCEL"); } }
		[NotNull] public static String EWD2_JIFE_OK_NOTHING_SELECTED		{ get { return RC.GetStr ("EWD2_JIFE_OK_NOTHING_SELECTED"); } }
		[NotNull] public static String EWD2_LABOR_CODE						{ get { return RC.GetStr ("EWD2_LABOR_CODE"); } }
		[NotNull] public static String EWD2_LABOR_HOMEOWNER					{ get { return RC.GetStr ("EWD2_LABOR_HOMEOWNER"); } }
		[NotNull] public static String EWD2_LABOR_HOURS						{ get { return RC.GetStr ("EWD2_LABOR_HOURS"); } }
		[NotNull] public static String EWD2_LABOR_HRS_EXCEED_MAX			{ get { return RC.GetStr ("EWD2_LABOR_HRS_EXCEED_MAX"); } }
		[NotNull] public static String EWD2_LABOR_HRS_INVALID				{ get { return RC.GetStr ("EWD2_LABOR_HRS_INVALID"); } }

		/// <summary>
		/// Single-argument form. NotNull on arg0 is an attribute only, and this method adds no null
		/// check of its own before forwarding the value.
		/// </summary>
		[NotNull] public static String EWD2_LABOR_HRS_MUST_BE_GREATER (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_LABOR_HRS_MUST_BE_GREATER", arg0);
		}

		[NotNull] public static String EWD2_LABOR_HRS_UNIT_NEGATIVE			{ get { return RC.GetStr ("EWD2_LABOR_HRS_UNIT_NEGATIVE"); } }
		[NotNull] public static String EWD2_LARGE_EXTENDED_ITEM_PRICE		{ get { return RC.GetStr ("EWD2_LARGE_EXTENDED_ITEM_PRICE"); } }
		[NotNull] public static String EWD2_LEVEL_NEEDS_NAME				{ get { return RC.GetStr ("EWD2_LEVEL_NEEDS_NAME"); } }
		[NotNull] public static String EWD2_LIFE							{ get { return RC.GetStr ("EWD2_LIFE"); } }

		/// <summary>
		/// Passes arg0 straight through like the other one-argument members. A caller with a number
		/// such as 15 supplies it boxed as Object, not as a string.
		/// </summary>
		[NotNull] public static String EWD2_LIFE_EXPECTANCY (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_LIFE_EXPECTANCY", arg0);
		}

		/// <summary>
		/// EWD2_LIMIT, EWD2_LIMIT_LABEL and EWD2_LIMITS are three separate keys. Their similar
		/// names share nothing in code, and each getter does its own lookup.
		/// </summary>
		[NotNull] public static String EWD2_LIMIT							{ get { return RC.GetStr ("EWD2_LIMIT"); } }
		[NotNull] public static String EWD2_LIMIT_LABEL						{ get { return RC.GetStr ("EWD2_LIMIT_LABEL"); } }
		[NotNull] public static String EWD2_LIMITS							{ get { return RC.GetStr ("EWD2_LIMITS"); } }
		/// <summary>
		/// The EWD2_LIN_ prefix is part of the key string as spelled. RS treats it as no grouping,
		/// so these getters behave the same as any other property.
		/// </summary>
		[NotNull] public static String EWD2_LIN_ITEM_PAD_SUMMARY_CALC_CHANGE	{ get { return RC.GetStr ("EWD2_LIN_ITEM_PAD_SUMMARY_CALC_CHANGE"); } }
		[NotNull] public static String EWD2_LIN_ITEM_PAD_SUMMARY_DEPR_CHANGE	{ get { return RC.GetStr ("EWD2_LIN_ITEM_PAD_SUMMARY_DEPR_CHANGE"); } }
		[NotNull] public static String EWD2_LIN_PAD_VALID_CHARS					{ get { return RC.GetStr ("EWD2_LIN_PAD_VALID_CHARS"); } }
		[NotNull] public static String EWD2_LIN_SAVE_EMPTY_NOTE					{ get { return RC.GetStr ("EWD2_LIN_SAVE_EMPTY_NOTE"); } }
		[NotNull] public static String EWD2_M_M								{ get { return RC.GetStr ("EWD2_M_M"); } }

		/// <summary>
		/// Each key that takes values exists here only as a method, so it cannot be read as a
		/// property. A caller wanting the EWD2_MACRO_ALREADY_EXISTS text must supply arg0.
		/// </summary>
		[NotNull] public static String EWD2_MACRO_ALREADY_EXISTS (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_MACRO_ALREADY_EXISTS", arg0);
		}

		/// <summary>
		/// Argument-free lookups again, from EWD2_MACRO_CANT_CONTAIN_UPGRADE_ITEMS through
		/// EWD2_MACRO_ITEMS_DIFFER. Each getter sends only its own key.
		/// </summary>
		[NotNull] public static String EWD2_MACRO_CANT_CONTAIN_UPGRADE_ITEMS { get { return RC.GetStr ("EWD2_MACRO_CANT_CONTAIN_UPGRADE_ITEMS"); } }
		[NotNull] public static String EWD2_MACRO_CODE_EMPTY				 { get { return RC.GetStr ("EWD2_MACRO_CODE_EMPTY"); } }
		[NotNull] public static String EWD2_MACRO_CODE_INVALID				 { get { return RC.GetStr ("EWD2_MACRO_CODE_INVALID"); } }
		[NotNull] public static String EWD2_MACRO_EXISTS_REPLACE			 { get { return RC.GetStr ("EWD2_MACRO_EXISTS_REPLACE"); } }
		[NotNull] public static String EWD2_MACRO_ITEMS_DIFFER				 { get { return RC.GetStr ("EWD2_MACRO_ITEMS_DIFFER"); } }

		/// <summary>
		/// The one argument is forwarded after the key. Calling EWD2_MACRO_NOT_FOUND(name) gives
		/// RC.GetStr ("EWD2_MACRO_NOT_FOUND", name).
		/// </summary>
		[NotNull] public static String EWD2_MACRO_NOT_FOUND (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_MACRO_NOT_FOUND", arg0);
		}

		/// <summary>
		/// Properties in this run share one shape, so adding a key of the same kind means copying a
		/// line and editing both the name and the literal to match.
		/// </summary>
		[NotNull] public static String EWD2_MACRO_SAVE_NO_ITEMS		{ get { return RC.GetStr ("EWD2_MACRO_SAVE_NO_ITEMS"); } }
		[NotNull] public static String EWD2_MACRO_TABLE_LOCKED		{ get { return RC.GetStr ("EWD2_MACRO_TABLE_LOCKED"); } }
		[NotNull] public static String EWD2_MACROS					{ get { return RC.GetStr ("EWD2_MACROS"); } }
		[NotNull] public static String EWD2_MASONRY					{ get { return RC.GetStr ("EWD2_MASONRY"); } }
		[NotNull] public static String EWD2_MATERIAL_SALES_TAX		{ get { return RC.GetStr ("EWD2_MATERIAL_SALES_TAX"); } }
		[NotNull] public static String EWD2_MATERIALS				{ get { return RC.GetStr ("EWD2_MATERIALS"); } }
		[NotNull] public static String EWD2_MEASURE_UNIT_SL			{ get { return RC.GetStr ("EWD2_MEASURE_UNIT_SL"); } }
		[NotNull] public static String EWD2_MECHANICAL				{ get { return RC.GetStr ("EWD2_MECHANICAL"); } }
		[NotNull] public static String EWD2_METALS					{ get { return RC.GetStr ("EWD2_METALS"); } }
		[NotNull] public static String EWD2_MIL_INVALID_AGE			{ get { return RC.GetStr ("EWD2_MIL_INVALID_AGE"); } }
		[NotNull] public static String EWD2_MIL_ITEM_NOT_FOUND		{ get { return RC.GetStr ("EWD2_MIL_ITEM_NOT_FOUND"); } }
		[NotNull] public static String EWD2_MIL_NO_QUANTITY			{ get { return RC.GetStr ("EWD2_MIL_NO_QUANTITY"); } }
		[NotNull] public static String EWD2_MIL_ONLINE				{ get { return RC.GetStr ("EWD2_MIL_ONLINE"); } }

		/// <summary>
		/// arg0 is passed as the only value after the key. Whatever the caller hands in, including
		/// a boxed number or date value, reaches RC.GetStr unchanged.
		/// </summary>
		[NotNull] public static String EWD2_MIL_UPDATED (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_MIL_UPDATED", arg0);
		}

		/// <summary>
		/// Plain key lookups resume here and continue up to EWD2_MISCELLANEOUS. EWD2_MISC and
		/// EWD2_MISCELLANEOUS are distinct keys, not aliases.
		/// </summary>
		[NotNull] public static String EWD2_MIL_VIEW_FEATURE	{ get { return RC.GetStr ("EWD2_MIL_VIEW_FEATURE"); } }
		[NotNull] public static String EWD2_MIR_CANCEL			{ get { return RC.GetStr ("EWD2_MIR_CANCEL"); } }
		[NotNull] public static String EWD2_MIR_OK_NOT_COMPLETE	{ get { return RC.GetStr ("EWD2_MIR_OK_NOT_COMPLETE"); } }
		[NotNull] public static String EWD2_MISC				{ get { return RC.GetStr ("EWD2_MISC"); } }
		[NotNull] public static String EWD2_MISCELLANEOUS		{ get { return RC.GetStr ("EWD2_MISCELLANEOUS"); } }

		/// <summary>
		/// Two arguments are forwarded in order. For the call EWD2_MISSING_ITEM_CAT_SEL_FROM_PL(x,
		/// y), RC.GetStr sees ("EWD2_MISSING_ITEM_CAT_SEL_FROM_PL", x, y).
		/// </summary>
		[NotNull] public static String EWD2_MISSING_ITEM_CAT_SEL_FROM_PL (
			[NotNull] Object arg0,
			[NotNull] Object arg1
		) {
			return RC.GetStr ("EWD2_MISSING_ITEM_CAT_SEL_FROM_PL", arg0, arg1);
		}

		/// <summary>
		/// Shares the EWD2_MISSING_ prefix with its neighbours but takes one argument rather than
		/// two. The parameter count is fixed per key, and a call with the wrong count does not
		/// compile.
		/// </summary>
		[NotNull] public static String EWD2_MISSING_ITEM_FROM_PL (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_MISSING_ITEM_FROM_PL", arg0);
		}

		/// <summary>
		/// Same two-argument shape as EWD2_MISSING_ITEM_CAT_SEL_FROM_PL just above. Only the key
		/// literal tells the two apart.
		/// </summary>
		[NotNull] public static String EWD2_MISSING_LIN_ITEM_REPLACE (
			[NotNull] Object arg0,
			[NotNull] Object arg1
		) {
			return RC.GetStr ("EWD2_MISSING_LIN_ITEM_REPLACE", arg0, arg1);
		}

		/// <summary>
		/// A long run of argument-free properties follows, through EWD2_MW. Each access is an
		/// independent RC.GetStr call with no shared or cached result.
		/// </summary>
		[NotNull] public static String EWD2_MODIFY_BASE_SERVICE_CHARGE			{ get { return RC.GetStr ("EWD2_MODIFY_BASE_SERVICE_CHARGE"); } }
		[NotNull] public static String EWD2_MODIFY_COMPONENT					{ get { return RC.GetStr ("EWD2_MODIFY_COMPONENT"); } }
		[NotNull] public static String EWD2_MODIFY_HOMEOWNER_LABOR_ON_COMPONENT	{ get { return RC.GetStr ("EWD2_MODIFY_HOMEOWNER_LABOR_ON_COMPONENT"); } }
		[NotNull] public static String EWD2_MODIFY_ITEM							{ get { return RC.GetStr ("EWD2_MODIFY_ITEM"); } }
		[NotNull] public static String EWD2_MODIFY_LABOR_ON_COMPONENTS			{ get { return RC.GetStr ("EWD2_MODIFY_LABOR_ON_COMPONENTS"); } }
		[NotNull] public static String EWD2_MODIFY_LABOR_ON_SUPP_EVENTS			{ get { return RC.GetStr ("EWD2_MODIFY_LABOR_ON_SUPP_EVENTS"); } }
		[NotNull] public static String EWD2_MODIFY_LIN_ITEM						{ get { return RC.GetStr ("EWD2_MODIFY_LIN_ITEM"); } }
		[NotNull] public static String EWD2_MODIFY_LIN_ITEM_IMAGE				{ get { return RC.GetStr ("EWD2_MODIFY_LIN_ITEM_IMAGE"); } }
		[NotNull] public static String EWD2_MODIFY_LIN_ITEM_NOTE				{ get { return RC.GetStr ("EWD2_MODIFY_LIN_ITEM_NOTE"); } }
		[NotNull] public static String EWD2_MODIFY_LIN_ITEM_SOUND				{ get { return RC.GetStr ("EWD2_MODIFY_LIN_ITEM_SOUND"); } }
		[NotNull] public static String EWD2_MODIFY_SUM_ITEM						{ get { return RC.GetStr ("EWD2_MODIFY_SUM_ITEM"); } }
		[NotNull] public static String EWD2_MODIFY_SUPP_EVENTS					{ get { return RC.GetStr ("EWD2_MODIFY_SUPP_EVENTS"); } }
		[NotNull] public static String EWD2_MULTI								{ get { return RC.GetStr ("EWD2_MULTI"); } }
		[NotNull] public static String EWD2_MUST_ENTER_NUMERIC_VAL				{ get { return RC.GetStr ("EWD2_MUST_ENTER_NUMERIC_VAL"); } }
		[NotNull] public static String EWD2_MUST_ENTER_VAL						{ get { return RC.GetStr ("EWD2_MUST_ENTER_VAL"); } }
		[NotNull] public static String EWD2_MUST_SELECT_COLUMN					{ get { return RC.GetStr ("EWD2_MUST_SELECT_COLUMN"); } }
		[NotNull] public static String EWD2_MW									{ get { return RC.GetStr ("EWD2_MW"); } }

		/// <summary>
		/// The REMOVE and REPLACE variants here are distinct keys with identical single-argument
		/// shapes. Calling the wrong one still compiles and only changes which key is sent.
		/// </summary>
		[NotNull] public static String EWD2_NEGATIVE_HOMEOWNER_ADJUST_REMOVE (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NEGATIVE_HOMEOWNER_ADJUST_REMOVE", arg0);
		}

		[NotNull] public static String EWD2_NEGATIVE_HOMEOWNER_ADJUST_REPLACE (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NEGATIVE_HOMEOWNER_ADJUST_REPLACE", arg0);
		}

		/// <summary>
		/// Same pairing as the homeowner variants above: REMOVE and REPLACE take one argument each
		/// and differ only in their key literal.
		/// </summary>
		[NotNull] public static String EWD2_NEGATIVE_MARKET_COND_REMOVE (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NEGATIVE_MARKET_COND_REMOVE", arg0);
		}

		[NotNull] public static String EWD2_NEGATIVE_MARKET_COND_REPLACE (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NEGATIVE_MARKET_COND_REPLACE", arg0);
		}
		
		/// <summary>
		/// More argument-free keys, from EWD2_NEW_LABOR_HRS_NOT_CHANGED through EWD2_NO_ADDON_DEFS.
		/// </summary>
		[NotNull] public static String EWD2_NEW_LABOR_HRS_NOT_CHANGED	{ get { return RC.GetStr ("EWD2_NEW_LABOR_HRS_NOT_CHANGED"); } }
		[NotNull] public static String EWD2_NEW_LIMIT_LABEL				{ get { return RC.GetStr ("EWD2_NEW_LIMIT_LABEL"); } }
		[NotNull] public static String EWD2_NO							{ get { return RC.GetStr ("EWD2_NO"); } }
		[NotNull] public static String EWD2_NO_ADDON_DEFS				{ get { return RC.GetStr ("EWD2_NO_ADDON_DEFS"); } }

		/// <summary>
		/// The one argument follows the key, so RC.GetStr gets ("EWD2_NO_DEF_PL_CHOOSE", arg0).
		/// </summary>
		[NotNull] public static String EWD2_NO_DEF_PL_CHOOSE (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NO_DEF_PL_CHOOSE", arg0);
		}

		/// <summary>
		/// EWD2_NO_ERROR is an ordinary key lookup like its neighbours. Its getter returns whatever
		/// RC.GetStr gives for that key, not an empty or fixed value.
		/// </summary>
		[NotNull] public static String EWD2_NO_ERROR					{ get { return RC.GetStr ("EWD2_NO_ERROR"); } }
		[NotNull] public static String EWD2_NO_FEE_INFO					{ get { return RC.GetStr ("EWD2_NO_FEE_INFO"); } }
		[NotNull] public static String EWD2_NO_ILLUSTRATION_DEFINED		{ get { return RC.GetStr ("EWD2_NO_ILLUSTRATION_DEFINED"); } }
		[NotNull] public static String EWD2_NO_ITEMS_FOUND				{ get { return RC.GetStr ("EWD2_NO_ITEMS_FOUND"); } }
		[NotNull] public static String EWD2_NO_LABOR_BURDENS			{ get { return RC.GetStr ("EWD2_NO_LABOR_BURDENS"); } }
		[NotNull] public static String EWD2_NO_LABOR_BURDENS_V			{ get { return RC.GetStr ("EWD2_NO_LABOR_BURDENS_V"); } }
		[NotNull] public static String EWD2_NO_MIL_FEATURES_FOUND		{ get { return RC.GetStr ("EWD2_NO_MIL_FEATURES_FOUND"); } }
		[NotNull] public static String EWD2_NO_REPLACEMENT				{ get { return RC.GetStr ("EWD2_NO_REPLACEMENT"); } }
		[NotNull] public static String EWD2_NO_RES						{ get { return RC.GetStr ("EWD2_NO_RES"); } }

		/// <summary>
		/// EWD2_NO_RES_DEPT takes arg0, while EWD2_NO_RES just above is a property. The two are
		/// separate keys, not one lookup with an optional value.
		/// </summary>
		[NotNull] public static String EWD2_NO_RES_DEPT (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NO_RES_DEPT", arg0);
		}

		[NotNull] public static String EWD2_NO_ROOM_FOUND				{ get { return RC.GetStr ("EWD2_NO_ROOM_FOUND"); } }
		[NotNull] public static String EWD2_NO_SALES_TAXES				{ get { return RC.GetStr ("EWD2_NO_SALES_TAXES"); } }
		[NotNull] public static String EWD2_NO_SOUND					{ get { return RC.GetStr ("EWD2_NO_SOUND"); } }
		[NotNull] public static String EWD2_NO_TRADE					{ get { return RC.GetStr ("EWD2_NO_TRADE"); } }
		[NotNull] public static String EWD2_NON_M_M						{ get { return RC.GetStr ("EWD2_NON_M_M"); } }
		[NotNull] public static String EWD2_NON_MATERIAL				{ get { return RC.GetStr ("EWD2_NON_MATERIAL"); } }
		[NotNull] public static String EWD2_NONRECOVERABLE				{ get { return RC.GetStr ("EWD2_NONRECOVERABLE"); } }
		[NotNull] public static String EWD2_NOT_APPLICABLE				{ get { return RC.GetStr ("EWD2_NOT_APPLICABLE"); } }
		[NotNull] public static String EWD2_NOT_IMPORTED				{ get { return RC.GetStr ("EWD2_NOT_IMPORTED"); } }

		/// <summary>
		/// Forwards arg0 after the key, in the same form as the other single-argument members of
		/// this part.
		/// </summary>
		[NotNull] public static String EWD2_NOT_IN_PL_ADD (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NOT_IN_PL_ADD", arg0);
		}

		[NotNull] public static String EWD2_NOT_IN_PL_FOR_ITEM			{ get { return RC.GetStr ("EWD2_NOT_IN_PL_FOR_ITEM"); } }

		/// <summary>
		/// One argument, forwarded unchanged. Nothing in this method inspects or converts arg0
		/// before the call.
		/// </summary>
		[NotNull] public static String EWD2_NOT_JPEGS (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NOT_JPEGS", arg0);
		}

		[NotNull] public static String EWD2_NOT_ROOMS_LEVELS_SELECTED	{ get { return RC.GetStr ("EWD2_NOT_ROOMS_LEVELS_SELECTED"); } }
		[NotNull] public static String EWD2_NOTHING_TO_DELETE			{ get { return RC.GetStr ("EWD2_NOTHING_TO_DELETE"); } }

		/// <summary>
		/// The trailing underscore is part of both the method name and the key literal, so the two
		/// still match.
		/// </summary>
		[NotNull] public static String EWD2_NUM_ITEMS_SELECTED_ (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_NUM_ITEMS_SELECTED_", arg0);
		}

		/// <summary>
		/// Argument-free keys run from EWD2_OLD_LIMIT_LABEL through EWD2_PL_SELECTORS.
		/// EWD2_OLD_LIMIT_LABEL and EWD2_NEW_LIMIT_LABEL are looked up separately.
		/// </summary>
		[NotNull] public static String EWD2_OLD_LIMIT_LABEL				{ get { return RC.GetStr ("EWD2_OLD_LIMIT_LABEL"); } }
		[NotNull] public static String EWD2_ONLY_JPEGS_ALLOWED			{ get { return RC.GetStr ("EWD2_ONLY_JPEGS_ALLOWED"); } }
		[NotNull] public static String EWD2_ONLY_WAV_ALLOWED			{ get { return RC.GetStr ("EWD2_ONLY_WAV_ALLOWED"); } }
		[NotNull] public static String EWD2_ONSITE						{ get { return RC.GetStr ("EWD2_ONSITE"); } }
		[NotNull] public static String EWD2_OTHER_VARIABLES				{ get { return RC.GetStr ("EWD2_OTHER_VARIABLES"); } }
		[NotNull] public static String EWD2_PERCENTAGE					{ get { return RC.GetStr ("EWD2_PERCENTAGE"); } }
		[NotNull] public static String EWD2_PERMIT						{ get { return RC.GetStr ("EWD2_PERMIT"); } }
		[NotNull] public static String EWD2_PHASE						{ get { return RC.GetStr ("EWD2_PHASE"); } }
		[NotNull] public static String EWD2_PL_CATEGORY					{ get { return RC.GetStr ("EWD2_PL_CATEGORY"); } }
		[NotNull] public static String EWD2_PL_CATS						{ get { return RC.GetStr ("EWD2_PL_CATS"); } }
		[NotNull] public static String EWD2_PL_COMPONENTS				{ get { return RC.GetStr ("EWD2_PL_COMPONENTS"); } }
		[NotNull] public static String EWD2_PL_FILTER_NOT_FOUND			{ get { return RC.GetStr ("EWD2_PL_FILTER_NOT_FOUND"); } }
		[NotNull] public static String EWD2_PL_ITEMS					{ get { return RC.GetStr ("EWD2_PL_ITEMS"); } }
		[NotNull] public static String EWD2_PL_NOT_FOUND				{ get { return RC.GetStr ("EWD2_PL_NOT_FOUND"); } }
		[NotNull] public static String EWD2_PL_PLACEHOLDER				{ get { return RC.GetStr ("EWD2_PL_PLACEHOLDER"); } }
		[NotNull] public static String EWD2_PL_READ_ONLY				{ get { return RC.GetStr ("EWD2_PL_READ_ONLY"); } }
		[NotNull] public static String EWD2_PL_SELECTORS				{ get { return RC.GetStr ("EWD2_PL_SELECTORS"); } }

		/// <summary>
		/// EWD2_POWER_GRID_ERROR_IN_CALC needs arg0, and EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG below
		/// is a separate argument-free key. Callers choose which of the two to use.
		/// </summary>
		[NotNull] public static String EWD2_POWER_GRID_ERROR_IN_CALC (
			[NotNull] Object arg0
		) {
			return RC.GetStr ("EWD2_POWER_GRID_ERROR_IN_CALC", arg0);
		}

		/// <summary>
		/// A property with no parameters, so it sends only its key. It does not call the
		/// one-argument method above.
		/// </summary>
		[NotNull] public static String EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG { get { return RC.GetStr ("EWD2_POWER_GRID_ERROR_IN_CALC_NO_MSG"); } }
		[NotNull] public static String EWD2_PREPARE_FOR_SAVE_MACRO			{ get { return RC.GetStr ("EWD2_PREPARE_FOR_SAVE_MACRO"); } }
		[NotNull] public static String EWD2_PRICE							{ get { return RC.GetStr ("EWD2_PRICE"); } }
		[NotNull] public static String EWD2_PRICE_ATTR_DIFFER_FROM_PL		{ get { return RC.GetStr ("EWD2_PRICE_ATTR_DIFFER_FROM_PL"); } }
		[NotNull] public static String EWD2_PRICE_ATTRS						{ get { return RC.GetStr ("EWD2_PRICE_ATTRS"); } }
		[NotNull] public static String EWD2_PRICE_DATE						{ get { return RC.GetStr ("EWD2_PRICE_DATE"); } }

		/// <summary>
		/// The member name cannot hold the key's characters, because '-', '{' and '}' are not
		/// allowed in a C# identifier. Each is written as an underscore in the name, while the
		/// literal keeps them.
		/// </summary>
		[NotNull] public static String EWD2_PRICE_LIST___0 (
			[NotNull] Object arg0
		) {
			// The key itself contains the text {0} and is passed exactly as written, with arg0 as
			// a separate argument. Editing those characters changes the key that RC.GetStr
			// receives.
			return RC.GetStr ("EWD2_PRICE_LIST_-_{0}", arg0);
		}

		/// <summary>
		/// Last two keys in this part. Other RS members may live in other parts of the partial
		/// class, and a member name declared in two parts is a compile error.
		/// </summary>
		[NotNull] public static String EWD2_PRICE_LIST_CONTENTS_RESULTS	{ get { return RC.GetStr ("EWD2_PRICE_LIST_CONTENTS_RESULTS"); } }
		[NotNull] public static String EWD2_PRICE_LIST_TAM_RESULTS		{ get { return RC.GetStr ("EWD2_PRICE_LIST_TAM_RESULTS"); } }
	}
}
