/*
 * Exposes read-only static string properties on RS, each of which passes one fixed key to
 * RC.GetStr and returns that call's result unchanged. In every getter the key literal is spelled
 * exactly like the property name, including leading underscores and trailing digits, so the name a
 * caller writes is the key that gets requested. No property stores or caches anything. Each read
 * makes a fresh RC.GetStr call, and no getter depends on another, so they can be read in any
 * order. The [NotNull] attribute marks each result as non-null, but no getter checks for null;
 * that promise rests entirely on what RC.GetStr returns.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
	public static partial class RS
	{
		/// <summary>
		/// The attribute is only a declaration on the getter's result and adds no runtime check
		/// here. If RC.GetStr ever returned null, this property would hand that null straight to
		/// the caller, despite the annotation.
		/// </summary>
		[NotNull]
		public static string FIRE_POLICE_REPORT
		{
			// The key is a plain string literal, so a rename made through a refactoring tool
			// changes the property name but not this text. Name and key would then silently drift
			// apart, and the compiler would not report it. Keep the literal in step with the name.
			get { return RC.GetStr("FIRE_POLICE_REPORT"); }
		}

		[NotNull]
		public static string VALUATION_WORKSHEET
		{
			get { return RC.GetStr("VALUATION_WORKSHEET"); }
		}

		[NotNull]
		public static string EXPERT_S_REPORT
		{
			get { return RC.GetStr("EXPERT_S_REPORT"); }
		}

		[NotNull]
		public static string INSURABLE_INTEREST_DOCUMENT
		{
			get { return RC.GetStr("INSURABLE_INTEREST_DOCUMENT"); }
		}

		[NotNull]
		public static string SERVICE_INVOICE
		{
			get { return RC.GetStr("SERVICE_INVOICE"); }
		}

		[NotNull]
		public static string CLIENT_INFORMATION
		{
			get { return RC.GetStr("CLIENT_INFORMATION"); }
		}

		[NotNull]
		public static string PURPOSE_DISPOSITION
		{
			get { return RC.GetStr("PURPOSE_DISPOSITION"); }
		}

		[NotNull]
		public static string ABOVE
		{
			get { return RC.GetStr("ABOVE"); }
		}

		/// <summary>
		/// The digit is part of the key: this getter asks RC.GetStr for "EAST1", not "EAST". The
		/// same holds for NORTH1, SOUTH1 and WEST1 below, and for every other name here ending in
		/// 1. Dropping the suffix from the literal would make the getter request a different key.
		/// </summary>
		[NotNull]
		public static string EAST1
		{
			get { return RC.GetStr("EAST1"); }
		}

		[NotNull]
		public static string NORTH1
		{
			get { return RC.GetStr("NORTH1"); }
		}

		[NotNull]
		public static string SOUTH1
		{
			get { return RC.GetStr("SOUTH1"); }
		}

		[NotNull]
		public static string WEST1
		{
			get { return RC.GetStr("WEST1"); }
		}

		[NotNull]
		public static string ADD_TO_ESTIMATE_IMAGES
		{
			get { return RC.GetStr("ADD_TO_ESTIMATE_IMAGES"); }
		}

		[NotNull]
		public static string DOWNLOAD_ADDITIONAL_VIEWS
		{
			get { return RC.GetStr("DOWNLOAD_ADDITIONAL_VIEWS"); }
		}

		/// <summary>
		/// Like its neighbours, the getter has no setter and no backing field. Assigning to RS.AREA
		/// does not compile. The only way to change what it yields is through whatever RC.GetStr
		/// returns for this key.
		/// </summary>
		[NotNull]
		public static string AREA
		{
			get { return RC.GetStr("AREA"); }
		}

		[NotNull]
		public static string AVE_SLOPE
		{
			get { return RC.GetStr("AVE_SLOPE"); }
		}

		[NotNull]
		public static string FLAT_RIDGE
		{
			get { return RC.GetStr("FLAT_RIDGE"); }
		}

		[NotNull]
		public static string HIP_RIDGE
		{
			get { return RC.GetStr("HIP_RIDGE"); }
		}

		[NotNull]
		public static string VALLEY
		{
			get { return RC.GetStr("VALLEY"); }
		}

		[NotNull]
		public static string VENTS
		{
			get { return RC.GetStr("VENTS"); }
		}

		[NotNull]
		public static string COVERING
		{
			get { return RC.GetStr("COVERING"); }
		}

		[NotNull]
		public static string FLASH
		{
			get { return RC.GetStr("FLASH"); }
		}

		[NotNull]
		public static string WALL_AREA
		{
			get { return RC.GetStr("WALL_AREA"); }
		}

		[NotNull]
		public static string WINDOWS
		{
			get { return RC.GetStr("WINDOWS"); }
		}

		[NotNull]
		public static string EXT_DOORS
		{
			get { return RC.GetStr("EXT_DOORS"); }
		}

		[NotNull]
		public static string GARAGE_DOORS
		{
			get { return RC.GetStr("GARAGE_DOORS"); }
		}

		[NotNull]
		public static string EXT_MATERIAL
		{
			get { return RC.GetStr("EXT_MATERIAL"); }
		}

		[NotNull]
		public static string VIEW_ABOVE
		{
			get { return RC.GetStr("VIEW_ABOVE"); }
		}

		[NotNull]
		public static string VIEW_LEFT
		{
			get { return RC.GetStr("VIEW_LEFT"); }
		}

		[NotNull]
		public static string VIEW_RIGHT
		{
			get { return RC.GetStr("VIEW_RIGHT"); }
		}

		[NotNull]
		public static string VIEW_FRONT
		{
			get { return RC.GetStr("VIEW_FRONT"); }
		}

		[NotNull]
		public static string VIEW_BACK
		{
			get { return RC.GetStr("VIEW_BACK"); }
		}

		[NotNull]
		public static string STOP
		{
			get { return RC.GetStr("STOP"); }
		}

		[NotNull]
		public static string RESTART
		{
			get { return RC.GetStr("RESTART"); }
		}

		[NotNull]
		public static string PRINT_FULL_REPORT
		{
			get { return RC.GetStr("PRINT_FULL_REPORT"); }
		}

		[NotNull]
		public static string IMAGERY
		{
			get { return RC.GetStr("IMAGERY"); }
		}

		[NotNull]
		public static string SKETCHES
		{
			get { return RC.GetStr("SKETCHES"); }
		}

		[NotNull]
		public static string PROPERTY_INFORMATION
		{
			get { return RC.GetStr("PROPERTY_INFORMATION"); }
		}

		/// <summary>
		/// The leading underscore belongs to the key too, so the literal starts with "_" exactly as
		/// the name does. Removing it from either the name or the literal alone breaks the match
		/// that every property in this class keeps.
		/// </summary>
		[NotNull]
		public static string _TYPE_OF_POLICY_LOCATIONS
		{
			get { return RC.GetStr("_TYPE_OF_POLICY_LOCATIONS"); }
		}

		[NotNull]
		public static string NUMBER_OF_PHOTOGRAPHS
		{
			get { return RC.GetStr("NUMBER_OF_PHOTOGRAPHS"); }
		}

		[NotNull]
		public static string TOTAL_RESERVE
		{
			get { return RC.GetStr("TOTAL_RESERVE"); }
		}

		[NotNull]
		public static string DIAGRAMS
		{
			get { return RC.GetStr("DIAGRAMS"); }
		}

		[NotNull]
		public static string PUBLIC_RECORDS
		{
			get { return RC.GetStr("PUBLIC_RECORDS"); }
		}

		[NotNull]
		public static string STATEMENT_OF_INSURED
		{
			get { return RC.GetStr("STATEMENT_OF_INSURED"); }
		}

		[NotNull]
		public static string REPLACEMENT_COST_FORM
		{
			get { return RC.GetStr("REPLACEMENT_COST_FORM"); }
		}

		[NotNull]
		public static string CONTENTS_INVENTORY
		{
			get { return RC.GetStr("CONTENTS_INVENTORY"); }
		}

		/// <summary>
		/// Unlike most multi-word keys here, this one has no underscore between its words. The
		/// literal must stay "DETAILEDESTIMATE" exactly; adding a separator would make it request a
		/// different key.
		/// </summary>
		[NotNull]
		public static string DETAILEDESTIMATE
		{
			get { return RC.GetStr("DETAILEDESTIMATE"); }
		}

		[NotNull]
		public static string ISO_CLAIM_SEARCH
		{
			get { return RC.GetStr("ISO_CLAIM_SEARCH"); }
		}

		/// <summary>
		/// The "_S" stays in the key as written, the same as in EXPERT_S_REPORT and the other names
		/// that use it. Any change to that spelling has to be made in the name and the literal
		/// together.
		/// </summary>
		[NotNull]
		public static string INSURED_S_POLICY
		{
			get { return RC.GetStr("INSURED_S_POLICY"); }
		}

		[NotNull]
		public static string AGENT_S_ADVICE
		{
			get { return RC.GetStr("AGENT_S_ADVICE"); }
		}

		[NotNull]
		public static string COMPANY_ADVICE
		{
			get { return RC.GetStr("COMPANY_ADVICE"); }
		}

		[NotNull]
		public static string WORKSHEET_ATTACHED
		{
			get { return RC.GetStr("WORKSHEET_ATTACHED"); }
		}

		[NotNull]
		public static string PER_ADJUSTER_ESTIMATE
		{
			get { return RC.GetStr("PER_ADJUSTER_ESTIMATE"); }
		}

		[NotNull]
		public static string PER_INVENTORY_FORM
		{
			get { return RC.GetStr("PER_INVENTORY_FORM"); }
		}

		[NotNull]
		public static string ANALYSIS
		{
			get { return RC.GetStr("ANALYSIS"); }
		}

		[NotNull]
		public static string COVERAGE_VERIFIED_BY
		{
			get { return RC.GetStr("COVERAGE_VERIFIED_BY"); }
		}

		[NotNull]
		public static string COVERAGE_ANALYSIS
		{
			get { return RC.GetStr("COVERAGE_ANALYSIS"); }
		}

		[NotNull]
		public static string DESCRIPTION_OF_RISK_OWNERSHIP
		{
			get { return RC.GetStr("DESCRIPTION_OF_RISK_OWNERSHIP"); }
		}

		[NotNull]
		public static string ABSTRACT
		{
			get { return RC.GetStr("ABSTRACT"); }
		}

		[NotNull]
		public static string CAUSE
		{
			get { return RC.GetStr("CAUSE"); }
		}

		[NotNull]
		public static string AGENT_CONTACTED
		{
			get { return RC.GetStr("AGENT_CONTACTED"); }
		}

		[NotNull]
		public static string QUESTIONS
		{
			get { return RC.GetStr("QUESTIONS"); }
		}

		[NotNull]
		public static string TO_BE_DONE
		{
			get { return RC.GetStr("TO_BE_DONE"); }
		}

		[NotNull]
		public static string ADDITIONAL_COMMENTS
		{
			get { return RC.GetStr("ADDITIONAL_COMMENTS"); }
		}

		[NotNull]
		public static string TYPE_OF_PROPERTY_INVOLVED_IN
		{
			get { return RC.GetStr("TYPE_OF_PROPERTY_INVOLVED_IN"); }
		}

		[NotNull]
		public static string FULL_AMOUNT_OF_INSURANCE
		{
			get { return RC.GetStr("FULL_AMOUNT_OF_INSURANCE"); }
		}

		/// <summary>
		/// The key stands as written even though it reads as part of a phrase. Lengthening the
		/// literal to match a fuller wording would make the getter request a different key. Several
		/// neighbours, such as THE_FULL_COST_OF_REPAIR_OR and LESS_DEDUCTIBLES_AND_OR, follow the
		/// same rule.
		/// </summary>
		[NotNull]
		public static string FULL_REPLACEMENT_COST_OF_THE
		{
			get { return RC.GetStr("FULL_REPLACEMENT_COST_OF_THE"); }
		}

		[NotNull]
		public static string THE_FULL_COST_OF_REPAIR_OR
		{
			get { return RC.GetStr("THE_FULL_COST_OF_REPAIR_OR"); }
		}

		[NotNull]
		public static string APPLICABLE_DEPRECIATION_IS
		{
			get { return RC.GetStr("APPLICABLE_DEPRECIATION_IS"); }
		}

		[NotNull]
		public static string ACTUAL_CASH_VALUE_LOSS_IS
		{
			get { return RC.GetStr("ACTUAL_CASH_VALUE_LOSS_IS"); }
		}

		[NotNull]
		public static string LESS_DEDUCTIBLES_AND_OR
		{
			get { return RC.GetStr("LESS_DEDUCTIBLES_AND_OR"); }
		}

		[NotNull]
		public static string ACTUAL_CASH_VALUE_CLAIM_IS
		{
			get { return RC.GetStr("ACTUAL_CASH_VALUE_CLAIM_IS"); }
		}

		[NotNull]
		public static string SUPPLEMENTAL_CLAIM_TO_BE
		{
			get { return RC.GetStr("SUPPLEMENTAL_CLAIM_TO_BE"); }
		}

		[NotNull]
		public static string FROM_DATE_OF_LOSS_WILL_NOT
		{
			get { return RC.GetStr("FROM_DATE_OF_LOSS_WILL_NOT"); }
		}

		[NotNull]
		public static string INCLUDE_CONTENTS
		{
			get { return RC.GetStr("INCLUDE_CONTENTS"); }
		}

		[NotNull]
		public static string CONTRACTOR_NAME_S
		{
			get { return RC.GetStr("CONTRACTOR_NAME_S"); }
		}

		[NotNull]
		public static string WHO_SELECTED_CONTRACTOR
		{
			get { return RC.GetStr("WHO_SELECTED_CONTRACTOR"); }
		}

		[NotNull]
		public static string CONTRACTORS_INVOICE_TOTAL
		{
			get { return RC.GetStr("CONTRACTORS_INVOICE_TOTAL"); }
		}

		[NotNull]
		public static string LESS_PROPERTY_DAMAGED_BY
		{
			get { return RC.GetStr("LESS_PROPERTY_DAMAGED_BY"); }
		}

		[NotNull]
		public static string LESS_ADJUSTMENTS_OF
		{
			get { return RC.GetStr("LESS_ADJUSTMENTS_OF"); }
		}

		[NotNull]
		public static string RECOMMENDED_CLAIM
		{
			get { return RC.GetStr("RECOMMENDED_CLAIM"); }
		}

		[NotNull]
		public static string RE_INSPECTION_COMPLETED_BY
		{
			get { return RC.GetStr("RE_INSPECTION_COMPLETED_BY"); }
		}

		[NotNull]
		public static string CONTRACTORS_SUPPLEMENTS
		{
			get { return RC.GetStr("CONTRACTORS_SUPPLEMENTS"); }
		}

		[NotNull]
		public static string VALUATION_OPTIONAL
		{
			get { return RC.GetStr("VALUATION_OPTIONAL"); }
		}

		[NotNull]
		public static string WERE_REPAIRS_COMPLETED_BY_A
		{
			get { return RC.GetStr("WERE_REPAIRS_COMPLETED_BY_A"); }
		}

		[NotNull]
		public static string DID_INSURED_PERFORM_ANY
		{
			get { return RC.GetStr("DID_INSURED_PERFORM_ANY"); }
		}

		[NotNull]
		public static string PERCENT_OF_REPAIRS_COMPLETED
		{
			get { return RC.GetStr("PERCENT_OF_REPAIRS_COMPLETED"); }
		}

		[NotNull]
		public static string REPAIR
		{
			get { return RC.GetStr("REPAIR"); }
		}

		[NotNull]
		public static string WAS_THE_SCOPE_OF_REPAIR
		{
			get { return RC.GetStr("WAS_THE_SCOPE_OF_REPAIR"); }
		}

		[NotNull]
		public static string WERE_ALL_REPAIRS_NECESSARY
		{
			get { return RC.GetStr("WERE_ALL_REPAIRS_NECESSARY"); }
		}

		[NotNull]
		public static string WERE_ALL_ROOM_DIMENSIONS_AREA
		{
			get { return RC.GetStr("WERE_ALL_ROOM_DIMENSIONS_AREA"); }
		}

		[NotNull]
		public static string QUALITY1
		{
			get { return RC.GetStr("QUALITY1"); }
		}

		[NotNull]
		public static string WERE_ALL_REPAIRS_MADE_WITH
		{
			get { return RC.GetStr("WERE_ALL_REPAIRS_MADE_WITH"); }
		}

		[NotNull]
		public static string WERE_UNIT_MATERIAL_PRICES
		{
			get { return RC.GetStr("WERE_UNIT_MATERIAL_PRICES"); }
		}

		[NotNull]
		public static string WERE_REPAIRS_COMPLETE_TO
		{
			get { return RC.GetStr("WERE_REPAIRS_COMPLETE_TO"); }
		}

		[NotNull]
		public static string RISK_AMOUNT
		{
			get { return RC.GetStr("RISK_AMOUNT"); }
		}

		[NotNull]
		public static string COMMENTS_SALVAGE_SUBROGATION
		{
			get { return RC.GetStr("COMMENTS_SALVAGE_SUBROGATION"); }
		}

		[NotNull]
		public static string WAS_VALUE_AT_RISK_CALCULATED
		{
			get { return RC.GetStr("WAS_VALUE_AT_RISK_CALCULATED"); }
		}

		[NotNull]
		public static string IF_YES_WAS_THE_CALCULATION
		{
			get { return RC.GetStr("IF_YES_WAS_THE_CALCULATION"); }
		}

		[NotNull]
		public static string ENCLOSED
		{
			get { return RC.GetStr("ENCLOSED"); }
		}

		[NotNull]
		public static string AMOUNTS
		{
			get { return RC.GetStr("AMOUNTS"); }
		}

		[NotNull]
		public static string PLEASE_SELECT_THE_LEVELS_YOU
		{
			get { return RC.GetStr("PLEASE_SELECT_THE_LEVELS_YOU"); }
		}

		[NotNull]
		public static string LEVELS
		{
			get { return RC.GetStr("LEVELS"); }
		}

		[NotNull]
		public static string SQUARE_FOOTAGE
		{
			get { return RC.GetStr("SQUARE_FOOTAGE"); }
		}

		/// <summary>
		/// Short keys such as this one and IN_THE are ordinary members like any other. Because RS
		/// is a static class, each name can be declared only once across all declarations of the
		/// partial type. A second AT would fail to compile rather than shadow this one.
		/// </summary>
		[NotNull]
		public static string AT
		{
			get { return RC.GetStr("AT"); }
		}

		[NotNull]
		public static string WATER_ENTERED
		{
			get { return RC.GetStr("WATER_ENTERED"); }
		}

		[NotNull]
		public static string WATER_RECEDED
		{
			get { return RC.GetStr("WATER_RECEDED"); }
		}

		/// <summary>
		/// The literal is taken as it stands; the getter does no escaping or transformation of the
		/// key before the call. The returned string likewise comes back exactly as RC.GetStr gives
		/// it.
		/// </summary>
		[NotNull]
		public static string CLEAR_AMP_CLOSE
		{
			get { return RC.GetStr("CLEAR_AMP_CLOSE"); }
		}

		[NotNull]
		public static string WATER_INFORMATION
		{
			get { return RC.GetStr("WATER_INFORMATION"); }
		}

		[NotNull]
		public static string LESS_PRIOR_PAYMENTS
		{
			get { return RC.GetStr("LESS_PRIOR_PAYMENTS"); }
		}

		[NotNull]
		public static string ADVANCED_PAYMENTS
		{
			get { return RC.GetStr("ADVANCED_PAYMENTS"); }
		}

		[NotNull]
		public static string CLAIM_PAYABLE
		{
			get { return RC.GetStr("CLAIM_PAYABLE"); }
		}

		[NotNull]
		public static string DUE_INSURED
		{
			get { return RC.GetStr("DUE_INSURED"); }
		}

		/// <summary>
		/// This key and _NON_RECOVERABLE_DEPRECIATION, _NET_CLAIM_WITHOUT_REC and
		/// _ALL_VALUES_POPULATED_FROM below all keep their leading underscore.
		/// RECOVERABLE_DEPRECIATION1, between them, uses a trailing digit instead. The two styles
		/// are separate keys and are not interchangeable.
		/// </summary>
		[NotNull]
		public static string _DEPRECIATION_TOTAL
		{
			get { return RC.GetStr("_DEPRECIATION_TOTAL"); }
		}

		[NotNull]
		public static string LESS_RESIDUAL_AMOUNT_OVER
		{
			get { return RC.GetStr("LESS_RESIDUAL_AMOUNT_OVER"); }
		}

		/// <summary>
		/// The trailing 1 is sent as part of the key, just as the underscore is in the neighbouring
		/// names. This getter and any RECOVERABLE_DEPRECIATION property elsewhere would request two
		/// different keys.
		/// </summary>
		[NotNull]
		public static string RECOVERABLE_DEPRECIATION1
		{
			get { return RC.GetStr("RECOVERABLE_DEPRECIATION1"); }
		}

		[NotNull]
		public static string _NON_RECOVERABLE_DEPRECIATION
		{
			get { return RC.GetStr("_NON_RECOVERABLE_DEPRECIATION"); }
		}

		[NotNull]
		public static string _NET_CLAIM_WITHOUT_REC
		{
			get { return RC.GetStr("_NET_CLAIM_WITHOUT_REC"); }
		}

		[NotNull]
		public static string _ALL_VALUES_POPULATED_FROM
		{
			get { return RC.GetStr("_ALL_VALUES_POPULATED_FROM"); }
		}

		/// <summary>
		/// Each getter returns one independent string and does no formatting or joining. If a
		/// caller builds a longer text from pieces such as I_RECOMMEND_PAYMENT_TO, IN_THE and
		/// AMOUNT_OF, the order and spacing are up to that caller, not this class.
		/// </summary>
		[NotNull]
		public static string I_RECOMMEND_PAYMENT_TO
		{
			get { return RC.GetStr("I_RECOMMEND_PAYMENT_TO"); }
		}

		[NotNull]
		public static string IN_THE
		{
			get { return RC.GetStr("IN_THE"); }
		}

		[NotNull]
		public static string AMOUNT_OF
		{
			get { return RC.GetStr("AMOUNT_OF"); }
		}

		[NotNull]
		public static string ESTIMATE_BELOW_DEDUCTIBLE
		{
			get { return RC.GetStr("ESTIMATE_BELOW_DEDUCTIBLE"); }
		}

		[NotNull]
		public static string PLEASE_DIARY_YOUR_FILE_FOR
		{
			get { return RC.GetStr("PLEASE_DIARY_YOUR_FILE_FOR"); }
		}

		[NotNull]
		public static string DAYS_AND_SUGGEST_A_RESERVE_IN
		{
			get { return RC.GetStr("DAYS_AND_SUGGEST_A_RESERVE_IN"); }
		}

		[NotNull]
		public static string OTHER1
		{
			get { return RC.GetStr("OTHER1"); }
		}

		[NotNull]
		public static string CATASTROPHE_NO
		{
			get { return RC.GetStr("CATASTROPHE_NO"); }
		}

		[NotNull]
		public static string COINSURANCE_POLICY
		{
			get { return RC.GetStr("COINSURANCE_POLICY"); }
		}

		[NotNull]
		public static string DATE_RECEIVED1
		{
			get { return RC.GetStr("DATE_RECEIVED1"); }
		}

		[NotNull]
		public static string DATE_INSPECTED
		{
			get { return RC.GetStr("DATE_INSPECTED"); }
		}

		/// <summary>
		/// HEADING and HEADING1, further down, are two separate properties with two separate keys.
		/// Each requests only its own key, and neither falls back to the other.
		/// </summary>
		[NotNull]
		public static string HEADING
		{
			get { return RC.GetStr("HEADING"); }
		}

		[NotNull]
		public static string FINAL
		{
			get { return RC.GetStr("FINAL"); }
		}

		[NotNull]
		public static string SUPPLEMENT
		{
			get { return RC.GetStr("SUPPLEMENT"); }
		}

		[NotNull]
		public static string REINSPECTION1
		{
			get { return RC.GetStr("REINSPECTION1"); }
		}

		[NotNull]
		public static string STATEMENT_OF_LOSS
		{
			get { return RC.GetStr("STATEMENT_OF_LOSS"); }
		}

		[NotNull]
		public static string BILL_FOR_SERVICES
		{
			get { return RC.GetStr("BILL_FOR_SERVICES"); }
		}

		[NotNull]
		public static string FLOOR_PLAN
		{
			get { return RC.GetStr("FLOOR_PLAN"); }
		}

		[NotNull]
		public static string CONTRACTOR_S_ESTIMATE
		{
			get { return RC.GetStr("CONTRACTOR_S_ESTIMATE"); }
		}

		[NotNull]
		public static string CONTRACTOR_S_INVOICE
		{
			get { return RC.GetStr("CONTRACTOR_S_INVOICE"); }
		}

		[NotNull]
		public static string RECEIPTS
		{
			get { return RC.GetStr("RECEIPTS"); }
		}

		[NotNull]
		public static string ADMIN_COVERAGE
		{
			get { return RC.GetStr("ADMIN_COVERAGE"); }
		}

		[NotNull]
		public static string REPORT_TYPE1
		{
			get { return RC.GetStr("REPORT_TYPE1"); }
		}

		/// <summary>
		/// Every read calls RC.GetStr again. A caller using this value many times in a loop can
		/// keep it in a local to make the call once, but nothing here does that for it.
		/// </summary>
		[NotNull]
		public static string REMARKS1
		{
			get { return RC.GetStr("REMARKS1"); }
		}

		[NotNull]
		public static string HEADING1
		{
			get { return RC.GetStr("HEADING1"); }
		}

		[NotNull]
		public static string RECOMMENDATIONS
		{
			get { return RC.GetStr("RECOMMENDATIONS"); }
		}

		[NotNull]
		public static string STATEMENT_TOTALS
		{
			get { return RC.GetStr("STATEMENT_TOTALS"); }
		}

		/// <summary>
		/// This is a short key, used exactly as written; the getter does no lookup by prefix or
		/// partial match of its own. Only the literal "DEP" is passed on.
		/// </summary>
		[NotNull]
		public static string DEP
		{
			get { return RC.GetStr("DEP"); }
		}

		[NotNull]
		public static string TYPE_OF_RESIDENCE
		{
			get { return RC.GetStr("TYPE_OF_RESIDENCE"); }
		}

		[NotNull]
		public static string AS_AGREED
		{
			get { return RC.GetStr("AS_AGREED"); }
		}

		[NotNull]
		public static string NORMAL
		{
			get { return RC.GetStr("NORMAL"); }
		}

		[NotNull]
		public static string INCURRED
		{
			get { return RC.GetStr("INCURRED"); }
		}

		[NotNull]
		public static string POLICY_ADDRESS
		{
			get { return RC.GetStr("POLICY_ADDRESS"); }
		}

		[NotNull]
		public static string TEMPORARY_ADDRESS
		{
			get { return RC.GetStr("TEMPORARY_ADDRESS"); }
		}

		[NotNull]
		public static string INSURED_S_OCCUPATION
		{
			get { return RC.GetStr("INSURED_S_OCCUPATION"); }
		}

		[NotNull]
		public static string SPOUSE_S_OCCUPATION
		{
			get { return RC.GetStr("SPOUSE_S_OCCUPATION"); }
		}

		[NotNull]
		public static string ESTIMATED_FAMILY_ANNUAL
		{
			get { return RC.GetStr("ESTIMATED_FAMILY_ANNUAL"); }
		}

		[NotNull]
		public static string TEMPORARY_PHONE
		{
			get { return RC.GetStr("TEMPORARY_PHONE"); }
		}

		[NotNull]
		public static string INSURED_BUSINESS_PHONE
		{
			get { return RC.GetStr("INSURED_BUSINESS_PHONE"); }
		}

		[NotNull]
		public static string BUSINESS_PHONE
		{
			get { return RC.GetStr("BUSINESS_PHONE"); }
		}

		[NotNull]
		public static string OUR_FILE1
		{
			get { return RC.GetStr("OUR_FILE1"); }
		}

		[NotNull]
		public static string FORM1
		{
			get { return RC.GetStr("FORM1"); }
		}

		[NotNull]
		public static string REPLACEMENT_COST_OF_DWELLING
		{
			get { return RC.GetStr("REPLACEMENT_COST_OF_DWELLING"); }
		}

		/// <summary>
		/// As with the other numbered names, "ACV1" is the full key passed to RC.GetStr. A separate
		/// ACV property, if one were added, would request another key.
		/// </summary>
		[NotNull]
		public static string ACV1
		{
			get { return RC.GetStr("ACV1"); }
		}

		[NotNull]
		public static string INSURANCE_CARRIED_DWELLING_OR
		{
			get { return RC.GetStr("INSURANCE_CARRIED_DWELLING_OR"); }
		}

		[NotNull]
		public static string NUMBER_OF_ROOMS
		{
			get { return RC.GetStr("NUMBER_OF_ROOMS"); }
		}

		[NotNull]
		public static string RENTAL_VALUE_FURNISHED
		{
			get { return RC.GetStr("RENTAL_VALUE_FURNISHED"); }
		}

		[NotNull]
		public static string NUMBER_LIVING_AT_LOCATION
		{
			get { return RC.GetStr("NUMBER_LIVING_AT_LOCATION"); }
		}

		[NotNull]
		public static string TIME_TO_RESTORE_FOR_OCCUPANCY
		{
			get { return RC.GetStr("TIME_TO_RESTORE_FOR_OCCUPANCY"); }
		}

		[NotNull]
		public static string HOUSING
		{
			get { return RC.GetStr("HOUSING"); }
		}

		[NotNull]
		public static string TEMPORARY_HOUSING_RECEIPTS
		{
			get { return RC.GetStr("TEMPORARY_HOUSING_RECEIPTS"); }
		}

		[NotNull]
		public static string UTILITIES
		{
			get { return RC.GetStr("UTILITIES"); }
		}

		/// <summary>
		/// Ordering in this class has no effect on results: no getter reads another, and none has
		/// side effects inside this code. Properties can be moved or grouped without changing what
		/// any of them returns.
		/// </summary>
		[NotNull]
		public static string HEAT
		{
			get { return RC.GetStr("HEAT"); }
		}

		[NotNull]
		public static string ELECTRICITY_GAS
		{
			get { return RC.GetStr("ELECTRICITY_GAS"); }
		}

		[NotNull]
		public static string WATER_SEWER_FEE
		{
			get { return RC.GetStr("WATER_SEWER_FEE"); }
		}

		[NotNull]
		public static string FOOD
		{
			get { return RC.GetStr("FOOD"); }
		}

		[NotNull]
		public static string RESIDENCE_FOOD_COST
		{
			get { return RC.GetStr("RESIDENCE_FOOD_COST"); }
		}

		[NotNull]
		public static string MOTEL_RESTAURANT_RECEIPTS
		{
			get { return RC.GetStr("MOTEL_RESTAURANT_RECEIPTS"); }
		}

		[NotNull]
		public static string LAUNDRY
		{
			get { return RC.GetStr("LAUNDRY"); }
		}

		[NotNull]
		public static string DRY_CLEANING
		{
			get { return RC.GetStr("DRY_CLEANING"); }
		}

		[NotNull]
		public static string TRANSPORTATION
		{
			get { return RC.GetStr("TRANSPORTATION"); }
		}

		[NotNull]
		public static string AUTOMOBILE_STORAGE_GAS
		{
			get { return RC.GetStr("AUTOMOBILE_STORAGE_GAS"); }
		}

		/// <summary>
		/// A new entry should follow the same shape as this one. It needs a getter-only static
		/// string with the [NotNull] attribute, returning RC.GetStr called with a literal spelled
		/// exactly like the property name. Its name must also be unique within RS.
		/// </summary>
		[NotNull]
		public static string TAXI_TRAIN
		{
			get { return RC.GetStr("TAXI_TRAIN"); }
		}
	}
}
