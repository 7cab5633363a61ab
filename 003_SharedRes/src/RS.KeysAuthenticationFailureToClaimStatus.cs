/*
 * Exposes a fixed set of string keys as static members of RS. Each property passes a string
 * literal equal to its own name to RC.GetStr and returns the result. Each method does the same and
 * also forwards its object arguments in parameter order. Nothing is stored or cached, so every
 * read or call goes to RC.GetStr again. The members run largely alphabetically from ATTRIBUTES to
 * CLAIM_STATUS, with AUTHENTICATION_FAILURE placed ahead of them. Declaration order has no effect
 * on any result.
 */
using Core.Sys.NoRes;

#pragma warning disable CS1591, CS3011, CS0114, CS0108
namespace Shared.Res {
	public static partial class RS {
		/// <summary>
		/// AUTHENTICATION_FAILURE stands apart from the sorted run below it, and that position
		/// changes nothing, since each member carries its own key. The key literal must stay
		/// identical to the property name because nothing here ties the two together. Renaming the
		/// property without editing the literal, or the reverse, makes the member look up a
		/// different key than its name suggests.
		/// </summary>
		[NotNull]
		static public string AUTHENTICATION_FAILURE { get { return RC.GetStr("AUTHENTICATION_FAILURE"); } }

		/// <summary>
		/// No getter in this class has a backing field. It hands its literal key to RC.GetStr and
		/// returns whatever comes back, so two reads of ATTRIBUTES are two separate calls.
		/// </summary>
		[NotNull]
		static public string ATTRIBUTES { get { return RC.GetStr("ATTRIBUTES"); } }
		/// <summary>
		/// The [NotNull] mark is a declared contract for callers. The getter passes the value from
		/// RC.GetStr through unchanged, so what callers receive is exactly what that call returns.
		/// </summary>
		[NotNull]
		static public string AUGUST { get { return RC.GetStr("AUGUST"); } }
		[NotNull]
		static public string AUTO_DOWNLOAD_PRICE_LIST { get { return RC.GetStr("AUTO_DOWNLOAD_PRICE_LIST"); } }
		[NotNull]
		static public string AUTO_FOUNDATION_SILL { get { return RC.GetStr("AUTO_FOUNDATION_SILL"); } }
		[NotNull]
		static public string AUTO_RENAME_ERROR { get { return RC.GetStr("AUTO_RENAME_ERROR"); } }
		/// <summary>
		/// Abbreviated and full spellings coexist as separate keys. AVAIL_PROJECTS looks up
		/// "AVAIL_PROJECTS", not "AVAILABLE_PROJECTS", and the two are never treated as the same
		/// key.
		/// </summary>
		[NotNull]
		static public string AVAIL_PROJECTS { get { return RC.GetStr("AVAIL_PROJECTS"); } }
		[NotNull]
		static public string AVAILABLE_FORMS { get { return RC.GetStr("AVAILABLE_FORMS"); } }
		[NotNull]
		static public string AVAILABLE_LICENSES_EXCEEDED { get { return RC.GetStr("AVAILABLE_LICENSES_EXCEEDED"); } }
		[NotNull]
		static public string AVAILABLE_REPORTS { get { return RC.GetStr("AVAILABLE_REPORTS"); } }
		[NotNull]
		static public string AVAILABLE_TEMPLATES { get { return RC.GetStr("AVAILABLE_TEMPLATES"); } }
		[NotNull]
		static public string BACK { get { return RC.GetStr("BACK"); } }
		/// <summary>
		/// BACK_PAREN is its own key, not derived from BACK. Each is resolved independently, so
		/// changing the text behind one leaves the other untouched.
		/// </summary>
		[NotNull]
		static public string BACK_PAREN { get { return RC.GetStr("BACK_PAREN"); } }
		[NotNull]
		static public string BAD_INPUT { get { return RC.GetStr("BAD_INPUT"); } }
		[NotNull]
		static public string BAD_RESPONSE_OR_TOOK_TOO_LONG { get { return RC.GetStr("BAD_RESPONSE_OR_TOOK_TOO_LONG"); } }
		[NotNull]
		static public string BARREL { get { return RC.GetStr("BARREL"); } }
		[NotNull]
		static public string BASE_AMOUNT { get { return RC.GetStr("BASE_AMOUNT"); } }
		[NotNull]
		static public string BASE_SERVICE_CHARGES { get { return RC.GetStr("BASE_SERVICE_CHARGES"); } }
		/// <summary>
		/// The _ABBREV and _HOURS variants are distinct keys, not built from BASE_SERVICE_CHARGES.
		/// Each variant is passed to RC.GetStr on its own.
		/// </summary>
		[NotNull]
		static public string BASE_SERVICE_CHARGES_ABBREV { get { return RC.GetStr("BASE_SERVICE_CHARGES_ABBREV"); } }
		[NotNull]
		static public string BASE_SERVICE_CHARGES_HOURS { get { return RC.GetStr("BASE_SERVICE_CHARGES_HOURS"); } }
		[NotNull]
		static public string BAY { get { return RC.GetStr("BAY"); } }
		[NotNull]
		static public string BAY_ROOF { get { return RC.GetStr("BAY_ROOF"); } }
		/// <summary>
		/// BEFORE_TOTAL is the first member here that takes an argument. It calls RC.GetStr with
		/// its key followed by arg0. The parameter is typed object, so any value fits and value
		/// types are boxed; for example, BEFORE_TOTAL(12.5m) passes "BEFORE_TOTAL" and a boxed
		/// decimal 12.5.
		/// </summary>
		[NotNull]
		static public string BEFORE_TOTAL([NotNull] object arg0) { return RC.GetStr("BEFORE_TOTAL", arg0); }
		[NotNull]
		static public string BEHAVIOR { get { return RC.GetStr("BEHAVIOR"); } }
		[NotNull]
		static public string BETA { get { return RC.GetStr("BETA"); } }
		[NotNull]
		static public string BETA_UNLOCK_MSG { get { return RC.GetStr("BETA_UNLOCK_MSG"); } }
		[NotNull]
		static public string BETA_UNLOCK_TITLE { get { return RC.GetStr("BETA_UNLOCK_TITLE"); } }
		[NotNull]
		static public string BIFOLD { get { return RC.GetStr("BIFOLD"); } }
		[NotNull]
		static public string BOTH { get { return RC.GetStr("BOTH"); } }
		[NotNull]
		static public string BOTTOM { get { return RC.GetStr("BOTTOM"); } }
		[NotNull]
		static public string BOW { get { return RC.GetStr("BOW"); } }
		[NotNull]
		static public string BOW_ROOF { get { return RC.GetStr("BOW_ROOF"); } }
		[NotNull]
		static public string BOX { get { return RC.GetStr("BOX"); } }
		[NotNull]
		static public string BOX_ROOF { get { return RC.GetStr("BOX_ROOF"); } }
		[NotNull]
		static public string BREAK { get { return RC.GetStr("BREAK"); } }
		/// <summary>
		/// Each method in this class has a fixed number of parameters, here one. Whatever a caller
		/// supplies reaches RC.GetStr as the single value after the key.
		/// </summary>
		[NotNull]
		static public string BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE([NotNull] object arg0) { return RC.GetStr("BREAK_CHECK_OUT_STATUS_DIFFERENT_USER_SAME_MACHINE", arg0); }
		/// <summary>
		/// The three arguments are forwarded in declared order.
		/// BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER(a, b, c) calls RC.GetStr with the key, then a,
		/// b, c. Swapping values at a call site changes which position each one reaches, and
		/// nothing here inspects them.
		/// </summary>
		[NotNull]
		static public string BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("BREAK_CHECK_OUT_STATUS_ON_DIFFERENT_USER", arg0, arg1, arg2); }
		[NotNull]
		static public string BREAK_CHECK_OUT_STATUS_ON_SAME_USER([NotNull] object arg0) { return RC.GetStr("BREAK_CHECK_OUT_STATUS_ON_SAME_USER", arg0); }
		[NotNull]
		static public string BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN([NotNull] object arg0) { return RC.GetStr("BREAK_CHECK_OUT_STATUS_YOU_ALREADY_OWN", arg0); }
		/// <summary>
		/// BREAK_CHECKED_OUT_ and BREAK_CHECK_OUT_ are two spellings with separate keys. A caller
		/// must pick the member by its exact name, since neither family falls back to the other.
		/// </summary>
		[NotNull]
		static public string BREAK_CHECKED_OUT_STATUS_ERROR([NotNull] object arg0) { return RC.GetStr("BREAK_CHECKED_OUT_STATUS_ERROR", arg0); }
		/// <summary>
		/// This member shares the BREAK_CHECKED_OUT_STATUS_ prefix with the one above but has its
		/// own key and three parameters instead of one.
		/// </summary>
		[NotNull]
		static public string BREAK_CHECKED_OUT_STATUS_QUESTION([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2) { return RC.GetStr("BREAK_CHECKED_OUT_STATUS_QUESTION", arg0, arg1, arg2); }
		[NotNull]
		static public string BSC_CONFIRM_FACTOR_UNIT_COSTS { get { return RC.GetStr("BSC_CONFIRM_FACTOR_UNIT_COSTS"); } }
		[NotNull]
		static public string BSC_DO_NOT_APPLY { get { return RC.GetStr("BSC_DO_NOT_APPLY"); } }
		[NotNull]
		static public string BSC_FACTOR_UNIT_COSTS { get { return RC.GetStr("BSC_FACTOR_UNIT_COSTS"); } }
		[NotNull]
		static public string BSC_NOT_AVAILABLE { get { return RC.GetStr("BSC_NOT_AVAILABLE"); } }
		/// <summary>
		/// BTN_CANCEL is a key separate from CANCEL further down. Callers choose one or the other,
		/// and this class never substitutes one for the other.
		/// </summary>
		[NotNull]
		static public string BTN_CANCEL { get { return RC.GetStr("BTN_CANCEL"); } }
		[NotNull]
		static public string BTN_CLEAR { get { return RC.GetStr("BTN_CLEAR"); } }
		[NotNull]
		static public string BTN_DONE { get { return RC.GetStr("BTN_DONE"); } }
		[NotNull]
		static public string BTN_EULA_ACCEPT { get { return RC.GetStr("BTN_EULA_ACCEPT"); } }
		[NotNull]
		static public string BTN_LOGIN_SKIP { get { return RC.GetStr("BTN_LOGIN_SKIP"); } }
		[NotNull]
		static public string BTN_NO { get { return RC.GetStr("BTN_NO"); } }
		[NotNull]
		static public string BTN_REQUEST_PRICE_LIST { get { return RC.GetStr("BTN_REQUEST_PRICE_LIST"); } }
		[NotNull]
		static public string BTN_SAVE { get { return RC.GetStr("BTN_SAVE"); } }
		[NotNull]
		static public string BTN_SCOPE_ADD { get { return RC.GetStr("BTN_SCOPE_ADD"); } }
		[NotNull]
		static public string BTN_SCOPE_EDIT { get { return RC.GetStr("BTN_SCOPE_EDIT"); } }
		[NotNull]
		static public string BTN_TAP_TO_LOGIN { get { return RC.GetStr("BTN_TAP_TO_LOGIN"); } }
		[NotNull]
		static public string BTN_YES { get { return RC.GetStr("BTN_YES"); } }
		[NotNull]
		static public string BUFFER_READING_TIME_OUT { get { return RC.GetStr("BUFFER_READING_TIME_OUT"); } }
		[NotNull]
		static public string BUILDING_SKETCH { get { return RC.GetStr("BUILDING_SKETCH"); } }
		/// <summary>
		/// For example, BULK_EDIT_TITLE(3) passes the key "BULK_EDIT_TITLE" and the boxed int 3 to
		/// RC.GetStr, then returns that call's result unchanged.
		/// </summary>
		[NotNull]
		static public string BULK_EDIT_TITLE([NotNull] object arg0) { return RC.GetStr("BULK_EDIT_TITLE", arg0); }
		[NotNull]
		static public string CALC { get { return RC.GetStr("CALC"); } }
		[NotNull]
		static public string CALCULATOR { get { return RC.GetStr("CALCULATOR"); } }
		[NotNull]
		static public string CALCULATOR_BACK { get { return RC.GetStr("CALCULATOR_BACK"); } }
		[NotNull]
		static public string CALCULATOR_CLEAR { get { return RC.GetStr("CALCULATOR_CLEAR"); } }
		[NotNull]
		static public string CALCULATOR_VARIABLES { get { return RC.GetStr("CALCULATOR_VARIABLES"); } }
		[NotNull]
		static public string CALIBRATE { get { return RC.GetStr("CALIBRATE"); } }
		[NotNull]
		static public string CALIBRATE_DEVICE_FOR_BETTER_ACCURACY { get { return RC.GetStr("CALIBRATE_DEVICE_FOR_BETTER_ACCURACY"); } }
		[NotNull]
		static public string CALIBRATION { get { return RC.GetStr("CALIBRATION"); } }
		[NotNull]
		static public string CALIBRATION_SUCCESSFUL { get { return RC.GetStr("CALIBRATION_SUCCESSFUL"); } }
		[NotNull]
		static public string CALL { get { return RC.GetStr("CALL"); } }
		[NotNull]
		static public string CALL_INSURED { get { return RC.GetStr("CALL_INSURED"); } }
		[NotNull]
		static public string CALL_NUMBER { get { return RC.GetStr("CALL_NUMBER"); } }
		[NotNull]
		static public string CAMERA { get { return RC.GetStr("CAMERA"); } }
		[NotNull]
		static public string CAMERA_ERROR { get { return RC.GetStr("CAMERA_ERROR"); } }
		[NotNull]
		static public string CAMERA_HEIGHT { get { return RC.GetStr("CAMERA_HEIGHT"); } }
		[NotNull]
		static public string CAMERA_PERMISSION_MESSAGE { get { return RC.GetStr("CAMERA_PERMISSION_MESSAGE"); } }
		[NotNull]
		static public string CAMERA_PERMISSION_MESSAGE_WITH_SETTINGS { get { return RC.GetStr("CAMERA_PERMISSION_MESSAGE_WITH_SETTINGS"); } }
		/// <summary>
		/// CANCEL, CANCEL_PROJECT and the CANCEL_PROJECT_ members each name a different key. The
		/// shared prefix groups them only in sort order, not in any lookup.
		/// </summary>
		[NotNull]
		static public string CANCEL { get { return RC.GetStr("CANCEL"); } }
		[NotNull]
		static public string CANCEL_PROJECT { get { return RC.GetStr("CANCEL_PROJECT"); } }
		[NotNull]
		static public string CANCEL_PROJECT_PLACEHOLDER { get { return RC.GetStr("CANCEL_PROJECT_PLACEHOLDER"); } }
		[NotNull]
		static public string CANCEL_PROJECT_PROMPT { get { return RC.GetStr("CANCEL_PROJECT_PROMPT"); } }
		/// <summary>
		/// The argument is forwarded as-is. Any conversion of arg0 to text happens, if at all,
		/// inside RC.GetStr rather than here.
		/// </summary>
		[NotNull]
		static public string CANCEL_PROJECT_SUCCEEDED([NotNull] object arg0) { return RC.GetStr("CANCEL_PROJECT_SUCCEEDED", arg0); }
		[NotNull]
		static public string CANCELED_APPOINTMENT { get { return RC.GetStr("CANCELED_APPOINTMENT"); } }
		[NotNull]
		static public string CANNOT_ADD_CONTENTS_ITEMS_TO_MACROS { get { return RC.GetStr("CANNOT_ADD_CONTENTS_ITEMS_TO_MACROS"); } }
		/// <summary>
		/// Like every argument-taking member here, this method adds nothing of its own to arg0. It
		/// only places the value after the key.
		/// </summary>
		[NotNull]
		static public string CANNOT_SAVE_TO_FILE_SYSTEM([NotNull] object arg0) { return RC.GetStr("CANNOT_SAVE_TO_FILE_SYSTEM", arg0); }
		[NotNull]
		static public string CANT_ADD_SKTCH_MACROS { get { return RC.GetStr("CANT_ADD_SKTCH_MACROS"); } }
		[NotNull]
		static public string CANT_CONNECT_TO_DELETE([NotNull] object arg0) { return RC.GetStr("CANT_CONNECT_TO_DELETE", arg0); }
		[NotNull]
		static public string CANT_CREATE_PROJECT([NotNull] object arg0) { return RC.GetStr("CANT_CREATE_PROJECT", arg0); }
		[NotNull]
		static public string CANT_DEL_PENDING_PROJ { get { return RC.GetStr("CANT_DEL_PENDING_PROJ"); } }
		[NotNull]
		static public string CANT_SYNC_DATA_NOT_LOGGED_IN { get { return RC.GetStr("CANT_SYNC_DATA_NOT_LOGGED_IN"); } }
		[NotNull]
		static public string CAPTURE_TWO_CORNERS { get { return RC.GetStr("CAPTURE_TWO_CORNERS"); } }
		[NotNull]
		static public string CARPET { get { return RC.GetStr("CARPET"); } }
		[NotNull]
		static public string CASEMENT { get { return RC.GetStr("CASEMENT"); } }
		[NotNull]
		static public string CAT_CODE { get { return RC.GetStr("CAT_CODE"); } }
		/// <summary>
		/// The CATEGORY_ members are independent properties. No list or collection in this class
		/// groups them, so adding a category means declaring another member whose literal matches
		/// its name.
		/// </summary>
		[NotNull]
		static public string CATEGORY_APPLIANCE { get { return RC.GetStr("CATEGORY_APPLIANCE"); } }
		[NotNull]
		static public string CATEGORY_CABINETRY { get { return RC.GetStr("CATEGORY_CABINETRY"); } }
		[NotNull]
		static public string CATEGORY_CARPENTRY { get { return RC.GetStr("CATEGORY_CARPENTRY"); } }
		[NotNull]
		static public string CATEGORY_CLEANING { get { return RC.GetStr("CATEGORY_CLEANING"); } }
		[NotNull]
		static public string CATEGORY_CONCRETE { get { return RC.GetStr("CATEGORY_CONCRETE"); } }
		[NotNull]
		static public string CATEGORY_CONTENTS { get { return RC.GetStr("CATEGORY_CONTENTS"); } }
		[NotNull]
		static public string CATEGORY_DEMOLITION { get { return RC.GetStr("CATEGORY_DEMOLITION"); } }
		[NotNull]
		static public string CATEGORY_DOORS_WINDOWS { get { return RC.GetStr("CATEGORY_DOORS_WINDOWS"); } }
		[NotNull]
		static public string CATEGORY_DRYWALL { get { return RC.GetStr("CATEGORY_DRYWALL"); } }
		[NotNull]
		static public string CATEGORY_ELECTRICAL { get { return RC.GetStr("CATEGORY_ELECTRICAL"); } }
		[NotNull]
		static public string CATEGORY_EQUIPMENT { get { return RC.GetStr("CATEGORY_EQUIPMENT"); } }
		[NotNull]
		static public string CATEGORY_EXTERIOR { get { return RC.GetStr("CATEGORY_EXTERIOR"); } }
		[NotNull]
		static public string CATEGORY_EXTERIOR_ADDONS { get { return RC.GetStr("CATEGORY_EXTERIOR_ADDONS"); } }
		[NotNull]
		static public string CATEGORY_FENCING { get { return RC.GetStr("CATEGORY_FENCING"); } }
		[NotNull]
		static public string CATEGORY_FIRE { get { return RC.GetStr("CATEGORY_FIRE"); } }
		[NotNull]
		static public string CATEGORY_FLOORING { get { return RC.GetStr("CATEGORY_FLOORING"); } }
		[NotNull]
		static public string CATEGORY_FURNITURE { get { return RC.GetStr("CATEGORY_FURNITURE"); } }
		[NotNull]
		static public string CATEGORY_HARDWARE { get { return RC.GetStr("CATEGORY_HARDWARE"); } }
		[NotNull]
		static public string CATEGORY_HVAC { get { return RC.GetStr("CATEGORY_HVAC"); } }
		[NotNull]
		static public string CATEGORY_INSULATION { get { return RC.GetStr("CATEGORY_INSULATION"); } }
		[NotNull]
		static public string CATEGORY_LABOR { get { return RC.GetStr("CATEGORY_LABOR"); } }
		[NotNull]
		static public string CATEGORY_LANDSCAPING { get { return RC.GetStr("CATEGORY_LANDSCAPING"); } }
		[NotNull]
		static public string CATEGORY_MISCELLANEOUS { get { return RC.GetStr("CATEGORY_MISCELLANEOUS"); } }
		[NotNull]
		static public string CATEGORY_MOBILE_HOME { get { return RC.GetStr("CATEGORY_MOBILE_HOME"); } }
		[NotNull]
		static public string CATEGORY_PAINT { get { return RC.GetStr("CATEGORY_PAINT"); } }
		[NotNull]
		static public string CATEGORY_PERMITS_FEES { get { return RC.GetStr("CATEGORY_PERMITS_FEES"); } }
		[NotNull]
		static public string CATEGORY_PLUMBING { get { return RC.GetStr("CATEGORY_PLUMBING"); } }
		[NotNull]
		static public string CATEGORY_REMEDIATION { get { return RC.GetStr("CATEGORY_REMEDIATION"); } }
		[NotNull]
		static public string CATEGORY_ROOF { get { return RC.GetStr("CATEGORY_ROOF"); } }
		[NotNull]
		static public string CATEGORY_SPECIALTY { get { return RC.GetStr("CATEGORY_SPECIALTY"); } }
		[NotNull]
		static public string CATEGORY_STEEL { get { return RC.GetStr("CATEGORY_STEEL"); } }
		[NotNull]
		static public string CATEGORY_TEMPORARY { get { return RC.GetStr("CATEGORY_TEMPORARY"); } }
		[NotNull]
		static public string CATEGORY_TILE_MARBLE { get { return RC.GetStr("CATEGORY_TILE_MARBLE"); } }
		[NotNull]
		static public string CATEGORY_WATER { get { return RC.GetStr("CATEGORY_WATER"); } }
		/// <summary>
		/// CAUSE_OF_LOSS and CAUSE_OF_LOSS_EXPLANATION are two keys. The longer name is not formed
		/// by appending to the shorter one at run time.
		/// </summary>
		[NotNull]
		static public string CAUSE_OF_LOSS { get { return RC.GetStr("CAUSE_OF_LOSS"); } }
		[NotNull]
		static public string CAUSE_OF_LOSS_EXPLANATION { get { return RC.GetStr("CAUSE_OF_LOSS_EXPLANATION"); } }
		[NotNull]
		static public string CDM { get { return RC.GetStr("CDM"); } }
		[NotNull]
		static public string CEILING { get { return RC.GetStr("CEILING"); } }
		/// <summary>
		/// Each CEILING_TYPE_ member stands alone. No member here maps a ceiling type to its key,
		/// so code that needs one picks the matching property directly.
		/// </summary>
		[NotNull]
		static public string CEILING_TYPE_BOX { get { return RC.GetStr("CEILING_TYPE_BOX"); } }
		[NotNull]
		static public string CEILING_TYPE_NON_STANDARD { get { return RC.GetStr("CEILING_TYPE_NON_STANDARD"); } }
		[NotNull]
		static public string CEILING_TYPE_PEAKED { get { return RC.GetStr("CEILING_TYPE_PEAKED"); } }
		[NotNull]
		static public string CEILING_TYPE_SLOPED { get { return RC.GetStr("CEILING_TYPE_SLOPED"); } }
		[NotNull]
		static public string CEILING_TYPE_STEPPED { get { return RC.GetStr("CEILING_TYPE_STEPPED"); } }
		[NotNull]
		static public string CEILING_TYPE_TRAY { get { return RC.GetStr("CEILING_TYPE_TRAY"); } }
		[NotNull]
		static public string CELLULAR { get { return RC.GetStr("CELLULAR"); } }
		[NotNull]
		static public string CHANGE_INSTANCES_TO_CHECKOUT_PROJECT { get { return RC.GetStr("CHANGE_INSTANCES_TO_CHECKOUT_PROJECT"); } }
		/// <summary>
		/// The argument-taking variant needs its own name and key, because a type cannot declare a
		/// property and a method with the same name. That is why this method and the property above
		/// it differ only by the _PARAMETER suffix.
		/// </summary>
		[NotNull]
		static public string CHANGE_INSTANCES_TO_CHECKOUT_PROJECT_PARAMETER([NotNull] object arg0) { return RC.GetStr("CHANGE_INSTANCES_TO_CHECKOUT_PROJECT_PARAMETER", arg0); }
		[NotNull]
		static public string CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES { get { return RC.GetStr("CHARACTERS_NOT_ALLOWED_IN_XACTNET_ADDRESSES"); } }
		[NotNull]
		static public string CHECK_FORM_FOR_ERRORS { get { return RC.GetStr("CHECK_FORM_FOR_ERRORS"); } }
		[NotNull]
		static public string CHECKING_REGISTRATION { get { return RC.GetStr("CHECKING_REGISTRATION"); } }
		[NotNull]
		static public string CHECKING_UPDATED_HELP { get { return RC.GetStr("CHECKING_UPDATED_HELP"); } }
		[NotNull]
		static public string CHECKLIST { get { return RC.GetStr("CHECKLIST"); } }
		/// <summary>
		/// The key is passed first and arg0 second; that order is the same in every method of this
		/// class.
		/// </summary>
		[NotNull]
		static public string CHECKPOINT_PL_NOT_FOUND([NotNull] object arg0) { return RC.GetStr("CHECKPOINT_PL_NOT_FOUND", arg0); }
		[NotNull]
		static public string CHECKPOINT_PRICE_LIST { get { return RC.GetStr("CHECKPOINT_PRICE_LIST"); } }
		[NotNull]
		static public string CHECKPOINT_PRICE_LISTS { get { return RC.GetStr("CHECKPOINT_PRICE_LISTS"); } }
		/// <summary>
		/// CHK_PL_REQUIRED is looked up exactly as written. It has no relation in code to the
		/// CHECKPOINT_PRICE_LIST keys above, whatever the shared letters suggest.
		/// </summary>
		[NotNull]
		static public string CHK_PL_REQUIRED { get { return RC.GetStr("CHK_PL_REQUIRED"); } }
		[NotNull]
		static public string CHOOSE_FROM_ITEM { get { return RC.GetStr("CHOOSE_FROM_ITEM"); } }
		[NotNull]
		static public string CHOOSE_MACRO { get { return RC.GetStr("CHOOSE_MACRO"); } }
		[NotNull]
		static public string CHOOSE_REPORT_LANGUAGE { get { return RC.GetStr("CHOOSE_REPORT_LANGUAGE"); } }
		/// <summary>
		/// This member sits after CHOOSE_REPORT_LANGUAGE rather than at its sorted place. Lookup
		/// goes by the literal only, so its position in the class has no effect.
		/// </summary>
		[NotNull]
		static public string CHOOSE_IXRERIO_ONLINE_INSTANCE { get { return RC.GetStr("CHOOSE_IXRERIO_ONLINE_INSTANCE"); } }
		[NotNull]
		static public string CLAIM_AMOUNT { get { return RC.GetStr("CLAIM_AMOUNT"); } }
		[NotNull]
		static public string CLAIM_INFO { get { return RC.GetStr("CLAIM_INFO"); } }
		[NotNull]
		static public string CLAIM_NUMBER { get { return RC.GetStr("CLAIM_NUMBER"); } }
		[NotNull]
		static public string CLAIM_REP { get { return RC.GetStr("CLAIM_REP"); } }
		/// <summary>
		/// CLAIM_STATUS, like the other CLAIM_ members, is a plain getter. Its literal must change
		/// together with its name for the two to keep matching.
		/// </summary>
		[NotNull]
		static public string CLAIM_STATUS { get { return RC.GetStr("CLAIM_STATUS"); } }
	}
}
