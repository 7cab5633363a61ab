/*
 * Exposes each text key as a static member of the partial class RS, so callers write RS.OPEN
 * instead of passing the key string around. Every member forwards a string literal to RC.GetStr
 * and returns that call's result. Nothing is stored here, so each read is a fresh call. Keys that
 * need no arguments are read-only properties; keys that take arguments are methods that pass their
 * object parameters on after the key, in parameter order. The members here run from
 * ONLINE_INSTANCE_REQUIRED to QUARTER, sorted by key, with an underscore sorting ahead of letters.
 */
using Core.Sys.NoRes;


namespace Shared.Res {
	public partial class RS {
		/// <summary>
		/// The literal passed to RC.GetStr is spelled exactly like the property name, and every
		/// member here keeps that match. Renaming the property leaves the literal untouched, so a
		/// rename must change both or the member will look up a different key than its name says.
		/// The compiler cannot check the literal, so a typo shows up only at run time.
		/// </summary>
		[NotNull]
		public static string ONLINE_INSTANCE_REQUIRED {
			get { return RC.GetStr("ONLINE_INSTANCE_REQUIRED"); }
		}
		/// <summary>
		/// This is the first member that takes an argument, so it is a method rather than a
		/// property and callers write RS.ONLINE_INSTANCE_REQUIRED_CONTACT(x). Because arg0 is typed
		/// object, a value type such as an int is boxed before it reaches RC.GetStr. The [NotNull]
		/// marks are annotations only: this body adds no null check of its own and passes arg0 on
		/// unchanged.
		/// </summary>
		[NotNull]
		public static string ONLINE_INSTANCE_REQUIRED_CONTACT ([NotNull] object arg0)
		{
			// The key goes first and the arguments follow it, and every argument-taking member in
			// this file keeps that same order.
			return RC.GetStr ("ONLINE_INSTANCE_REQUIRED_CONTACT", arg0);}
		/// <summary>
		/// RS is partial, so its members from every file of the class share one set of names.
		/// Adding a member whose name already exists in another RS file stops the build, so check
		/// the other parts of RS before adding a key.
		/// </summary>
		[NotNull]
		public static string ONLINE_TRAINING_CENTER {
			get { return RC.GetStr("ONLINE_TRAINING_CENTER"); }
		}
		/// <summary>
		/// [NotNull] on the result marks it as never null for tools that read the attribute. The
		/// getter returns the RC.GetStr result directly, so the mark holds only as far as RC.GetStr
		/// keeps it.
		/// </summary>
		[NotNull]
		public static string ONSITE_INSPECTION {
			get { return RC.GetStr("ONSITE_INSPECTION"); }
		}
		[NotNull]
		public static string ONSITE_PAYMENT {
			get { return RC.GetStr("ONSITE_PAYMENT"); }
		}
		/// <summary>
		/// OPEN, OPEN_LINK, OPENING_HEIGHT and OPENING_STATEMENT are four separate keys. A shared
		/// prefix links nothing in the code, because each getter sends only its own literal.
		/// </summary>
		[NotNull]
		public static string OPEN {
			get { return RC.GetStr("OPEN"); }
		}
		[NotNull]
		public static string OPEN_LINK {
			get { return RC.GetStr("OPEN_LINK"); }
		}
		[NotNull]
		public static string OPENING_HEIGHT {
			get { return RC.GetStr("OPENING_HEIGHT"); }
		}
		[NotNull]
		public static string OPENING_STATEMENT {
			get { return RC.GetStr("OPENING_STATEMENT"); }
		}
		[NotNull]
		public static string OPPOSITE_LONGEST_WALL {
			get { return RC.GetStr("OPPOSITE_LONGEST_WALL"); }
		}
		[NotNull]
		public static string OPPOSITE_WIDEST_WALL {
			get { return RC.GetStr("OPPOSITE_WIDEST_WALL"); }
		}
		[NotNull]
		public static string ORIGINAL_ESTIMATE {
			get { return RC.GetStr("ORIGINAL_ESTIMATE"); }
		}
		[NotNull]
		public static string OTHER {
			get { return RC.GetStr("OTHER"); }
		}
		[NotNull]
		public static string OVERHEAD {
			get { return RC.GetStr("OVERHEAD"); }
		}
		[NotNull]
		public static string OVERHEAD_PROFIT {
			get { return RC.GetStr("OVERHEAD_PROFIT"); }
		}
		[NotNull]
		public static string OVERVIEW {
			get { return RC.GetStr("OVERVIEW"); }
		}
		/// <summary>
		/// These getters have no setter, so a caller can read each text through RS but never
		/// replace it here.
		/// </summary>
		[NotNull]
		public static string OWNERSHIP_CHANGED_LOCK_BROKEN {
			get { return RC.GetStr("OWNERSHIP_CHANGED_LOCK_BROKEN"); }
		}
		[NotNull]
		public static string OWNERSHIP_CHANGED_NOT_FOUND {
			get { return RC.GetStr("OWNERSHIP_CHANGED_NOT_FOUND"); }
		}
		[NotNull]
		public static string OWNERSHIP_CHANGED_REASSIGNED {
			get { return RC.GetStr("OWNERSHIP_CHANGED_REASSIGNED"); }
		}
		[NotNull]
		public static string PARAMETERS {
			get { return RC.GetStr("PARAMETERS"); }
		}
		[NotNull]
		public static string PARAPET_TYPE_MANUAL {
			get { return RC.GetStr("PARAPET_TYPE_MANUAL"); }
		}
		[NotNull]
		public static string PARAPET_TYPE_ROOF_CONTOUR {
			get { return RC.GetStr("PARAPET_TYPE_ROOF_CONTOUR"); }
		}
		[NotNull]
		public static string PARTIAL_DENIAL {
			get { return RC.GetStr("PARTIAL_DENIAL"); }
		}
		[NotNull]
		public static string PARTIAL_HIP {
			get { return RC.GetStr("PARTIAL_HIP"); }
		}
		[NotNull]
		public static string PASSWORD_COMPLEXITY_NOT_MET {
			get { return RC.GetStr("PASSWORD_COMPLEXITY_NOT_MET"); }
		}
		[NotNull]
		public static string PASSWORD_EXPIRED {
			get { return RC.GetStr("PASSWORD_EXPIRED"); }
		}
		[NotNull]
		public static string PAST_MONTH {
			get { return RC.GetStr("PAST_MONTH"); }
		}
		[NotNull]
		public static string PAST_WEEK {
			get { return RC.GetStr("PAST_WEEK"); }
		}
		[NotNull]
		public static string PAST_YEAR {
			get { return RC.GetStr("PAST_YEAR"); }
		}
		/// <summary>
		/// This shows the sort rule at work: PAST_YEAR comes before PASTE because '_' sorts ahead
		/// of 'E', and PASTE_ITEMS comes before PASTED for the same reason. A new key placed by
		/// this rule keeps the list easy to search.
		/// </summary>
		[NotNull]
		public static string PASTE {
			get { return RC.GetStr("PASTE"); }
		}
		[NotNull]
		public static string PASTE_ITEMS {
			get { return RC.GetStr("PASTE_ITEMS"); }
		}
		[NotNull]
		public static string PASTED {
			get { return RC.GetStr("PASTED"); }
		}
		[NotNull]
		public static string PDF_VIEWER_NOT_FOUND {
			get { return RC.GetStr("PDF_VIEWER_NOT_FOUND"); }
		}
		[NotNull]
		public static string PEAK_HEIGHT {
			get { return RC.GetStr("PEAK_HEIGHT"); }
		}
		[NotNull]
		public static string PEAKED {
			get { return RC.GetStr("PEAKED"); }
		}
		[NotNull]
		public static string PERSONNEL {
			get { return RC.GetStr("PERSONNEL"); }
		}
		[NotNull]
		public static string PHONE_PERMISSION_MESSAGE {
			get { return RC.GetStr("PHONE_PERMISSION_MESSAGE"); }
		}
		[NotNull]
		public static string PHONE_TYPE_BUSINESS {
			get { return RC.GetStr("PHONE_TYPE_BUSINESS"); }
		}
		[NotNull]
		public static string PHONE_TYPE_CELLULAR {
			get { return RC.GetStr("PHONE_TYPE_CELLULAR"); }
		}
		[NotNull]
		public static string PHONE_TYPE_FAX {
			get { return RC.GetStr("PHONE_TYPE_FAX"); }
		}
		[NotNull]
		public static string PHONE_TYPE_HOME {
			get { return RC.GetStr("PHONE_TYPE_HOME"); }
		}
		[NotNull]
		public static string PHONE_TYPE_PAGER {
			get { return RC.GetStr("PHONE_TYPE_PAGER"); }
		}
		[NotNull]
		public static string PHOTO_SELECTED {
			get { return RC.GetStr("PHOTO_SELECTED"); }
		}
		[NotNull]
		public static string PHOTOS {
			get { return RC.GetStr("PHOTOS"); }
		}
		/// <summary>
		/// Called with a value such as 5, the int is boxed to object and handed to RC.GetStr along
		/// with the key. What happens to it after that is decided by RC.GetStr, not by this method.
		/// </summary>
		[NotNull]
		public static string PHOTOS_MOVED ([NotNull] object arg0)
		{
			return RC.GetStr ("PHOTOS_MOVED", arg0);}
		/// <summary>
		/// PHOTO_SELECTED above is a property with no argument, while PHOTOS_SELECTED takes one.
		/// They are distinct keys, so picking the wrong one changes both the key looked up and the
		/// call syntax.
		/// </summary>
		[NotNull]
		public static string PHOTOS_SELECTED ([NotNull] object arg0)
		{
			return RC.GetStr ("PHOTOS_SELECTED", arg0);}
		[NotNull]
		public static string PITCH {
			get { return RC.GetStr("PITCH"); }
		}
		[NotNull]
		public static string PLAY_INSTRUCTION_VIDEO {
			get { return RC.GetStr("PLAY_INSTRUCTION_VIDEO"); }
		}
		[NotNull]
		public static string PLEASE_COMPLETE_THE_REQUIRED_FIELDS {
			get { return RC.GetStr("PLEASE_COMPLETE_THE_REQUIRED_FIELDS"); }
		}
		[NotNull]
		public static string PLEASE_RESTART_APP {
			get { return RC.GetStr("PLEASE_RESTART_APP"); }
		}
		[NotNull]
		public static string POINT {
			get { return RC.GetStr("POINT"); }
		}
		[NotNull]
		public static string POLICY_DEDUCTIBLE {
			get { return RC.GetStr("POLICY_DEDUCTIBLE"); }
		}
		[NotNull]
		public static string POLICY_INDEX {
			get { return RC.GetStr("POLICY_INDEX"); }
		}
		[NotNull]
		public static string POLICY_TYPE {
			get { return RC.GetStr("POLICY_TYPE"); }
		}
		/// <summary>
		/// The PR_ST_ keys that follow are forwarded as they stand. Their middle parts (A_, C_, F_,
		/// QR_, X_ or none) are only part of the literal, and the code gives them no meaning. The
		/// sub-groups do not share one set of endings: only A_ and the plain form carry PEND. So no
		/// member exists for a combination not listed here, such as PR_ST_C_PEND.
		/// </summary>
		[NotNull]
		public static string PR_ST_A_COMP {
			get { return RC.GetStr("PR_ST_A_COMP"); }
		}
		[NotNull]
		public static string PR_ST_A_DOWN {
			get { return RC.GetStr("PR_ST_A_DOWN"); }
		}
		[NotNull]
		public static string PR_ST_A_OUT {
			get { return RC.GetStr("PR_ST_A_OUT"); }
		}
		[NotNull]
		public static string PR_ST_A_PEND {
			get { return RC.GetStr("PR_ST_A_PEND"); }
		}
		[NotNull]
		public static string PR_ST_A_PROG {
			get { return RC.GetStr("PR_ST_A_PROG"); }
		}
		[NotNull]
		public static string PR_ST_A_UP {
			get { return RC.GetStr("PR_ST_A_UP"); }
		}
		[NotNull]
		public static string PR_ST_C_COMP {
			get { return RC.GetStr("PR_ST_C_COMP"); }
		}
		[NotNull]
		public static string PR_ST_C_DOWN {
			get { return RC.GetStr("PR_ST_C_DOWN"); }
		}
		[NotNull]
		public static string PR_ST_C_OUT {
			get { return RC.GetStr("PR_ST_C_OUT"); }
		}
		[NotNull]
		public static string PR_ST_C_PROG {
			get { return RC.GetStr("PR_ST_C_PROG"); }
		}
		[NotNull]
		public static string PR_ST_C_UP {
			get { return RC.GetStr("PR_ST_C_UP"); }
		}
		[NotNull]
		public static string PR_ST_CL_OUT {
			get { return RC.GetStr("PR_ST_CL_OUT"); }
		}
		[NotNull]
		public static string PR_ST_CLOSED {
			get { return RC.GetStr("PR_ST_CLOSED"); }
		}
		[NotNull]
		public static string PR_ST_COMP {
			get { return RC.GetStr("PR_ST_COMP"); }
		}
		[NotNull]
		public static string PR_ST_DOWN {
			get { return RC.GetStr("PR_ST_DOWN"); }
		}
		[NotNull]
		public static string PR_ST_F_COMP {
			get { return RC.GetStr("PR_ST_F_COMP"); }
		}
		[NotNull]
		public static string PR_ST_F_OUT {
			get { return RC.GetStr("PR_ST_F_OUT"); }
		}
		[NotNull]
		public static string PR_ST_F_PROG {
			get { return RC.GetStr("PR_ST_F_PROG"); }
		}
		[NotNull]
		public static string PR_ST_F_UP {
			get { return RC.GetStr("PR_ST_F_UP"); }
		}
		[NotNull]
		public static string PR_ST_LOCKBROKEN {
			get { return RC.GetStr("PR_ST_LOCKBROKEN"); }
		}
		[NotNull]
		public static string PR_ST_NEW {
			get { return RC.GetStr("PR_ST_NEW"); }
		}
		[NotNull]
		public static string PR_ST_NO_STAT {
			get { return RC.GetStr("PR_ST_NO_STAT"); }
		}
		[NotNull]
		public static string PR_ST_PEND {
			get { return RC.GetStr("PR_ST_PEND"); }
		}
		[NotNull]
		public static string PR_ST_PROG {
			get { return RC.GetStr("PR_ST_PROG"); }
		}
		[NotNull]
		public static string PR_ST_QR_COMP {
			get { return RC.GetStr("PR_ST_QR_COMP"); }
		}
		[NotNull]
		public static string PR_ST_QR_DOWN {
			get { return RC.GetStr("PR_ST_QR_DOWN"); }
		}
		[NotNull]
		public static string PR_ST_QR_OUT {
			get { return RC.GetStr("PR_ST_QR_OUT"); }
		}
		[NotNull]
		public static string PR_ST_QR_PROG {
			get { return RC.GetStr("PR_ST_QR_PROG"); }
		}
		[NotNull]
		public static string PR_ST_QR_REVIEW {
			get { return RC.GetStr("PR_ST_QR_REVIEW"); }
		}
		[NotNull]
		public static string PR_ST_QR_UP {
			get { return RC.GetStr("PR_ST_QR_UP"); }
		}
		[NotNull]
		public static string PR_ST_REASGN {
			get { return RC.GetStr("PR_ST_REASGN"); }
		}
		[NotNull]
		public static string PR_ST_REVIEW {
			get { return RC.GetStr("PR_ST_REVIEW"); }
		}
		[NotNull]
		public static string PR_ST_UP {
			get { return RC.GetStr("PR_ST_UP"); }
		}
		[NotNull]
		public static string PR_ST_X_PROG {
			get { return RC.GetStr("PR_ST_X_PROG"); }
		}
		[NotNull]
		public static string PRELIMINARY_REPORT_ALBUM_NAME {
			get { return RC.GetStr("PRELIMINARY_REPORT_ALBUM_NAME"); }
		}
		[NotNull]
		public static string PRESS_PLUS_TO_ADD {
			get { return RC.GetStr("PRESS_PLUS_TO_ADD"); }
		}
		[NotNull]
		public static string PRICE_LIST {
			get { return RC.GetStr("PRICE_LIST"); }
		}
		[NotNull]
		public static string PRICE_LIST_ERROR {
			get { return RC.GetStr("PRICE_LIST_ERROR"); }
		}
		[NotNull]
		public static string PRICE_LIST_EXISTS {
			get { return RC.GetStr("PRICE_LIST_EXISTS"); }
		}
		/// <summary>
		/// This method takes two arguments, passed as arg0 then arg1. Both are object, so swapping
		/// them at a call site still compiles, and the order must be checked by eye.
		/// </summary>
		[NotNull]
		public static string PRICE_LIST_ITEMS_ADDED_TO_MACRO (
				[NotNull] object arg0, [NotNull] object arg1) {
			return RC.GetStr("PRICE_LIST_ITEMS_ADDED_TO_MACRO", arg0, arg1);
		}
		[NotNull]
		public static string PRICE_LIST_NOT_FOUND {
			get { return RC.GetStr("PRICE_LIST_NOT_FOUND"); }
		}
		[NotNull]
		public static string PRICE_LISTS {
			get { return RC.GetStr("PRICE_LISTS"); }
		}
		[NotNull]
		public static string PRICING {
			get { return RC.GetStr("PRICING"); }
		}
		[NotNull]
		public static string PRIMARY {
			get { return RC.GetStr("PRIMARY"); }
		}
		[NotNull]
		public static string PRINT {
			get { return RC.GetStr("PRINT"); }
		}
		[NotNull]
		public static string PRINTED_ONSITE {
			get { return RC.GetStr("PRINTED_ONSITE"); }
		}
		/// <summary>
		/// RS.PRM_OVERHEAD and RS.OVERHEAD pass different literals, as do RS.PRM_PROFIT and
		/// RS.PROFIT. Each pair is therefore two separate lookups, not one text under two names.
		/// </summary>
		[NotNull]
		public static string PRM_CHK_PRICE_LIST {
			get { return RC.GetStr("PRM_CHK_PRICE_LIST"); }
		}
		[NotNull]
		public static string PRM_OVERHEAD {
			get { return RC.GetStr("PRM_OVERHEAD"); }
		}
		[NotNull]
		public static string PRM_PRICE_LIST {
			get { return RC.GetStr("PRM_PRICE_LIST"); }
		}
		[NotNull]
		public static string PRM_PROFIT {
			get { return RC.GetStr("PRM_PROFIT"); }
		}
		[NotNull]
		public static string PROCEED_CONFIRMATION {
			get { return RC.GetStr("PROCEED_CONFIRMATION"); }
		}
		[NotNull]
		public static string PROCEED_TO_CLEAR_WALLS {
			get { return RC.GetStr("PROCEED_TO_CLEAR_WALLS"); }
		}
		[NotNull]
		public static string PROD {
			get { return RC.GetStr("PROD"); }
		}
		[NotNull]
		public static string PROFILE {
			get { return RC.GetStr("PROFILE"); }
		}
		/// <summary>
		/// This method sits between PROFILE and PROFILES because '_' sorts ahead of 'S'.
		/// </summary>
		[NotNull]
		public static string PROFILE_NOT_INSTALLED ([NotNull] object arg0)
		{
			return RC.GetStr ("PROFILE_NOT_INSTALLED", arg0);}
		[NotNull]
		public static string PROFILE_SETTINGS_NOT_FOUND {
			get { return RC.GetStr("PROFILE_SETTINGS_NOT_FOUND"); }
		}
		[NotNull]
		public static string PROFILE_SYNC_DESCRIPTION {
			get { return RC.GetStr("PROFILE_SYNC_DESCRIPTION"); }
		}
		[NotNull]
		public static string PROFILE_SYNC_ERROR {
			get { return RC.GetStr("PROFILE_SYNC_ERROR"); }
		}
		[NotNull]
		public static string PROFILE_SYNC_ERROR_CONNECTION {
			get { return RC.GetStr("PROFILE_SYNC_ERROR_CONNECTION"); }
		}
		[NotNull]
		public static string PROFILE_SYNC_TITLE {
			get { return RC.GetStr("PROFILE_SYNC_TITLE"); }
		}
		[NotNull]
		public static string PROFILES {
			get { return RC.GetStr("PROFILES"); }
		}
		[NotNull]
		public static string PROFIT {
			get { return RC.GetStr("PROFIT"); }
		}
		[NotNull]
		public static string PROJ_FILTER_LOAD_FAIL {
			get { return RC.GetStr("PROJ_FILTER_LOAD_FAIL"); }
		}
		[NotNull]
		public static string PROJ_FILTER_UPDATE_FAIL {
			get { return RC.GetStr("PROJ_FILTER_UPDATE_FAIL"); }
		}
		/// <summary>
		/// This method takes two arguments, while PROJECT_CHECKED_OUT_WAS_RELEASED below takes one.
		/// Each method forwards exactly the arguments it declares, so the signature, not the text,
		/// fixes how many a caller supplies.
		/// </summary>
		[NotNull]
		public static string PROJECT_CHECKED_OUT ([NotNull] object arg0, [NotNull] object arg1)
		{
			return RC.GetStr ("PROJECT_CHECKED_OUT", arg0, arg1);}
		[NotNull]
		public static string PROJECT_CHECKED_OUT_WAS_RELEASED ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_CHECKED_OUT_WAS_RELEASED", arg0);}
		[NotNull]
		public static string PROJECT_HAS_BEEN_CLOSED ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_HAS_BEEN_CLOSED", arg0);}
		/// <summary>
		/// PROJECT_LOAD_FAILED is a method, while PROJECT_LOAD_FAILED_TRY_DOWNLOAD just below is a
		/// property. Turning one form into the other changes how every caller must write it, RS.X
		/// versus RS.X(arg), and the build fails at each call site until the callers match.
		/// </summary>
		[NotNull]
		public static string PROJECT_LOAD_FAILED ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_LOAD_FAILED", arg0);}
		[NotNull]
		public static string PROJECT_LOAD_FAILED_TRY_DOWNLOAD {
			get { return RC.GetStr("PROJECT_LOAD_FAILED_TRY_DOWNLOAD"); }
		}
		[NotNull]
		public static string PROJECT_LOCK_BROKEN ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_LOCK_BROKEN", arg0);}
		[NotNull]
		public static string PROJECT_NOT_FOUND ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_NOT_FOUND", arg0);}
		[NotNull]
		public static string PROJECT_OPEN_IN_ONLINE {
			get { return RC.GetStr("PROJECT_OPEN_IN_ONLINE"); }
		}
		[NotNull]
		public static string PROJECT_SAVE_FAILED {
			get { return RC.GetStr("PROJECT_SAVE_FAILED"); }
		}
		[NotNull]
		public static string PROJECT_WAS_NOT_CHECKED_OUT ([NotNull] object arg0)
		{
			return RC.GetStr ("PROJECT_WAS_NOT_CHECKED_OUT", arg0);}
		[NotNull]
		public static string PROJECTS {
			get { return RC.GetStr("PROJECTS"); }
		}
		[NotNull]
		public static string PROMOTIONAL_ALERT_MESSAGE {
			get { return RC.GetStr("PROMOTIONAL_ALERT_MESSAGE"); }
		}
		[NotNull]
		public static string PROPERTY_INSIGHT_REQUEST {
			get { return RC.GetStr("PROPERTY_INSIGHT_REQUEST"); }
		}
		[NotNull]
		public static string PROPERTY_LOCKED_PROMPT {
			get { return RC.GetStr("PROPERTY_LOCKED_PROMPT"); }
		}
		[NotNull]
		public static string PROPERTY_REQ_FAILURE {
			get { return RC.GetStr("PROPERTY_REQ_FAILURE"); }
		}
		[NotNull]
		public static string PROPERTY_REQ_SUCCESS {
			get { return RC.GetStr("PROPERTY_REQ_SUCCESS"); }
		}
		/// <summary>
		/// The PROPGROUPID_ getters are plain lookups like the rest. Nothing here links them to any
		/// grouping, and their order only follows the key sort.
		/// </summary>
		[NotNull]
		public static string PROPGROUPID_ARC {
			get { return RC.GetStr("PROPGROUPID_ARC"); }
		}
		[NotNull]
		public static string PROPGROUPID_BEAM_BLOCK {
			get { return RC.GetStr("PROPGROUPID_BEAM_BLOCK"); }
		}
		[NotNull]
		public static string PROPGROUPID_BEHAVIOR {
			get { return RC.GetStr("PROPGROUPID_BEHAVIOR"); }
		}
		[NotNull]
		public static string PROPGROUPID_CARPET_VINYL {
			get { return RC.GetStr("PROPGROUPID_CARPET_VINYL"); }
		}
		[NotNull]
		public static string PROPGROUPID_CAVITY_WALL {
			get { return RC.GetStr("PROPGROUPID_CAVITY_WALL"); }
		}
		[NotNull]
		public static string PROPGROUPID_CEILING {
			get { return RC.GetStr("PROPGROUPID_CEILING"); }
		}
		[NotNull]
		public static string PROPGROUPID_CONCRETE {
			get { return RC.GetStr("PROPGROUPID_CONCRETE"); }
		}
		[NotNull]
		public static string PROPGROUPID_CONSTRUCTION {
			get { return RC.GetStr("PROPGROUPID_CONSTRUCTION"); }
		}
		[NotNull]
		public static string PROPGROUPID_DEBUG {
			get { return RC.GetStr("PROPGROUPID_DEBUG"); }
		}
		[NotNull]
		public static string PROPGROUPID_DIMENSIONS {
			get { return RC.GetStr("PROPGROUPID_DIMENSIONS"); }
		}
		[NotNull]
		public static string PROPGROUPID_DISPLAY {
			get { return RC.GetStr("PROPGROUPID_DISPLAY"); }
		}
		[NotNull]
		public static string PROPGROUPID_FENCE {
			get { return RC.GetStr("PROPGROUPID_FENCE"); }
		}
		[NotNull]
		public static string PROPGROUPID_FLOOR_CONCRETE {
			get { return RC.GetStr("PROPGROUPID_FLOOR_CONCRETE"); }
		}
		[NotNull]
		public static string PROPGROUPID_FLOOR_FRAMING {
			get { return RC.GetStr("PROPGROUPID_FLOOR_FRAMING"); }
		}
		[NotNull]
		public static string PROPGROUPID_FLOORING {
			get { return RC.GetStr("PROPGROUPID_FLOORING"); }
		}
		[NotNull]
		public static string PROPGROUPID_FOOTINGS {
			get { return RC.GetStr("PROPGROUPID_FOOTINGS"); }
		}
		[NotNull]
		public static string PROPGROUPID_FRAMING {
			get { return RC.GetStr("PROPGROUPID_FRAMING"); }
		}
		[NotNull]
		public static string PROPGROUPID_GENERAL {
			get { return RC.GetStr("PROPGROUPID_GENERAL"); }
		}
		[NotNull]
		public static string PROPGROUPID_MITIGATION {
			get { return RC.GetStr("PROPGROUPID_MITIGATION"); }
		}
		[NotNull]
		public static string PROPGROUPID_PARAPET {
			get { return RC.GetStr("PROPGROUPID_PARAPET"); }
		}
		[NotNull]
		public static string PROPGROUPID_RAILING {
			get { return RC.GetStr("PROPGROUPID_RAILING"); }
		}
		[NotNull]
		public static string PROPGROUPID_STAIRCASE {
			get { return RC.GetStr("PROPGROUPID_STAIRCASE"); }
		}
		[NotNull]
		public static string PROPGROUPID_TYPE_AND_STYLE {
			get { return RC.GetStr("PROPGROUPID_TYPE_AND_STYLE"); }
		}
		[NotNull]
		public static string PROPGROUPID_VARIABLES {
			get { return RC.GetStr("PROPGROUPID_VARIABLES"); }
		}
		[NotNull]
		public static string PROPGROUPID_WALL_CMU {
			get { return RC.GetStr("PROPGROUPID_WALL_CMU"); }
		}
		[NotNull]
		public static string PROPGROUPID_WALL_CONCRETE {
			get { return RC.GetStr("PROPGROUPID_WALL_CONCRETE"); }
		}
		[NotNull]
		public static string PROPGROUPID_WALL_FRAMING {
			get { return RC.GetStr("PROPGROUPID_WALL_FRAMING"); }
		}
		[NotNull]
		public static string QUANTITY {
			get { return RC.GetStr("QUANTITY"); }
		}
		/// <summary>
		/// QUARTER is the last key in this part of RS, so a new key that sorts after it goes below
		/// this member.
		/// </summary>
		[NotNull]
		public static string QUARTER {
			get { return RC.GetStr("QUARTER"); }
		}
	}
}
