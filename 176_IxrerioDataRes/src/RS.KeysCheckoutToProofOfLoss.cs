/*
 * Gives each string key a static, get-only property on RS. The getter passes the property's own
 * name, as a string literal, to RC.GetStr and returns that result unchanged. RS declares no
 * fields, so no state is kept or shared between properties, every read makes a fresh call, and the
 * properties can be read in any order. Code elsewhere names a key through its property, so a
 * misspelt property name fails at compile time, while the literal inside each getter is only
 * matched when the getter runs.
 */
namespace Ixrerio.Data.Res
{
	/// <summary>Strings Resource</summary>
	public static partial class RS
	{
		/// <summary>
		/// Every property below has the same shape: the Core.Sys.NotNull attribute, a static
		/// getter, and one RC.GetStr call whose argument repeats the property name. To add a key,
		/// copy one line and change the name in both places. If the two are left different, the
		/// code still compiles but the getter asks for the literal, not for the name the caller
		/// used.
		/// </summary>
		[Core.Sys.NotNull] public static string CHECKOUT{ get{ return RC.GetStr("CHECKOUT"); } }
		/// <summary>
		/// Nothing is cached here, so a caller that stores the string from PURCHASE_RECEIPT keeps
		/// that one result, and reading the property again runs the lookup again.
		/// </summary>
		[Core.Sys.NotNull] public static string PURCHASE_RECEIPT{ get{ return RC.GetStr("PURCHASE_RECEIPT"); } }
		[Core.Sys.NotNull] public static string SUCCESSFUL_PURCHASE{ get{ return RC.GetStr("SUCCESSFUL_PURCHASE"); } }
		[Core.Sys.NotNull] public static string THANK_YOU_FOR_YOUR_PURCHASE{ get{ return RC.GetStr("THANK_YOU_FOR_YOUR_PURCHASE"); } }
		/// <summary>
		/// The trailing 1 is part of the key: the getter passes "SALES_TAX1" as written and never
		/// trims a digit, so it does not look up SALES_TAX.
		/// </summary>
		[Core.Sys.NotNull] public static string SALES_TAX1{ get{ return RC.GetStr("SALES_TAX1"); } }
		/// <summary>
		/// FULL_REPAIR_COST and the later REPAIR_COST are two properties with two literals, and
		/// neither falls back to the other.
		/// </summary>
		[Core.Sys.NotNull] public static string FULL_REPAIR_COST{ get{ return RC.GetStr("FULL_REPAIR_COST"); } }
		[Core.Sys.NotNull] public static string DEPRECIATION_AMOUNT{ get{ return RC.GetStr("DEPRECIATION_AMOUNT"); } }
		/// <summary>
		/// FLOOD_LOSS, A_C_V_FLOOD_LOSS, FLOOD_LOSS1 and FLOOD each pass a different literal, so
		/// each is resolved on its own and a change to one key does not reach the others.
		/// </summary>
		[Core.Sys.NotNull] public static string FLOOD_LOSS{ get{ return RC.GetStr("FLOOD_LOSS"); } }
		[Core.Sys.NotNull] public static string WIND_LOSS_IF_ANY{ get{ return RC.GetStr("WIND_LOSS_IF_ANY"); } }
		/// <summary>
		/// Reading RESET_TO_DEFAULT, like reading AUTO_ADD below, only performs the lookup; the
		/// getter changes no state and resets or adds nothing.
		/// </summary>
		[Core.Sys.NotNull] public static string RESET_TO_DEFAULT{ get{ return RC.GetStr("RESET_TO_DEFAULT"); } }
		/// <summary>
		/// YEARS1 hands "YEARS1" to RC.GetStr, and no YEARS property exists among these, so the
		/// digit does not pick between two variants here.
		/// </summary>
		[Core.Sys.NotNull] public static string YEARS1{ get{ return RC.GetStr("YEARS1"); } }
		[Core.Sys.NotNull] public static string REPLACEMENT_COST{ get{ return RC.GetStr("REPLACEMENT_COST"); } }
		[Core.Sys.NotNull] public static string LOSS_OR_DAMAGE{ get{ return RC.GetStr("LOSS_OR_DAMAGE"); } }
		/// <summary>
		/// The single letters separated by underscores appear the same way in the key, so
		/// A_C_V_FLOOD_LOSS and a literal such as ACV_FLOOD_LOSS would be different strings to
		/// RC.GetStr.
		/// </summary>
		[Core.Sys.NotNull] public static string A_C_V_FLOOD_LOSS{ get{ return RC.GetStr("A_C_V_FLOOD_LOSS"); } }
		[Core.Sys.NotNull] public static string A_C_V_WIND_LOSS{ get{ return RC.GetStr("A_C_V_WIND_LOSS"); } }
		[Core.Sys.NotNull] public static string AUTO_ADD{ get{ return RC.GetStr("AUTO_ADD"); } }
		[Core.Sys.NotNull] public static string DOCUMENT_TYPE{ get{ return RC.GetStr("DOCUMENT_TYPE"); } }
		[Core.Sys.NotNull] public static string AVAILABLE_DOCUMENTS{ get{ return RC.GetStr("AVAILABLE_DOCUMENTS"); } }
		[Core.Sys.NotNull] public static string ADD_MERGE_DOCUMENTS{ get{ return RC.GetStr("ADD_MERGE_DOCUMENTS"); } }
		/// <summary>
		/// REPORT1 and CLAIMANT1 have no unsuffixed partner among these properties, yet the digit
		/// is still sent as part of each key.
		/// </summary>
		[Core.Sys.NotNull] public static string REPORT1{ get{ return RC.GetStr("REPORT1"); } }
		[Core.Sys.NotNull] public static string CLAIMANT1{ get{ return RC.GetStr("CLAIMANT1"); } }
		[Core.Sys.NotNull] public static string PHOTOGRAPHS_NO{ get{ return RC.GetStr("PHOTOGRAPHS_NO"); } }
		/// <summary>
		/// APPRAISAL1 and APPRAISAL2 further down are separate keys, and whichever property a
		/// caller reads decides which key RC.GetStr is asked for.
		/// </summary>
		[Core.Sys.NotNull] public static string APPRAISAL1{ get{ return RC.GetStr("APPRAISAL1"); } }
		[Core.Sys.NotNull] public static string TO_BE_DONE_COMMENTS{ get{ return RC.GetStr("TO_BE_DONE_COMMENTS"); } }
		[Core.Sys.NotNull] public static string NEXT_REPORT_DUE_BY{ get{ return RC.GetStr("NEXT_REPORT_DUE_BY"); } }
		[Core.Sys.NotNull] public static string DETAILED_ESTIMATE{ get{ return RC.GetStr("DETAILED_ESTIMATE"); } }
		[Core.Sys.NotNull] public static string PER_WORKSHEET_ATTACHED{ get{ return RC.GetStr("PER_WORKSHEET_ATTACHED"); } }
		[Core.Sys.NotNull] public static string APPRAISAL2{ get{ return RC.GetStr("APPRAISAL2"); } }
		[Core.Sys.NotNull] public static string ADMINISTRATIVE_INFO{ get{ return RC.GetStr("ADMINISTRATIVE_INFO"); } }
		[Core.Sys.NotNull] public static string ENCLOSURES1{ get{ return RC.GetStr("ENCLOSURES1"); } }
		/// <summary>
		/// INVOICE_DATES and INVOICE further down are two literals, and the getter does no
		/// pluralising or trimming to relate them.
		/// </summary>
		[Core.Sys.NotNull] public static string INVOICE_DATES{ get{ return RC.GetStr("INVOICE_DATES"); } }
		[Core.Sys.NotNull] public static string CLIENT_CODE{ get{ return RC.GetStr("CLIENT_CODE"); } }
		/// <summary>
		/// LOSS_DATE is read like the rest. Because the getter has no parameter, it cannot format
		/// or attach any date and only returns the string for its key.
		/// </summary>
		[Core.Sys.NotNull] public static string LOSS_DATE{ get{ return RC.GetStr("LOSS_DATE"); } }
		/// <summary>
		/// Both GALTAVEX keys are looked up exactly as written, and a table that lacks them gives
		/// whatever RC.GetStr returns for an unknown key.
		/// </summary>
		[Core.Sys.NotNull] public static string GALTAVEX_BRANCH{ get{ return RC.GetStr("GALTAVEX_BRANCH"); } }
		[Core.Sys.NotNull] public static string GALTAVEX_FILE{ get{ return RC.GetStr("GALTAVEX_FILE"); } }
		[Core.Sys.NotNull] public static string CLERICAL_RATE{ get{ return RC.GetStr("CLERICAL_RATE"); } }
		/// <summary>
		/// FEE, ADMINISTRATIVE_FEE and NFIP_FEE_SCHEDULE share part of a name but no code beyond
		/// the single RC.GetStr call each makes.
		/// </summary>
		[Core.Sys.NotNull] public static string FEE{ get{ return RC.GetStr("FEE"); } }
		[Core.Sys.NotNull] public static string EXPENSES{ get{ return RC.GetStr("EXPENSES"); } }
		/// <summary>
		/// POLICY here and POLICY1 further down pass the two different literals "POLICY" and
		/// "POLICY1".
		/// </summary>
		[Core.Sys.NotNull] public static string POLICY{ get{ return RC.GetStr("POLICY"); } }
		[Core.Sys.NotNull] public static string INVOICE{ get{ return RC.GetStr("INVOICE"); } }
		[Core.Sys.NotNull] public static string INSURANCE_CLAIM{ get{ return RC.GetStr("INSURANCE_CLAIM"); } }
		/// <summary>
		/// ADJUSTER3 passes "ADJUSTER3" as written, although no ADJUSTER, ADJUSTER1 or ADJUSTER2
		/// property appears among these.
		/// </summary>
		[Core.Sys.NotNull] public static string ADJUSTER3{ get{ return RC.GetStr("ADJUSTER3"); } }
		[Core.Sys.NotNull] public static string ADJUSTER_FILE_NO{ get{ return RC.GetStr("ADJUSTER_FILE_NO"); } }
		/// <summary>
		/// T_AMP_E and OTHER_FACTOR_S_IDENTIFYING_A further down are used as they stand, in the
		/// property name and in the key alike.
		/// </summary>
		[Core.Sys.NotNull] public static string T_AMP_E{ get{ return RC.GetStr("T_AMP_E"); } }
		[Core.Sys.NotNull] public static string FLAT_RATE{ get{ return RC.GetStr("FLAT_RATE"); } }
		[Core.Sys.NotNull] public static string PERCENT_OF_LOSS{ get{ return RC.GetStr("PERCENT_OF_LOSS"); } }
		[Core.Sys.NotNull] public static string NFIP_FEE_SCHEDULE{ get{ return RC.GetStr("NFIP_FEE_SCHEDULE"); } }
		[Core.Sys.NotNull] public static string AMOUNT_OF_ESTIMATE{ get{ return RC.GetStr("AMOUNT_OF_ESTIMATE"); } }
		[Core.Sys.NotNull] public static string ERRONEOUS_ASSIGNMENT{ get{ return RC.GetStr("ERRONEOUS_ASSIGNMENT"); } }
		[Core.Sys.NotNull] public static string CLOSED_WITHOUT_PAYMENT{ get{ return RC.GetStr("CLOSED_WITHOUT_PAYMENT"); } }
		[Core.Sys.NotNull] public static string ADMINISTRATIVE_FEE{ get{ return RC.GetStr("ADMINISTRATIVE_FEE"); } }
		[Core.Sys.NotNull] public static string DRIVING_TIME{ get{ return RC.GetStr("DRIVING_TIME"); } }
		[Core.Sys.NotNull] public static string ADDITIONAL_SERVICES{ get{ return RC.GetStr("ADDITIONAL_SERVICES"); } }
		/// <summary>
		/// None of these properties takes an argument, so a key such as "MILES1" or "AMOUNT1" is
		/// chosen only by choosing the property that holds its literal.
		/// </summary>
		[Core.Sys.NotNull] public static string MILES1{ get{ return RC.GetStr("MILES1"); } }
		[Core.Sys.NotNull] public static string TELEPHONE{ get{ return RC.GetStr("TELEPHONE"); } }
		[Core.Sys.NotNull] public static string OTHER_EXPENSES{ get{ return RC.GetStr("OTHER_EXPENSES"); } }
		[Core.Sys.NotNull] public static string STATE_AND_LOCAL_TAXES{ get{ return RC.GetStr("STATE_AND_LOCAL_TAXES"); } }
		[Core.Sys.NotNull] public static string BILLING_INFORMATION{ get{ return RC.GetStr("BILLING_INFORMATION"); } }
		[Core.Sys.NotNull] public static string TAXES_AND_TOTALS{ get{ return RC.GetStr("TAXES_AND_TOTALS"); } }
		[Core.Sys.NotNull] public static string EXPLANATION_OF_CHARGES{ get{ return RC.GetStr("EXPLANATION_OF_CHARGES"); } }
		[Core.Sys.NotNull] public static string REPAIR_COST{ get{ return RC.GetStr("REPAIR_COST"); } }
		/// <summary>
		/// FLOOD_LOSS1 sits beside WIND_LOSS without a digit, while the earlier pair was FLOOD_LOSS
		/// and WIND_LOSS_IF_ANY. No name is derived from another, so each must stay exactly as
		/// listed.
		/// </summary>
		[Core.Sys.NotNull] public static string FLOOD_LOSS1{ get{ return RC.GetStr("FLOOD_LOSS1"); } }
		[Core.Sys.NotNull] public static string WIND_LOSS{ get{ return RC.GetStr("WIND_LOSS"); } }
		[Core.Sys.NotNull] public static string TOTALS1{ get{ return RC.GetStr("TOTALS1"); } }
		/// <summary>
		/// REPL_COST and LOSS_DAMAGE, their copies ending in 1 a few lines below, and
		/// REPLACEMENT_COST and LOSS_OR_DAMAGE above are six distinct literals, each read through
		/// its own getter.
		/// </summary>
		[Core.Sys.NotNull] public static string REPL_COST{ get{ return RC.GetStr("REPL_COST"); } }
		[Core.Sys.NotNull] public static string LOSS_DAMAGE{ get{ return RC.GetStr("LOSS_DAMAGE"); } }
		[Core.Sys.NotNull] public static string DEPRECIATION1{ get{ return RC.GetStr("DEPRECIATION1"); } }
		[Core.Sys.NotNull] public static string FLOOD{ get{ return RC.GetStr("FLOOD"); } }
		[Core.Sys.NotNull] public static string WIND{ get{ return RC.GetStr("WIND"); } }
		[Core.Sys.NotNull] public static string REPL_COST1{ get{ return RC.GetStr("REPL_COST1"); } }
		[Core.Sys.NotNull] public static string LOSS_DAMAGE1{ get{ return RC.GetStr("LOSS_DAMAGE1"); } }
		/// <summary>
		/// The key is the exact character sequence of the property name, so any change to the
		/// spelling on either side makes this getter ask for a different key.
		/// </summary>
		[Core.Sys.NotNull] public static string IDENTIFICATION_OF_ANY_STATUES{ get{ return RC.GetStr("IDENTIFICATION_OF_ANY_STATUES"); } }
		/// <summary>
		/// The leading underscore is part of both the identifier and the literal, so RC.GetStr
		/// receives "_MAKE_IMMEDIATE_TELEPHONE" with it.
		/// </summary>
		[Core.Sys.NotNull] public static string _MAKE_IMMEDIATE_TELEPHONE{ get{ return RC.GetStr("_MAKE_IMMEDIATE_TELEPHONE"); } }
		[Core.Sys.NotNull] public static string STATE_INVESTIGATION_PERFORMED{ get{ return RC.GetStr("STATE_INVESTIGATION_PERFORMED"); } }
		[Core.Sys.NotNull] public static string WHAT_FURTHER_INVESTIGTION_IS{ get{ return RC.GetStr("WHAT_FURTHER_INVESTIGTION_IS"); } }
		[Core.Sys.NotNull] public static string EXPLANATION{ get{ return RC.GetStr("EXPLANATION"); } }
		[Core.Sys.NotNull] public static string COMPLETE_ADDRESS{ get{ return RC.GetStr("COMPLETE_ADDRESS"); } }
		[Core.Sys.NotNull] public static string BY_WHOM{ get{ return RC.GetStr("BY_WHOM"); } }
		[Core.Sys.NotNull] public static string NAME_OF_ATTORNEY{ get{ return RC.GetStr("NAME_OF_ATTORNEY"); } }
		[Core.Sys.NotNull] public static string IMPROPER_DIVERSION_OF_WATER{ get{ return RC.GetStr("IMPROPER_DIVERSION_OF_WATER"); } }
		[Core.Sys.NotNull] public static string IMPROPER_BUILDING{ get{ return RC.GetStr("IMPROPER_BUILDING"); } }
		[Core.Sys.NotNull] public static string IMPROPER_GRADING{ get{ return RC.GetStr("IMPROPER_GRADING"); } }
		[Core.Sys.NotNull] public static string DEBRIS_ACCUMULATION{ get{ return RC.GetStr("DEBRIS_ACCUMULATION"); } }
		[Core.Sys.NotNull] public static string INADEQUATE_SEWER_LINES{ get{ return RC.GetStr("INADEQUATE_SEWER_LINES"); } }
		[Core.Sys.NotNull] public static string IGNORING_FLOODPLAIN_MANAGEMENT{ get{ return RC.GetStr("IGNORING_FLOODPLAIN_MANAGEMENT"); } }
		[Core.Sys.NotNull] public static string NEGLIGENT_MAINTENANCE_OF{ get{ return RC.GetStr("NEGLIGENT_MAINTENANCE_OF"); } }
		[Core.Sys.NotNull] public static string FAILURE_TO_USE_PUMPS{ get{ return RC.GetStr("FAILURE_TO_USE_PUMPS"); } }
		[Core.Sys.NotNull] public static string INADEQUATE_PUMPS{ get{ return RC.GetStr("INADEQUATE_PUMPS"); } }
		/// <summary>
		/// EXCESSIVE_DAM_WATER_RELEASE and EXCESSIVE_WATER_RELEASE differ only by DAM_ and are
		/// looked up as two separate strings.
		/// </summary>
		[Core.Sys.NotNull] public static string EXCESSIVE_DAM_WATER_RELEASE{ get{ return RC.GetStr("EXCESSIVE_DAM_WATER_RELEASE"); } }
		[Core.Sys.NotNull] public static string EXCESSIVE_WATER_RELEASE{ get{ return RC.GetStr("EXCESSIVE_WATER_RELEASE"); } }
		[Core.Sys.NotNull] public static string OTHER_FACTOR_S_IDENTIFYING_A{ get{ return RC.GetStr("OTHER_FACTOR_S_IDENTIFYING_A"); } }
		[Core.Sys.NotNull] public static string INSURED_IS_ADVISED_OF{ get{ return RC.GetStr("INSURED_IS_ADVISED_OF"); } }
		[Core.Sys.NotNull] public static string INSURED_HAS_AN_ATTORNEY{ get{ return RC.GetStr("INSURED_HAS_AN_ATTORNEY"); } }
		[Core.Sys.NotNull] public static string IDENTIFICATION_OF_RESPONSIBLE{ get{ return RC.GetStr("IDENTIFICATION_OF_RESPONSIBLE"); } }
		/// <summary>
		/// LIMITING_STATUTES_AND and LIMITING_STATUTES share a prefix, but each getter passes its
		/// whole name as one literal, and the shorter name is not used to build or cut the longer.
		/// </summary>
		[Core.Sys.NotNull] public static string LIMITING_STATUTES_AND{ get{ return RC.GetStr("LIMITING_STATUTES_AND"); } }
		[Core.Sys.NotNull] public static string LIMITING_STATUTES{ get{ return RC.GetStr("LIMITING_STATUTES"); } }
		[Core.Sys.NotNull] public static string INVESTIGATIONS{ get{ return RC.GetStr("INVESTIGATIONS"); } }
		[Core.Sys.NotNull] public static string TYPE_OF_BUILDING{ get{ return RC.GetStr("TYPE_OF_BUILDING"); } }
		[Core.Sys.NotNull] public static string DATE_CONSTRUCTED_AGE{ get{ return RC.GetStr("DATE_CONSTRUCTED_AGE"); } }
		/// <summary>
		/// NO_STORIES, NO_BATHS and NO_OF_FLOORS_INCL_BASEMENT keep the NO_ prefix in their keys
		/// exactly as in their names.
		/// </summary>
		[Core.Sys.NotNull] public static string NO_STORIES{ get{ return RC.GetStr("NO_STORIES"); } }
		[Core.Sys.NotNull] public static string BLDG_DIMENSIONS{ get{ return RC.GetStr("BLDG_DIMENSIONS"); } }
		[Core.Sys.NotNull] public static string PERIMETER{ get{ return RC.GetStr("PERIMETER"); } }
		[Core.Sys.NotNull] public static string NO_BATHS{ get{ return RC.GetStr("NO_BATHS"); } }
		[Core.Sys.NotNull] public static string TOTAL_SQUARE_FEET{ get{ return RC.GetStr("TOTAL_SQUARE_FEET"); } }
		/// <summary>
		/// Reading CALCULATE_WITH_SKETCH performs no calculation and returns the lookup result like
		/// every other property here.
		/// </summary>
		[Core.Sys.NotNull] public static string CALCULATE_WITH_SKETCH{ get{ return RC.GetStr("CALCULATE_WITH_SKETCH"); } }
		[Core.Sys.NotNull] public static string FLOOD_ZONE{ get{ return RC.GetStr("FLOOD_ZONE"); } }
		[Core.Sys.NotNull] public static string ROOMS1{ get{ return RC.GetStr("ROOMS1"); } }
		[Core.Sys.NotNull] public static string NO_OF_FLOORS_INCL_BASEMENT{ get{ return RC.GetStr("NO_OF_FLOORS_INCL_BASEMENT"); } }
		[Core.Sys.NotNull] public static string FIRM_DATE{ get{ return RC.GetStr("FIRM_DATE"); } }
		[Core.Sys.NotNull] public static string MAKE{ get{ return RC.GetStr("MAKE"); } }
		[Core.Sys.NotNull] public static string MODEL1{ get{ return RC.GetStr("MODEL1"); } }
		[Core.Sys.NotNull] public static string SERIAL_NO{ get{ return RC.GetStr("SERIAL_NO"); } }
		[Core.Sys.NotNull] public static string SOURCE_OF_VERIFICATION{ get{ return RC.GetStr("SOURCE_OF_VERIFICATION"); } }
		/// <summary>
		/// OCCUPANCY and the later BUILDING_OCCUPANCY and IF_MULTIPLE_OCCUPANCY are separate keys,
		/// and reading one never triggers a lookup for another.
		/// </summary>
		[Core.Sys.NotNull] public static string OCCUPANCY{ get{ return RC.GetStr("OCCUPANCY"); } }
		[Core.Sys.NotNull] public static string RESIDENCY{ get{ return RC.GetStr("RESIDENCY"); } }
		[Core.Sys.NotNull] public static string INSURED_AT_PREMISES_SINCE{ get{ return RC.GetStr("INSURED_AT_PREMISES_SINCE"); } }
		[Core.Sys.NotNull] public static string IF_MULTIPLE_OCCUPANCY{ get{ return RC.GetStr("IF_MULTIPLE_OCCUPANCY"); } }
		[Core.Sys.NotNull] public static string UNDER_CONSTRUCTION{ get{ return RC.GetStr("UNDER_CONSTRUCTION"); } }
		[Core.Sys.NotNull] public static string PRIOR_CONDITION_OF_BUILDING{ get{ return RC.GetStr("PRIOR_CONDITION_OF_BUILDING"); } }
		[Core.Sys.NotNull] public static string PRIOR_CONDITION_OF_CONTENTS{ get{ return RC.GetStr("PRIOR_CONDITION_OF_CONTENTS"); } }
		/// <summary>
		/// FOUNDATION and the later FOUNDATION_AREA_ENCLOSURE pass different literals, and each
		/// getter makes its own call.
		/// </summary>
		[Core.Sys.NotNull] public static string FOUNDATION{ get{ return RC.GetStr("FOUNDATION"); } }
		[Core.Sys.NotNull] public static string CONTENTS_ARE{ get{ return RC.GetStr("CONTENTS_ARE"); } }
		[Core.Sys.NotNull] public static string CONTENTS_LOCATED_IN{ get{ return RC.GetStr("CONTENTS_LOCATED_IN"); } }
		[Core.Sys.NotNull] public static string NEAREST_BODY_OF_WATER{ get{ return RC.GetStr("NEAREST_BODY_OF_WATER"); } }
		[Core.Sys.NotNull] public static string DISTANCE_FROM_RISK{ get{ return RC.GetStr("DISTANCE_FROM_RISK"); } }
		[Core.Sys.NotNull] public static string TYPE_OF_BASEMENT{ get{ return RC.GetStr("TYPE_OF_BASEMENT"); } }
		[Core.Sys.NotNull] public static string FOUNDATION_AREA_ENCLOSURE{ get{ return RC.GetStr("FOUNDATION_AREA_ENCLOSURE"); } }
		[Core.Sys.NotNull] public static string SPLIT_LEVEL{ get{ return RC.GetStr("SPLIT_LEVEL"); } }
		/// <summary>
		/// PRE_FIRM, POST_FIRM and the earlier FIRM_DATE share FIRM in their names only, and each
		/// getter calls RC.GetStr by itself.
		/// </summary>
		[Core.Sys.NotNull] public static string PRE_FIRM{ get{ return RC.GetStr("PRE_FIRM"); } }
		[Core.Sys.NotNull] public static string POST_FIRM{ get{ return RC.GetStr("POST_FIRM"); } }
		[Core.Sys.NotNull] public static string TITLE_VERIFIED{ get{ return RC.GetStr("TITLE_VERIFIED"); } }
		[Core.Sys.NotNull] public static string BASEMENT1{ get{ return RC.GetStr("BASEMENT1"); } }
		[Core.Sys.NotNull] public static string SECOND_AND_OR_ABOVE{ get{ return RC.GetStr("SECOND_AND_OR_ABOVE"); } }
		[Core.Sys.NotNull] public static string FLOODPROOFED_BASEMENT{ get{ return RC.GetStr("FLOODPROOFED_BASEMENT"); } }
		[Core.Sys.NotNull] public static string BUILDING_ELEVATED{ get{ return RC.GetStr("BUILDING_ELEVATED"); } }
		[Core.Sys.NotNull] public static string BRICK{ get{ return RC.GetStr("BRICK"); } }
		/// <summary>
		/// REINF_CONCRETE_SHEAR1 keeps its trailing 1 in the key, as do BASEMENT1 and BUILDING1
		/// further on.
		/// </summary>
		[Core.Sys.NotNull] public static string REINF_CONCRETE_SHEAR1{ get{ return RC.GetStr("REINF_CONCRETE_SHEAR1"); } }
		[Core.Sys.NotNull] public static string BLOCK{ get{ return RC.GetStr("BLOCK"); } }
		[Core.Sys.NotNull] public static string HOUSEHOLD{ get{ return RC.GetStr("HOUSEHOLD"); } }
		[Core.Sys.NotNull] public static string OTHER_THAN_HOUSEHOLD{ get{ return RC.GetStr("OTHER_THAN_HOUSEHOLD"); } }
		[Core.Sys.NotNull] public static string FIRST_FLOOR_AND_ABOVE{ get{ return RC.GetStr("FIRST_FLOOR_AND_ABOVE"); } }
		[Core.Sys.NotNull] public static string FIRST_FLOOR{ get{ return RC.GetStr("FIRST_FLOOR"); } }
		[Core.Sys.NotNull] public static string SECOND_FLOOR_AND_ABOVE{ get{ return RC.GetStr("SECOND_FLOOR_AND_ABOVE"); } }
		[Core.Sys.NotNull] public static string BASEMENT_AND_FIRST_FLOOR{ get{ return RC.GetStr("BASEMENT_AND_FIRST_FLOOR"); } }
		[Core.Sys.NotNull] public static string BUILDING_OCCUPANCY{ get{ return RC.GetStr("BUILDING_OCCUPANCY"); } }
		[Core.Sys.NotNull] public static string BUILDING_CONDITION{ get{ return RC.GetStr("BUILDING_CONDITION"); } }
		[Core.Sys.NotNull] public static string PILES{ get{ return RC.GetStr("PILES"); } }
		[Core.Sys.NotNull] public static string PIERS{ get{ return RC.GetStr("PIERS"); } }
		[Core.Sys.NotNull] public static string WALLS{ get{ return RC.GetStr("WALLS"); } }
		[Core.Sys.NotNull] public static string EXTERIOR_AND_CONTENTS{ get{ return RC.GetStr("EXTERIOR_AND_CONTENTS"); } }
		[Core.Sys.NotNull] public static string EXTERIOR_STRUCTURE{ get{ return RC.GetStr("EXTERIOR_STRUCTURE"); } }
		[Core.Sys.NotNull] public static string EXTERIOR_WALL_SURFACE{ get{ return RC.GetStr("EXTERIOR_WALL_SURFACE"); } }
		[Core.Sys.NotNull] public static string CONTENTS_AND_WATER_RISK{ get{ return RC.GetStr("CONTENTS_AND_WATER_RISK"); } }
		[Core.Sys.NotNull] public static string MKT_VALUE{ get{ return RC.GetStr("MKT_VALUE"); } }
		[Core.Sys.NotNull] public static string SUBSTANTIAL{ get{ return RC.GetStr("SUBSTANTIAL"); } }
		[Core.Sys.NotNull] public static string AMOUNT1{ get{ return RC.GetStr("AMOUNT1"); } }
		[Core.Sys.NotNull] public static string REPAIRED{ get{ return RC.GetStr("REPAIRED"); } }
		[Core.Sys.NotNull] public static string LOSS_PAYEE_S{ get{ return RC.GetStr("LOSS_PAYEE_S"); } }
		[Core.Sys.NotNull] public static string POLICY1{ get{ return RC.GetStr("POLICY1"); } }
		[Core.Sys.NotNull] public static string OTHER_INSURANCE{ get{ return RC.GetStr("OTHER_INSURANCE"); } }
		[Core.Sys.NotNull] public static string VALUE_OF_PROPERTY_EXCLUDED{ get{ return RC.GetStr("VALUE_OF_PROPERTY_EXCLUDED"); } }
		[Core.Sys.NotNull] public static string DAMAGE_TO_PROPERTY_EXCLUDED{ get{ return RC.GetStr("DAMAGE_TO_PROPERTY_EXCLUDED"); } }
		[Core.Sys.NotNull] public static string BUILDING1{ get{ return RC.GetStr("BUILDING1"); } }
		[Core.Sys.NotNull] public static string MAIN_ASSN{ get{ return RC.GetStr("MAIN_ASSN"); } }
		[Core.Sys.NotNull] public static string APPURTENANT_UNIT{ get{ return RC.GetStr("APPURTENANT_UNIT"); } }
		/// <summary>
		/// Each property from PROPERTY_VALUE_RCV to CLAIM_PAYABLE_ACV makes one RC.GetStr call and
		/// returns a string. None computes anything from another, so no total, deduction or
		/// difference is formed here, despite names such as LESS_DEDUCTIBLE.
		/// </summary>
		[Core.Sys.NotNull] public static string PROPERTY_VALUE_RCV{ get{ return RC.GetStr("PROPERTY_VALUE_RCV"); } }
		[Core.Sys.NotNull] public static string PROPERTY_VALUE_ACV{ get{ return RC.GetStr("PROPERTY_VALUE_ACV"); } }
		[Core.Sys.NotNull] public static string GROSS_LOSS_RCV{ get{ return RC.GetStr("GROSS_LOSS_RCV"); } }
		[Core.Sys.NotNull] public static string COV_DAMAGE_ACV{ get{ return RC.GetStr("COV_DAMAGE_ACV"); } }
		[Core.Sys.NotNull] public static string REMOVAL_PROTECTION{ get{ return RC.GetStr("REMOVAL_PROTECTION"); } }
		[Core.Sys.NotNull] public static string TOTAL_LOSS_ACV{ get{ return RC.GetStr("TOTAL_LOSS_ACV"); } }
		[Core.Sys.NotNull] public static string LESS_SALVAGE{ get{ return RC.GetStr("LESS_SALVAGE"); } }
		[Core.Sys.NotNull] public static string LESS_DEDUCTIBLE{ get{ return RC.GetStr("LESS_DEDUCTIBLE"); } }
		[Core.Sys.NotNull] public static string EXCESS_OVER_LIMIT{ get{ return RC.GetStr("EXCESS_OVER_LIMIT"); } }
		[Core.Sys.NotNull] public static string CLAIM_PAYABLE_ACV{ get{ return RC.GetStr("CLAIM_PAYABLE_ACV"); } }
		[Core.Sys.NotNull] public static string FROM_OTHER_CAUSE{ get{ return RC.GetStr("FROM_OTHER_CAUSE"); } }
		[Core.Sys.NotNull] public static string IDENTIFY_CAUSE{ get{ return RC.GetStr("IDENTIFY_CAUSE"); } }
		[Core.Sys.NotNull] public static string DURATION_BUILDING_WILL_NOT_BE{ get{ return RC.GetStr("DURATION_BUILDING_WILL_NOT_BE"); } }
		/// <summary>
		/// BUILDING_WORKSHEETS and CONTENTS_WORKSHEETS are independent getters with no shared
		/// state, so the order in which a caller reads them does not matter to this code.
		/// </summary>
		[Core.Sys.NotNull] public static string BUILDING_WORKSHEETS{ get{ return RC.GetStr("BUILDING_WORKSHEETS"); } }
		[Core.Sys.NotNull] public static string CONTENTS_WORKSHEETS{ get{ return RC.GetStr("CONTENTS_WORKSHEETS"); } }
		/// <summary>
		/// PHOTOGRAPHS and the earlier PHOTOGRAPHS_NO are two keys; the _NO suffix is part of the
		/// literal and is not a flag applied to PHOTOGRAPHS.
		/// </summary>
		[Core.Sys.NotNull] public static string PHOTOGRAPHS{ get{ return RC.GetStr("PHOTOGRAPHS"); } }
		[Core.Sys.NotNull] public static string NARRATIVE{ get{ return RC.GetStr("NARRATIVE"); } }
		[Core.Sys.NotNull] public static string COVERS_FLOOD{ get{ return RC.GetStr("COVERS_FLOOD"); } }
		/// <summary>
		/// PROOF_OF_LOSS follows the same pattern as the others, and a property added after it
		/// needs no change to any existing getter.
		/// </summary>
		[Core.Sys.NotNull] public static string PROOF_OF_LOSS{ get{ return RC.GetStr("PROOF_OF_LOSS"); } }
	}
}
