/*
 * Maps each member of the partial class RS to a string key and returns whatever RC.GetStr yields
 * for that key. Keys that take no values are exposed as get-only static properties. Keys that take
 * values are static methods with one or two object parameters, which are passed to RC.GetStr after
 * the key in the same order. No member holds state or keeps a result, so every property read or
 * method call makes its own RC.GetStr call, and members can be used in any order. In every member
 * the key literal is spelled exactly like the member name, so picking a member picks its key.
 */
using System.CodeDom.Compiler;

namespace Shared.Res
{
	public partial class RS
	{
		/// <summary>
		/// This is the pattern for the one-argument members: the method passes its input straight
		/// through and returns exactly what RC.GetStr gives for this key and arg0. A value type
		/// such as an int passed here is boxed to object before the call. Return values and
		/// parameters carry Core.Sys.NoRes.NotNull, but the method itself passes arg0 on without
		/// checking it. Renaming the method leaves the lookup unchanged, while editing the literal
		/// changes which key is requested, so the name and the literal should be changed together.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ADM_LOSS_PAYEE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ADM_LOSS_PAYEE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ADM_MORTGAGEE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ADM_MORTGAGEE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ADM_TOE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ADM_TOE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_AFO ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_AFO", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CATASTROPHE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_CATASTROPHE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CHECKLIST ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_CHECKLIST", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CHK_PRICE_LIST ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_CHK_PRICE_LIST", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CLAIM_NUM ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_CLAIM_NUM", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_COL ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_COL", arg0); }
		/// <summary>
		/// This is one of four two-argument members in this class, with IDS_REQ_CONTACT_IS,
		/// IDS_REQ_DATE and IDS_REQ_TIME. arg0 and arg1 reach RC.GetStr in declaration order, so
		/// IDS_REQ_CONTACT(x, y) becomes RC.GetStr("IDS_REQ_CONTACT", x, y), and swapping them at a
		/// call site swaps them in the call too.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CONTACT ([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1) { return RC.GetStr ("IDS_REQ_CONTACT", arg0, arg1); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_CONTACT_IS ([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1) { return RC.GetStr ("IDS_REQ_CONTACT_IS", arg0, arg1); }
		/// <summary>
		/// This takes two values where most IDS_REQ_ members take one. Changing its parameter count
		/// would change how many values RC.GetStr receives for this key, and every existing caller
		/// would stop compiling, since the signature has no optional parameters.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_DATE ([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1) { return RC.GetStr ("IDS_REQ_DATE", arg0, arg1); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_DENIAL_NOTES ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_DENIAL_NOTES", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_DENIAL_OPTION ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_DENIAL_OPTION", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_EMAIL ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_EMAIL", arg0); }
		/// <summary>
		/// IDS_REQ_ESTIMATED_ONSITE, IDS_REQ_ONSITE, IDS_REQ_ONSITE_PAYMENT and
		/// IDS_REQ_PRINTED_ONSITE are four separate keys. Each method requests only its own
		/// literal, so none of them falls back to another member's key.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ESTIMATED_ONSITE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ESTIMATED_ONSITE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FINAL_RPT_DATE_OF_REPORT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FINAL_RPT_DATE_OF_REPORT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FIRST_NAME ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FIRST_NAME", arg0); }
		/// <summary>
		/// The IDS_REQ_FLD_ members from here to IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED nearly all
		/// take one value. The only exceptions are IDS_REQ_FLD_ADVANCE_TO_RESERVE and
		/// IDS_REQ_FLD_RESERVE_TO_ADVANCE, which are properties.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ADM_DATE_CONSTRUCTED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_ADM_DATE_CONSTRUCTED", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ADM_INSURED_SINCE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_ADM_INSURED_SINCE", arg0); }
		/// <summary>
		/// This is a property rather than a method because the key takes no values, so the getter
		/// calls RC.GetStr with the key alone. No result is kept between reads, so reading the
		/// property twice makes two separate calls.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ADVANCE_TO_RESERVE { get { return RC.GetStr ("IDS_REQ_FLD_ADVANCE_TO_RESERVE"); } }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_HOME_ADDRESS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_HOME_ADDRESS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_INSURANCE_FORM ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_INSURANCE_FORM", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_INSURANCE_PROGRAM ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_INSURANCE_PROGRAM", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV", arg0); }
		/// <summary>
		/// Each of the three IDS_REQ_FLD_ORIGIN_ members below takes exactly one value, which
		/// reaches RC.GetStr unchanged as arg0. None of them formats a date, time or height before
		/// the call.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_PROPERTY_ADDRESS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_PROPERTY_ADDRESS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RCV_ACV_BUILDING ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RCV_ACV_BUILDING", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RCV_ACV_DETACHED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RCV_ACV_DETACHED", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY", arg0); }
		/// <summary>
		/// This pairs with IDS_REQ_FLD_ADVANCE_TO_RESERVE above, and both take no arguments. The
		/// two keys are different literals, so each property requests its own entry.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RESERVE_TO_ADVANCE { get { return RC.GetStr ("IDS_REQ_FLD_RESERVE_TO_ADVANCE"); } }
		/// <summary>
		/// The IDS_REQ_FLD_RISK_ block runs through IDS_REQ_FLD_RISK_TYPE_OF_BUILDING, and every
		/// member in it has the one-argument shape.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_CONTENTS_ARE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_CONTENTS_ARE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_FIRM_DATE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_FIRM_DATE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_FLOOD_ZONE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_FLOOD_ZONE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_MAKE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_MAKE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_MODEL ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_MODEL", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_OCCUPANCY ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_OCCUPANCY", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_PILES_PIERS_WALLS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_PILES_PIERS_WALLS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_RESIDENCY ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_RESIDENCY", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_SERIAL_NUMBER ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_SERIAL_NUMBER", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_TITLE_VERIFICATION ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_TITLE_VERIFICATION", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_RISK_TYPE_OF_BUILDING ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_RISK_TYPE_OF_BUILDING", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED", arg0); }
		/// <summary>
		/// This is the only argument-free IDS_REQ_ member outside the IDS_REQ_FLD_ group. Turning
		/// it into a method would change every call site from a property read to a call with
		/// parentheses.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_LIMIT_EMPTY { get { return RC.GetStr ("IDS_REQ_LIMIT_EMPTY"); } }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_LOSS_REPORTING_ROOF_REPLACEMENT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_LOSS_REPORTING_ROOF_REPLACEMENT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_MANAGEMENT_INFORMATION_REVIEW ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_MANAGEMENT_INFORMATION_REVIEW", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ONSITE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ONSITE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ONSITE_PAYMENT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ONSITE_PAYMENT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_PHONE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_PHONE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_PL_JURIS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_PL_JURIS", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_POLICY ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_POLICY", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_PRELIM_RPT_DATE_OF_REPORT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_PRELIM_RPT_DATE_OF_REPORT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_PRICE_LIST ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_PRICE_LIST", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_PRINTED_ONSITE ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_PRINTED_ONSITE", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ROOF_REPLACEMENT ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ROOF_REPLACEMENT", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_ROOMS_AFFECTED ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_ROOMS_AFFECTED", arg0); }
		/// <summary>
		/// This is the last two-argument member. Like IDS_REQ_CONTACT, it forwards arg0 and then
		/// arg1 after the key.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_TIME ([Core.Sys.NoRes.NotNull] object arg0, [Core.Sys.NoRes.NotNull] object arg1) { return RC.GetStr ("IDS_REQ_TIME", arg0, arg1); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_TOL ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_TOL", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IDS_REQ_WATER_LOSS ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IDS_REQ_WATER_LOSS", arg0); }
		/// <summary>
		/// From here to the end the keys drop the IDS_REQ_ prefix, and every member except
		/// IMPORT_INTO_PARAMETER is an argument-free property.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE { get { return RC.GetStr ("IF_YOU_HAVE_RECENTLY_RENEWED_YOUR_LICENSE"); } }
		/// <summary>
		/// IGNORE and IGNORE_DEPR_LESS_THAN are separate keys. The longer one is not built from the
		/// shorter, because each getter passes its full literal.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IGNORE { get { return RC.GetStr ("IGNORE"); } }
		[Core.Sys.NoRes.NotNull] public static string IGNORE_DEPR_LESS_THAN { get { return RC.GetStr ("IGNORE_DEPR_LESS_THAN"); } }
		[Core.Sys.NoRes.NotNull] public static string IMAGE_LIBRARY { get { return RC.GetStr ("IMAGE_LIBRARY"); } }
		[Core.Sys.NoRes.NotNull] public static string IMPORT { get { return RC.GetStr ("IMPORT"); } }
		/// <summary>
		/// This is the only member after the IDS_REQ_ keys that takes a value. Callers write
		/// IMPORT_INTO_PARAMETER(x), while its neighbours IMPORT and
		/// IMPORT_PROPERTY_INSIGHTS_DATA_FOR are read without parentheses.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string IMPORT_INTO_PARAMETER ([Core.Sys.NoRes.NotNull] object arg0) { return RC.GetStr ("IMPORT_INTO_PARAMETER", arg0); }
		[Core.Sys.NoRes.NotNull] public static string IMPORT_PROPERTY_INSIGHTS_DATA_FOR { get { return RC.GetStr ("IMPORT_PROPERTY_INSIGHTS_DATA_FOR"); } }
		[Core.Sys.NoRes.NotNull] public static string IMPORTING_PHOTOS_MSG { get { return RC.GetStr ("IMPORTING_PHOTOS_MSG"); } }
		[Core.Sys.NoRes.NotNull] public static string IMPORTING_VIDEO_MSG { get { return RC.GetStr ("IMPORTING_VIDEO_MSG"); } }
		[Core.Sys.NoRes.NotNull] public static string IMPRESSUM { get { return RC.GetStr ("IMPRESSUM"); } }
		[Core.Sys.NoRes.NotNull] public static string IMPRESSUM_MSG { get { return RC.GetStr ("IMPRESSUM_MSG"); } }
		[Core.Sys.NoRes.NotNull] public static string IN_PROGRESS { get { return RC.GetStr ("IN_PROGRESS"); } }
		[Core.Sys.NoRes.NotNull] public static string INCEPTION_DATE { get { return RC.GetStr ("INCEPTION_DATE"); } }
		[Core.Sys.NoRes.NotNull] public static string INCOMPATIBLE_BROWSER_ERROR { get { return RC.GetStr ("INCOMPATIBLE_BROWSER_ERROR"); } }
		[Core.Sys.NoRes.NotNull] public static string INDICATES_A_REQUIRED_FIELD { get { return RC.GetStr ("INDICATES_A_REQUIRED_FIELD"); } }
		[Core.Sys.NoRes.NotNull] public static string INFO { get { return RC.GetStr ("INFO"); } }
		[Core.Sys.NoRes.NotNull] public static string INIT_DB_ERROR { get { return RC.GetStr ("INIT_DB_ERROR"); } }
		[Core.Sys.NoRes.NotNull] public static string INITIALIZING { get { return RC.GetStr ("INITIALIZING"); } }
		[Core.Sys.NoRes.NotNull] public static string INITIALIZING_PROFILE_SYNC { get { return RC.GetStr ("INITIALIZING_PROFILE_SYNC"); } }
		/// <summary>
		/// The INS_ADM_ run continues to INS_ADM_DATE_OF_LOSS at the end of the class. Every member
		/// in it is an argument-free property that calls RC.GetStr with its own name.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_AGENCY { get { return RC.GetStr ("INS_ADM_AGENCY"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_CLAIM_REP { get { return RC.GetStr ("INS_ADM_CLAIM_REP"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_CONTRACTOR { get { return RC.GetStr ("INS_ADM_CONTRACTOR"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_APPOINTMENT { get { return RC.GetStr ("INS_ADM_DATE_APPOINTMENT"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_CONTACTED { get { return RC.GetStr ("INS_ADM_DATE_CONTACTED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_CONTENTS_COMPLETED { get { return RC.GetStr ("INS_ADM_DATE_CONTENTS_COMPLETED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_ENTERED { get { return RC.GetStr ("INS_ADM_DATE_ENTERED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_EST_ASSIGNED { get { return RC.GetStr ("INS_ADM_DATE_EST_ASSIGNED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_EST_COMPLETED { get { return RC.GetStr ("INS_ADM_DATE_EST_COMPLETED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_INSPECTED { get { return RC.GetStr ("INS_ADM_DATE_INSPECTED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_JOB_BEGAN { get { return RC.GetStr ("INS_ADM_DATE_JOB_BEGAN"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_JOB_COMPLETED { get { return RC.GetStr ("INS_ADM_DATE_JOB_COMPLETED"); } }
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_JOB_CONTRACTED { get { return RC.GetStr ("INS_ADM_DATE_JOB_CONTRACTED"); } }
		/// <summary>
		/// This is the final member. Keys added after it keep the same two shapes: a get-only
		/// property for a key with no values, or a method whose object parameters are forwarded
		/// after the key.
		/// </summary>
		[Core.Sys.NoRes.NotNull] public static string INS_ADM_DATE_OF_LOSS { get { return RC.GetStr ("INS_ADM_DATE_OF_LOSS"); } }
	}
}
