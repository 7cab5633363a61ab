/*
 * Exposes a set of read-only static string properties on RS, each of which passes a fixed key,
 * spelled exactly like its own property name, to RC.GetStr and returns whatever that call gives
 * back. No state is held here: the getters have no backing fields, so every read repeats the call,
 * and no call order is required between them. Callers use the property names instead of raw key
 * strings, so the compiler catches a mistyped member, while the literal inside each getter is the
 * one place that must match what RC.GetStr expects.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// Every getter below has the same shape: the string literal is the property name verbatim,
        /// so R_C_PROOF passes "R_C_PROOF". Renaming a property without editing its literal, or the
        /// reverse, silently changes which key is requested, and the compiler cannot detect the
        /// mismatch.
        /// </summary>
        [NotNull]
        public static string R_C_PROOF { get { return RC.GetStr("R_C_PROOF"); } }

        /// <summary>
        /// [NotNull] only annotates the result for callers and analyzers; the getter itself
        /// performs no null check, so whether the promise holds depends on what RC.GetStr returns.
        /// </summary>
        [NotNull]
        public static string ALTERATIONS { get { return RC.GetStr("ALTERATIONS"); } }

        /// <summary>
        /// Because the getter body runs on each access, code that reads PRIOR_LOSSES ten times in a
        /// loop makes ten RC.GetStr calls.
        /// </summary>
        [NotNull]
        public static string PRIOR_LOSSES { get { return RC.GetStr("PRIOR_LOSSES"); } }

        [NotNull]
        public static string CERTIFICATION { get { return RC.GetStr("CERTIFICATION"); } }

        [NotNull]
        public static string DATE_OF_DECLARATION { get { return RC.GetStr("DATE_OF_DECLARATION"); } }

        [NotNull]
        public static string COMMUNITY_NAME_NO { get { return RC.GetStr("COMMUNITY_NAME_NO"); } }

        /// <summary>
        /// The trailing _S is part of the identifier and so part of the key; the literal must keep
        /// it exactly.
        /// </summary>
        [NotNull]
        public static string LOCAL_OFFICIAL_S_NAME { get { return RC.GetStr("LOCAL_OFFICIAL_S_NAME"); } }

        [NotNull]
        public static string TELEPHONE_NUMBER { get { return RC.GetStr("TELEPHONE_NUMBER"); } }

        [NotNull]
        public static string UNDER_WHICH_PROVISION_IS_THE { get { return RC.GetStr("UNDER_WHICH_PROVISION_IS_THE"); } }

        /// <summary>
        /// MITIGATION_OPTION_S and MITIGATION further down are separate keys; neither getter falls
        /// back to the other.
        /// </summary>
        [NotNull]
        public static string MITIGATION_OPTION_S { get { return RC.GetStr("MITIGATION_OPTION_S"); } }

        [NotNull]
        public static string NEW_ADDRESS { get { return RC.GetStr("NEW_ADDRESS"); } }

        [NotNull]
        public static string NEW_FLOOD_RISK_ZONE { get { return RC.GetStr("NEW_FLOOD_RISK_ZONE"); } }

        [NotNull]
        public static string CURRENT_VALUATION_OF { get { return RC.GetStr("CURRENT_VALUATION_OF"); } }

        /// <summary>
        /// BASIS_OF_VALUATION and BASIS_OF_VALUATION1 are two distinct keys; the digit is part of
        /// the literal, so the two can return different text.
        /// </summary>
        [NotNull]
        public static string BASIS_OF_VALUATION { get { return RC.GetStr("BASIS_OF_VALUATION"); } }

        [NotNull]
        public static string FULL_COST_OF_COMPLIANCE_NOT { get { return RC.GetStr("FULL_COST_OF_COMPLIANCE_NOT"); } }

        /// <summary>
        /// Differs from _6_AMOUNT_PAID_UNDER_THE_ICC only by the numeric prefix, yet the prefix
        /// makes it a separate key.
        /// </summary>
        [NotNull]
        public static string AMOUNT_PAID_UNDER_THE_ICC { get { return RC.GetStr("AMOUNT_PAID_UNDER_THE_ICC"); } }

        [NotNull]
        public static string IF_REPETITIVE_LOSS_INDICATE { get { return RC.GetStr("IF_REPETITIVE_LOSS_INDICATE"); } }

        [NotNull]
        public static string WAS_INSURED_TOLD_BY_A { get { return RC.GetStr("WAS_INSURED_TOLD_BY_A"); } }

        /// <summary>
        /// Digits inside the name are carried into the key unchanged, so
        /// "LOSS_MEETS_THE_NFIPACC_50" must match character for character.
        /// </summary>
        [NotNull]
        public static string LOSS_MEETS_THE_NFIPACC_50 { get { return RC.GetStr("LOSS_MEETS_THE_NFIPACC_50"); } }

        [NotNull]
        public static string DATE_OF_PRIOR_CLAIM_WITHIN_10 { get { return RC.GetStr("DATE_OF_PRIOR_CLAIM_WITHIN_10"); } }

        [NotNull]
        public static string BUILDING_PAYMENT { get { return RC.GetStr("BUILDING_PAYMENT"); } }

        /// <summary>
        /// RCV_DAMAGES_WHOLE_DOLLARS and the ACV counterpart that follows differ by one letter
        /// each, so a typo here would request the other key without any compiler error.
        /// </summary>
        [NotNull]
        public static string RCV_DAMAGES_WHOLE_DOLLARS { get { return RC.GetStr("RCV_DAMAGES_WHOLE_DOLLARS"); } }

        [NotNull]
        public static string ACV_DAMAGES_WHOLE_DOLLARS { get { return RC.GetStr("ACV_DAMAGES_WHOLE_DOLLARS"); } }

        [NotNull]
        public static string VALUATION_OF_THE_STRUCTURE_AS { get { return RC.GetStr("VALUATION_OF_THE_STRUCTURE_AS"); } }

        [NotNull]
        public static string BASIS_OF_VALUATION1 { get { return RC.GetStr("BASIS_OF_VALUATION1"); } }

        [NotNull]
        public static string DATE_OF_VALUATION { get { return RC.GetStr("DATE_OF_VALUATION"); } }

        [NotNull]
        public static string SUBSTANTIAL_DAMAGE { get { return RC.GetStr("SUBSTANTIAL_DAMAGE"); } }

        /// <summary>
        /// REPETITIVE_LOSS, REPETITIVE_LOSS_INFO and REPETITIVE_LOSS_INFORMATION are three
        /// independent keys; a shorter name is never treated as a prefix of a longer one.
        /// </summary>
        [NotNull]
        public static string REPETITIVE_LOSS { get { return RC.GetStr("REPETITIVE_LOSS"); } }

        [NotNull]
        public static string DEMOLITION { get { return RC.GetStr("DEMOLITION"); } }

        [NotNull]
        public static string ELEVATION { get { return RC.GetStr("ELEVATION"); } }

        [NotNull]
        public static string FLOODPROOFING { get { return RC.GetStr("FLOODPROOFING"); } }

        [NotNull]
        public static string RELOCATION { get { return RC.GetStr("RELOCATION"); } }

        [NotNull]
        public static string DEMOLITION_ELEVATION_OF { get { return RC.GetStr("DEMOLITION_ELEVATION_OF"); } }

        [NotNull]
        public static string RELOCATION_ELEVATION_OF { get { return RC.GetStr("RELOCATION_ELEVATION_OF"); } }

        /// <summary>
        /// ICC_INFO and ICC_INFORMATION likewise name two separate entries.
        /// </summary>
        [NotNull]
        public static string ICC_INFO { get { return RC.GetStr("ICC_INFO"); } }

        [NotNull]
        public static string ICC_INFORMATION { get { return RC.GetStr("ICC_INFORMATION"); } }

        [NotNull]
        public static string REPETITIVE_LOSS_INFO { get { return RC.GetStr("REPETITIVE_LOSS_INFO"); } }

        [NotNull]
        public static string REPETITIVE_LOSS_INFORMATION { get { return RC.GetStr("REPETITIVE_LOSS_INFORMATION"); } }

        /// <summary>
        /// Despite the name, nothing is calculated here; the getter only returns the string from
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string SPECIAL_LOSS_CALCULATION { get { return RC.GetStr("SPECIAL_LOSS_CALCULATION"); } }

        [NotNull]
        public static string USED_BOOK_VALUE { get { return RC.GetStr("USED_BOOK_VALUE"); } }

        [NotNull]
        public static string R_C_OF_ACTIONS_AND_OR_OPTIONS { get { return RC.GetStr("R_C_OF_ACTIONS_AND_OR_OPTIONS"); } }

        [NotNull]
        public static string MAXIMUM_AMOUNT_PAYABLE { get { return RC.GetStr("MAXIMUM_AMOUNT_PAYABLE"); } }

        [NotNull]
        public static string TYPE_OF_FOUNDATION { get { return RC.GetStr("TYPE_OF_FOUNDATION"); } }

        [NotNull]
        public static string MANUFACTURER { get { return RC.GetStr("MANUFACTURER"); } }

        /// <summary>
        /// YEAR yields text, not a number; any parsing is up to the caller.
        /// </summary>
        [NotNull]
        public static string YEAR { get { return RC.GetStr("YEAR"); } }

        /// <summary>
        /// Only SIZE1 is declared here, and its getter requests "SIZE1", not "SIZE".
        /// </summary>
        [NotNull]
        public static string SIZE1 { get { return RC.GetStr("SIZE1"); } }

        [NotNull]
        public static string COLOR { get { return RC.GetStr("COLOR"); } }

        [NotNull]
        public static string TYPE_OF_TIE_DOWN { get { return RC.GetStr("TYPE_OF_TIE_DOWN"); } }

        /// <summary>
        /// NO_BEDROOMS returns a string, not a count.
        /// </summary>
        [NotNull]
        public static string NO_BEDROOMS { get { return RC.GetStr("NO_BEDROOMS"); } }

        /// <summary>
        /// A C# identifier may begin with an underscore, and the key keeps it: this getter requests
        /// "_OF_AXLES", not "OF_AXLES".
        /// </summary>
        [NotNull]
        public static string _OF_AXLES { get { return RC.GetStr("_OF_AXLES"); } }

        [NotNull]
        public static string EXAMINER { get { return RC.GetStr("EXAMINER"); } }

        [NotNull]
        public static string PURCHASE_DATE { get { return RC.GetStr("PURCHASE_DATE"); } }

        [NotNull]
        public static string REPAIRS_AGREED { get { return RC.GetStr("REPAIRS_AGREED"); } }

        [NotNull]
        public static string SALVAGE_VALUE { get { return RC.GetStr("SALVAGE_VALUE"); } }

        [NotNull]
        public static string R_C_REPAIR_AMOUNT { get { return RC.GetStr("R_C_REPAIR_AMOUNT"); } }

        /// <summary>
        /// The suffix 1 belongs to the key, so "SALVOR1" is requested rather than "SALVOR".
        /// </summary>
        [NotNull]
        public static string SALVOR1 { get { return RC.GetStr("SALVOR1"); } }

        [NotNull]
        public static string VALUE_NEW { get { return RC.GetStr("VALUE_NEW"); } }

        /// <summary>
        /// VALUE_USED and USED below are distinct keys despite the shared word.
        /// </summary>
        [NotNull]
        public static string VALUE_USED { get { return RC.GetStr("VALUE_USED"); } }

        [NotNull]
        public static string ADDN_OPTIONS_R_C { get { return RC.GetStr("ADDN_OPTIONS_R_C"); } }

        [NotNull]
        public static string ADDN_OPTIONS_A_C { get { return RC.GetStr("ADDN_OPTIONS_A_C"); } }

        /// <summary>
        /// TOTAL_R_C performs no arithmetic; like TOTAL_ACV after it, it returns only a string.
        /// </summary>
        [NotNull]
        public static string TOTAL_R_C { get { return RC.GetStr("TOTAL_R_C"); } }

        [NotNull]
        public static string TOTAL_ACV { get { return RC.GetStr("TOTAL_ACV"); } }

        [NotNull]
        public static string OTHER_INS_CO { get { return RC.GetStr("OTHER_INS_CO"); } }

        [NotNull]
        public static string POLICY_NO { get { return RC.GetStr("POLICY_NO"); } }

        [NotNull]
        public static string WHEELS_ON_UNIT { get { return RC.GetStr("WHEELS_ON_UNIT"); } }

        /// <summary>
        /// NEW1 requests "NEW1"; the digit is part of the key, not a version marker that the getter
        /// strips.
        /// </summary>
        [NotNull]
        public static string NEW1 { get { return RC.GetStr("NEW1"); } }

        [NotNull]
        public static string USED { get { return RC.GetStr("USED"); } }

        [NotNull]
        public static string FURNITURE_INCLUDED { get { return RC.GetStr("FURNITURE_INCLUDED"); } }

        [NotNull]
        public static string LAND_INCLUDED { get { return RC.GetStr("LAND_INCLUDED"); } }

        [NotNull]
        public static string MOBILE_HOME_INFORMATION { get { return RC.GetStr("MOBILE_HOME_INFORMATION"); } }

        [NotNull]
        public static string PURCHASE_INFORMATION { get { return RC.GetStr("PURCHASE_INFORMATION"); } }

        [NotNull]
        public static string REPAIR_INFORMATION { get { return RC.GetStr("REPAIR_INFORMATION"); } }

        /// <summary>
        /// OTHER_INSURANCE1 carries its digit into the literal like every other suffixed name here.
        /// </summary>
        [NotNull]
        public static string OTHER_INSURANCE1 { get { return RC.GetStr("OTHER_INSURANCE1"); } }

        [NotNull]
        public static string LOCATION_OF_PROPERTY_IF { get { return RC.GetStr("LOCATION_OF_PROPERTY_IF"); } }

        [NotNull]
        public static string REMARKS { get { return RC.GetStr("REMARKS"); } }

        /// <summary>
        /// The identifier is the key, not the text shown to users; what text comes back for ON_THE,
        /// and later for OR_IN_THE, is decided by RC.GetStr.
        /// </summary>
        [NotNull]
        public static string ON_THE { get { return RC.GetStr("ON_THE"); } }

        [NotNull]
        public static string FAMILY { get { return RC.GetStr("FAMILY"); } }

        [NotNull]
        public static string STORY_BUILDING_OF { get { return RC.GetStr("STORY_BUILDING_OF"); } }

        [NotNull]
        public static string CONSTRUCTION { get { return RC.GetStr("CONSTRUCTION"); } }

        [NotNull]
        public static string OR_IN_THE { get { return RC.GetStr("OR_IN_THE"); } }

        [NotNull]
        public static string LIST_ANY_OTHER_INSURANCE { get { return RC.GetStr("LIST_ANY_OTHER_INSURANCE"); } }

        [NotNull]
        public static string KIND_OF_LOSS { get { return RC.GetStr("KIND_OF_LOSS"); } }

        [NotNull]
        public static string PROBABLE_LOSS_AMT { get { return RC.GetStr("PROBABLE_LOSS_AMT"); } }

        [NotNull]
        public static string ESTIMATE_OF_LOSS { get { return RC.GetStr("ESTIMATE_OF_LOSS"); } }

        [NotNull]
        public static string LOSS_PAYEE1 { get { return RC.GetStr("LOSS_PAYEE1"); } }

        [NotNull]
        public static string COPIES_SENT_TO { get { return RC.GetStr("COPIES_SENT_TO"); } }

        [NotNull]
        public static string CAT_SERIAL { get { return RC.GetStr("CAT_SERIAL"); } }

        [NotNull]
        public static string CAT_ZONE { get { return RC.GetStr("CAT_ZONE"); } }

        [NotNull]
        public static string DATED { get { return RC.GetStr("DATED"); } }

        [NotNull]
        public static string NAME_OF_ADJUSTER_TO_WHOM { get { return RC.GetStr("NAME_OF_ADJUSTER_TO_WHOM"); } }

        [NotNull]
        public static string NAME_OF_ADJUSTER_HANDLING_E_C { get { return RC.GetStr("NAME_OF_ADJUSTER_HANDLING_E_C"); } }

        /// <summary>
        /// FLOOD1 requests "FLOOD1", and a bare "FLOOD" key is not declared here.
        /// </summary>
        [NotNull]
        public static string FLOOD1 { get { return RC.GetStr("FLOOD1"); } }

        [NotNull]
        public static string MUDSLIDE { get { return RC.GetStr("MUDSLIDE"); } }

        [NotNull]
        public static string CONTENTS_ARE_IN_THE_BUILDING { get { return RC.GetStr("CONTENTS_ARE_IN_THE_BUILDING"); } }

        [NotNull]
        public static string LOSS_INFO { get { return RC.GetStr("LOSS_INFO"); } }

        [NotNull]
        public static string COVERAGE_AND_NOTIFICATIONS { get { return RC.GetStr("COVERAGE_AND_NOTIFICATIONS"); } }

        [NotNull]
        public static string DESCRIPTION_OF_BUILDING { get { return RC.GetStr("DESCRIPTION_OF_BUILDING"); } }

        [NotNull]
        public static string DESCRIPTION_OF_CONTENTS { get { return RC.GetStr("DESCRIPTION_OF_CONTENTS"); } }

        [NotNull]
        public static string NOTIFICATIONS { get { return RC.GetStr("NOTIFICATIONS"); } }

        [NotNull]
        public static string FICO_NUMBER { get { return RC.GetStr("FICO_NUMBER"); } }

        /// <summary>
        /// An identifier cannot start with a digit, hence the leading underscore; it stays in the
        /// key, so the request is "_1ST_INSURED".
        /// </summary>
        [NotNull]
        public static string _1ST_INSURED { get { return RC.GetStr("_1ST_INSURED"); } }

        [NotNull]
        public static string PROBABLE_REPAIR_COST { get { return RC.GetStr("PROBABLE_REPAIR_COST"); } }

        [NotNull]
        public static string BUILDING_RCV { get { return RC.GetStr("BUILDING_RCV"); } }

        [NotNull]
        public static string BUILDING_ACV { get { return RC.GetStr("BUILDING_ACV"); } }

        [NotNull]
        public static string _2ND_INSURED { get { return RC.GetStr("_2ND_INSURED"); } }

        [NotNull]
        public static string _3RD_INSURED { get { return RC.GetStr("_3RD_INSURED"); } }

        [NotNull]
        public static string ADMINISTRATIVE { get { return RC.GetStr("ADMINISTRATIVE"); } }

        /// <summary>
        /// _1ST_INSURED1 is a separate key from _1ST_INSURED; the same holds for the _2ND and _3RD
        /// pairs that follow.
        /// </summary>
        [NotNull]
        public static string _1ST_INSURED1 { get { return RC.GetStr("_1ST_INSURED1"); } }

        [NotNull]
        public static string _2ND_INSURED1 { get { return RC.GetStr("_2ND_INSURED1"); } }

        [NotNull]
        public static string _3RD_INSURED1 { get { return RC.GetStr("_3RD_INSURED1"); } }

        [NotNull]
        public static string WATER_REMAINED { get { return RC.GetStr("WATER_REMAINED"); } }

        /// <summary>
        /// HOURS2 keeps its trailing digit in the literal.
        /// </summary>
        [NotNull]
        public static string HOURS2 { get { return RC.GetStr("HOURS2"); } }

        [NotNull]
        public static string WATER_HEIGHT_OR_WAVE_ACTION { get { return RC.GetStr("WATER_HEIGHT_OR_WAVE_ACTION"); } }

        /// <summary>
        /// EXTERIOR1 and INTERIOR1 pass their suffixed names; dropping the 1 would request a
        /// different key.
        /// </summary>
        [NotNull]
        public static string EXTERIOR1 { get { return RC.GetStr("EXTERIOR1"); } }

        [NotNull]
        public static string INTERIOR1 { get { return RC.GetStr("INTERIOR1"); } }

        [NotNull]
        public static string MAIN_BUILDING_CONDO_ASSN { get { return RC.GetStr("MAIN_BUILDING_CONDO_ASSN"); } }

        [NotNull]
        public static string APPT_BUILDING_CONDO_ASSN { get { return RC.GetStr("APPT_BUILDING_CONDO_ASSN"); } }

        [NotNull]
        public static string ADVANCE_PAYMENT_REQUESTED { get { return RC.GetStr("ADVANCE_PAYMENT_REQUESTED"); } }

        [NotNull]
        public static string FLOOD_WAS_ASSOCIATED_WITH { get { return RC.GetStr("FLOOD_WAS_ASSOCIATED_WITH"); } }

        [NotNull]
        public static string OTHER_THAN_NATURAL_CAUSE { get { return RC.GetStr("OTHER_THAN_NATURAL_CAUSE"); } }

        [NotNull]
        public static string ORIGIN_INFORMATION { get { return RC.GetStr("ORIGIN_INFORMATION"); } }

        [NotNull]
        public static string TIME_AND_WATER_HEIGHT { get { return RC.GetStr("TIME_AND_WATER_HEIGHT"); } }

        [NotNull]
        public static string INTERESTS { get { return RC.GetStr("INTERESTS"); } }

        [NotNull]
        public static string COUNTY { get { return RC.GetStr("COUNTY"); } }

        /// <summary>
        /// BUILDING_AMOUNT, like the CONTENTS and OTHER_STRUCTURE entries after it, returns a
        /// string, not a numeric amount.
        /// </summary>
        [NotNull]
        public static string BUILDING_AMOUNT { get { return RC.GetStr("BUILDING_AMOUNT"); } }

        [NotNull]
        public static string CONTENTS_AMOUNT { get { return RC.GetStr("CONTENTS_AMOUNT"); } }

        [NotNull]
        public static string OTHER_STRUCTURE_AMOUNT { get { return RC.GetStr("OTHER_STRUCTURE_AMOUNT"); } }

        /// <summary>
        /// The run from _1_ to _9_ is nine separate properties; declaration order has no effect on
        /// lookup, since each getter names its own key.
        /// </summary>
        [NotNull]
        public static string _1_FULL_AMOUNT_OF_INSURANCE { get { return RC.GetStr("_1_FULL_AMOUNT_OF_INSURANCE"); } }

        [NotNull]
        public static string _2_ACTUAL_CASH_VALUE_OF { get { return RC.GetStr("_2_ACTUAL_CASH_VALUE_OF"); } }

        /// <summary>
        /// _3_ACTUAL_CASH_VALUE_OF here and _3_ACTUAL_CASH_VALUE_OF1 further down share a prefix
        /// but are separate keys, told apart only by the trailing digit.
        /// </summary>
        [NotNull]
        public static string _3_ACTUAL_CASH_VALUE_OF { get { return RC.GetStr("_3_ACTUAL_CASH_VALUE_OF"); } }

        [NotNull]
        public static string _4_ACTUAL_CASH_VALUE_OF_ALL { get { return RC.GetStr("_4_ACTUAL_CASH_VALUE_OF_ALL"); } }

        /// <summary>
        /// _5_FULL_COST_OF_REPAIR_OR and _2_FULL_COST_OF_REPAIR_OR below differ only in the leading
        /// number, which is enough to make them distinct keys.
        /// </summary>
        [NotNull]
        public static string _5_FULL_COST_OF_REPAIR_OR { get { return RC.GetStr("_5_FULL_COST_OF_REPAIR_OR"); } }

        [NotNull]
        public static string _6_LESS_APPLICABLE { get { return RC.GetStr("_6_LESS_APPLICABLE"); } }

        /// <summary>
        /// Shares all but its prefix with _4_ACTUAL_CASH_VALUE_LOSS_IS later in the class; copying
        /// one line to make another requires updating the prefix in both the name and the literal.
        /// </summary>
        [NotNull]
        public static string _7_ACTUAL_CASH_VALUE_LOSS_IS { get { return RC.GetStr("_7_ACTUAL_CASH_VALUE_LOSS_IS"); } }

        [NotNull]
        public static string _8_LESS_DEDUCTIBLES { get { return RC.GetStr("_8_LESS_DEDUCTIBLES"); } }

        [NotNull]
        public static string _9_NET_AMOUNT_CLAIMED_UNDER { get { return RC.GetStr("_9_NET_AMOUNT_CLAIMED_UNDER"); } }

        [NotNull]
        public static string PARTIAL_AMOUNT_CLAIMED { get { return RC.GetStr("PARTIAL_AMOUNT_CLAIMED"); } }

        [NotNull]
        public static string AN_INCREASED_COST_OF { get { return RC.GetStr("AN_INCREASED_COST_OF"); } }

        [NotNull]
        public static string MITIGATION { get { return RC.GetStr("MITIGATION"); } }

        /// <summary>
        /// A second numbered run, _1_ to _6_, begins here; its members are independent of the
        /// earlier run even where the numbers repeat.
        /// </summary>
        [NotNull]
        public static string _1_FULL_AMOUNT_OF_ICC { get { return RC.GetStr("_1_FULL_AMOUNT_OF_ICC"); } }

        [NotNull]
        public static string _2_REPLACEMENT_COST_VALUE_OF { get { return RC.GetStr("_2_REPLACEMENT_COST_VALUE_OF"); } }

        [NotNull]
        public static string _3_ACTUAL_CASH_VALUE_OF1 { get { return RC.GetStr("_3_ACTUAL_CASH_VALUE_OF1"); } }

        [NotNull]
        public static string _4_FULL_COST_OF_COMPLIANCE { get { return RC.GetStr("_4_FULL_COST_OF_COMPLIANCE"); } }

        [NotNull]
        public static string _5_AMOUNT_PAID_UNDER_COVERAGE { get { return RC.GetStr("_5_AMOUNT_PAID_UNDER_COVERAGE"); } }

        [NotNull]
        public static string _6_AMOUNT_PAID_UNDER_THE_ICC { get { return RC.GetStr("_6_AMOUNT_PAID_UNDER_THE_ICC"); } }

        /// <summary>
        /// AMOUNT_OF_POLICY1 keeps its suffix in the key.
        /// </summary>
        [NotNull]
        public static string AMOUNT_OF_POLICY1 { get { return RC.GetStr("AMOUNT_OF_POLICY1"); } }

        [NotNull]
        public static string OTHER_INTERESTED_PERSON_S { get { return RC.GetStr("OTHER_INTERESTED_PERSON_S"); } }

        [NotNull]
        public static string CHANGES1 { get { return RC.GetStr("CHANGES1"); } }

        /// <summary>
        /// A third numbered run, _1_ to _7_, starts here; _1_FULL_REPLACEMENT_COST_OF does not
        /// collide with _1_FULL_AMOUNT_OF_INSURANCE because the whole name, not just the number,
        /// forms the key.
        /// </summary>
        [NotNull]
        public static string _1_FULL_REPLACEMENT_COST_OF { get { return RC.GetStr("_1_FULL_REPLACEMENT_COST_OF"); } }

        [NotNull]
        public static string _2_FULL_COST_OF_REPAIR_OR { get { return RC.GetStr("_2_FULL_COST_OF_REPAIR_OR"); } }

        [NotNull]
        public static string _3_APPLICABLE_DEPRECIATION_OR { get { return RC.GetStr("_3_APPLICABLE_DEPRECIATION_OR"); } }

        [NotNull]
        public static string _4_ACTUAL_CASH_VALUE_LOSS_IS { get { return RC.GetStr("_4_ACTUAL_CASH_VALUE_LOSS_IS"); } }

        [NotNull]
        public static string _5_LESS_DEDUCTIBLES_AND_OR { get { return RC.GetStr("_5_LESS_DEDUCTIBLES_AND_OR"); } }

        [NotNull]
        public static string _6_ACTUAL_CASH_VALUE_CLAIM_IS { get { return RC.GetStr("_6_ACTUAL_CASH_VALUE_CLAIM_IS"); } }

        [NotNull]
        public static string _7_SUPPLEMENTAL_CLAIM_TO_BE { get { return RC.GetStr("_7_SUPPLEMENTAL_CLAIM_TO_BE"); } }

        /// <summary>
        /// The leading underscore appears here without a digit after it and is still part of the
        /// requested key.
        /// </summary>
        [NotNull]
        public static string _WILL_NOT_EXCEED { get { return RC.GetStr("_WILL_NOT_EXCEED"); } }

        [NotNull]
        public static string NOTARY { get { return RC.GetStr("NOTARY"); } }

        [NotNull]
        public static string DISCLAIMER { get { return RC.GetStr("DISCLAIMER"); } }

        [NotNull]
        public static string BUILDING_AND_CONTENTS { get { return RC.GetStr("BUILDING_AND_CONTENTS"); } }

        [NotNull]
        public static string BLANKET { get { return RC.GetStr("BLANKET"); } }

        [NotNull]
        public static string INCLUDE_OTHER_STRUCTURE { get { return RC.GetStr("INCLUDE_OTHER_STRUCTURE"); } }

        [NotNull]
        public static string ADDITIONAL_AMOUNT_OF_INSURANCE { get { return RC.GetStr("ADDITIONAL_AMOUNT_OF_INSURANCE"); } }

        [NotNull]
        public static string PARTIAL_PROOF { get { return RC.GetStr("PARTIAL_PROOF"); } }

        [NotNull]
        public static string ADD_COMMENTS { get { return RC.GetStr("ADD_COMMENTS"); } }

        [NotNull]
        public static string COVERAGE_CLAIM_AMOUNTS { get { return RC.GetStr("COVERAGE_CLAIM_AMOUNTS"); } }

        /// <summary>
        /// "RC_POL" is only a key string passed to RC.GetStr; sharing letters with the class name
        /// RC creates no link between them.
        /// </summary>
        [NotNull]
        public static string RC_POL { get { return RC.GetStr("RC_POL"); } }

        [NotNull]
        public static string GENERAL_POL { get { return RC.GetStr("GENERAL_POL"); } }

        [NotNull]
        public static string CLIENT { get { return RC.GetStr("CLIENT"); } }

        [NotNull]
        public static string CLIENT_FILE { get { return RC.GetStr("CLIENT_FILE"); } }

        [NotNull]
        public static string REFERRAL_DATE { get { return RC.GetStr("REFERRAL_DATE"); } }

        [NotNull]
        public static string OUR_FILE { get { return RC.GetStr("OUR_FILE"); } }

        [NotNull]
        public static string INFORMATION_DEVELOPED_BETWEEN { get { return RC.GetStr("INFORMATION_DEVELOPED_BETWEEN"); } }

        [NotNull]
        public static string AN_APPRAISAL_OF_THIRD_PARTY { get { return RC.GetStr("AN_APPRAISAL_OF_THIRD_PARTY"); } }

        [NotNull]
        public static string OUR_FILE_IS_CLOSED { get { return RC.GetStr("OUR_FILE_IS_CLOSED"); } }

        [NotNull]
        public static string CORRESPONDENCE { get { return RC.GetStr("CORRESPONDENCE"); } }

        [NotNull]
        public static string ESTIMATE_INVOICE { get { return RC.GetStr("ESTIMATE_INVOICE"); } }

        /// <summary>
        /// A new entry needs this same shape: the attribute, a static get-only property, and a
        /// literal identical to the property name; nothing else in this class has to change.
        /// </summary>
        [NotNull]
        public static string ISO_CLAIM_SEARCH_ICPB_REPORT { get { return RC.GetStr("ISO_CLAIM_SEARCH_ICPB_REPORT"); } }
    }
}
