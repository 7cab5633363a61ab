/*
 * Exposes named strings as static members of RS, and every member gets its text by calling
 * RC.GetStr with its own name as the key. Members that need no values are read-only properties.
 * Members that need values are methods that pass their object arguments after the key, in the
 * order they are declared. Nothing is cached or stored in this class, so each read or call goes
 * back to RC.GetStr. Because the key comes from nameof, a member's name and its key can't drift
 * apart, but renaming a member changes the key it asks for.
 */
using Core.Sys.NoRes;
using Shared.Res;

namespace Shared.Res
{
    /// <summary>
    /// Resource strings for the Shared library.
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// nameof(HEIGHT) becomes the literal "HEIGHT" at compile time, so this getter calls
        /// RC.GetStr("HEIGHT"). The property is expression-bodied and has no backing field, so the
        /// call runs again on every read and no value is kept between reads.
        /// </summary>
        [NotNull] public static string HEIGHT => RC.GetStr(nameof(HEIGHT));
        [NotNull] public static string HELP => RC.GetStr(nameof(HELP));
        [NotNull] public static string HELP_AND_FEEDBACK => RC.GetStr(nameof(HELP_AND_FEEDBACK));
        [NotNull] public static string HELP_CENTER => RC.GetStr(nameof(HELP_CENTER));
        [NotNull] public static string HELP_DOCUMENTATION => RC.GetStr(nameof(HELP_DOCUMENTATION));
        [NotNull] public static string HERES_THE => RC.GetStr(nameof(HERES_THE));
        [NotNull] public static string HERES_WHAT_YOULL_NEED => RC.GetStr(nameof(HERES_WHAT_YOULL_NEED));
        /// <summary>
        /// Keys follow the member names exactly, including underscores and case. HIDE_ALL asks for
        /// "HIDE_ALL" and HIDE_FROM_REPORT asks for "HIDE_FROM_REPORT", so a key is only found if
        /// it is spelled exactly like the member.
        /// </summary>
        [NotNull] public static string HIDE_ALL => RC.GetStr(nameof(HIDE_ALL));
        [NotNull] public static string HIDE_FROM_REPORT => RC.GetStr(nameof(HIDE_FROM_REPORT));
        [NotNull] public static string HINT_EMAIL => RC.GetStr(nameof(HINT_EMAIL));
        [NotNull] public static string HINT_PASSWORD => RC.GetStr(nameof(HINT_PASSWORD));
        [NotNull] public static string HINT_SEARCH_PRICE_LIST => RC.GetStr(nameof(HINT_SEARCH_PRICE_LIST));
        [NotNull] public static string HINT_SEARCH_PROJECTS => RC.GetStr(nameof(HINT_SEARCH_PROJECTS));
        [NotNull] public static string HINT_SEARCH_XACTCONTENTS => RC.GetStr(nameof(HINT_SEARCH_XACTCONTENTS));
        [NotNull] public static string HIP => RC.GetStr(nameof(HIP));
        [NotNull] public static string HIP_RIDGE => RC.GetStr(nameof(HIP_RIDGE));
        /// <summary>
        /// The numeric suffix is part of each key, so these are three separate keys:
        /// "HIP_TYPE_UI_NAMES_0", "HIP_TYPE_UI_NAMES_1" and "HIP_TYPE_UI_NAMES_2". There is no
        /// indexer over them here, so code that picks one by number must map that number to the
        /// right property itself.
        /// </summary>
        [NotNull] public static string HIP_TYPE_UI_NAMES_0 => RC.GetStr(nameof(HIP_TYPE_UI_NAMES_0));
        [NotNull] public static string HIP_TYPE_UI_NAMES_1 => RC.GetStr(nameof(HIP_TYPE_UI_NAMES_1));
        [NotNull] public static string HIP_TYPE_UI_NAMES_2 => RC.GetStr(nameof(HIP_TYPE_UI_NAMES_2));
        [NotNull] public static string HOMEOWNER => RC.GetStr(nameof(HOMEOWNER));
        [NotNull] public static string HOMEOWNER_ADJUSTMENT => RC.GetStr(nameof(HOMEOWNER_ADJUSTMENT));
        [NotNull] public static string HOMEOWNER_PRICE => RC.GetStr(nameof(HOMEOWNER_PRICE));
        [NotNull] public static string HOW_TO_CALIBRATE => RC.GetStr(nameof(HOW_TO_CALIBRATE));
        [NotNull] public static string HOW_WOULD_YOU_LIKE_REPORT => RC.GetStr(nameof(HOW_WOULD_YOU_LIKE_REPORT));
        [NotNull] public static string HUNG => RC.GetStr(nameof(HUNG));
        [NotNull] public static string HYBRID => RC.GetStr(nameof(HYBRID));
        /// <summary>
        /// The IDS_ADM_DATE_ members are plain properties that take no values, so the key is the
        /// only thing passed to RC.GetStr for each of them.
        /// </summary>
        [NotNull] public static string IDS_ADM_DATE_APPOINTMENT => RC.GetStr(nameof(IDS_ADM_DATE_APPOINTMENT));
        [NotNull] public static string IDS_ADM_DATE_CONTACTED => RC.GetStr(nameof(IDS_ADM_DATE_CONTACTED));
        [NotNull] public static string IDS_ADM_DATE_CONTENTS_COMPLETED => RC.GetStr(nameof(IDS_ADM_DATE_CONTENTS_COMPLETED));
        [NotNull] public static string IDS_ADM_DATE_ENTERED => RC.GetStr(nameof(IDS_ADM_DATE_ENTERED));
        [NotNull] public static string IDS_ADM_DATE_EST_ASSIGNED => RC.GetStr(nameof(IDS_ADM_DATE_EST_ASSIGNED));
        [NotNull] public static string IDS_ADM_DATE_EST_COMPLETED => RC.GetStr(nameof(IDS_ADM_DATE_EST_COMPLETED));
        [NotNull] public static string IDS_ADM_DATE_INSPECTED => RC.GetStr(nameof(IDS_ADM_DATE_INSPECTED));
        [NotNull] public static string IDS_ADM_DATE_JOB_BEGAN => RC.GetStr(nameof(IDS_ADM_DATE_JOB_BEGAN));
        [NotNull] public static string IDS_ADM_DATE_JOB_COMPLETED => RC.GetStr(nameof(IDS_ADM_DATE_JOB_COMPLETED));
        [NotNull] public static string IDS_ADM_DATE_JOB_CONTRACTED => RC.GetStr(nameof(IDS_ADM_DATE_JOB_CONTRACTED));
        [NotNull] public static string IDS_ADM_DATE_OF_LOSS => RC.GetStr(nameof(IDS_ADM_DATE_OF_LOSS));
        [NotNull] public static string IDS_ADM_DATE_PROJECTED_COMPLETE => RC.GetStr(nameof(IDS_ADM_DATE_PROJECTED_COMPLETE));
        [NotNull] public static string IDS_ADM_DATE_PROJECTED_START => RC.GetStr(nameof(IDS_ADM_DATE_PROJECTED_START));
        [NotNull] public static string IDS_ADM_DATE_RECEIVED => RC.GetStr(nameof(IDS_ADM_DATE_RECEIVED));
        /// <summary>
        /// The IDS_INPUT_STATUS_ members are also parameterless. Adding a placeholder value to one
        /// of them means changing it into a method, which breaks every existing property-style read
        /// of it.
        /// </summary>
        [NotNull] public static string IDS_INPUT_STATUS_CU_EMPTY => RC.GetStr(nameof(IDS_INPUT_STATUS_CU_EMPTY));
        [NotNull] public static string IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD => RC.GetStr(nameof(IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD));
        [NotNull] public static string IDS_INPUT_STATUS_EMPTY => RC.GetStr(nameof(IDS_INPUT_STATUS_EMPTY));
        [NotNull] public static string IDS_INPUT_STATUS_FUTURE_DATE => RC.GetStr(nameof(IDS_INPUT_STATUS_FUTURE_DATE));
        [NotNull] public static string IDS_INPUT_STATUS_INCOMPLETE => RC.GetStr(nameof(IDS_INPUT_STATUS_INCOMPLETE));
        [NotNull] public static string IDS_INPUT_STATUS_INCOMPLETE_ADDRESS => RC.GetStr(nameof(IDS_INPUT_STATUS_INCOMPLETE_ADDRESS));
        [NotNull] public static string IDS_INPUT_STATUS_INVALID => RC.GetStr(nameof(IDS_INPUT_STATUS_INVALID));
        [NotNull] public static string IDS_INPUT_STATUS_NOT_FOUND => RC.GetStr(nameof(IDS_INPUT_STATUS_NOT_FOUND));
        [NotNull] public static string IDS_INPUT_STATUS_OUT_OF_SEQ => RC.GetStr(nameof(IDS_INPUT_STATUS_OUT_OF_SEQ));
        [NotNull] public static string IDS_INPUT_STATUS_SA_EMPTY => RC.GetStr(nameof(IDS_INPUT_STATUS_SA_EMPTY));
        [NotNull] public static string IDS_INPUT_STATUS_TIME_EMPTY => RC.GetStr(nameof(IDS_INPUT_STATUS_TIME_EMPTY));
        [NotNull] public static string IDS_INPUT_STATUS_UNANSWERED => RC.GetStr(nameof(IDS_INPUT_STATUS_UNANSWERED));

        /// <summary>
        /// This is the first member that takes a value. IDS_POLICY_DATES(x) calls
        /// RC.GetStr("IDS_POLICY_DATES", x), passing x unchanged after the key. The parameter is
        /// typed object, so any value is accepted, and value types such as int or DateTime are
        /// boxed when passed.
        /// </summary>
        [NotNull] public static string IDS_POLICY_DATES([NotNull] object arg0) => RC.GetStr(nameof(IDS_POLICY_DATES), arg0);
        /// <summary>
        /// Digits inside a name, such as the 30 here, are only part of the key text
        /// "IDS_REQ_30_DAYS". Nothing in this class uses them as a number; the only value passed on
        /// is arg0.
        /// </summary>
        [NotNull] public static string IDS_REQ_30_DAYS([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_30_DAYS), arg0);
        [NotNull] public static string IDS_REQ_500_DAYS([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_500_DAYS), arg0);
        [NotNull] public static string IDS_REQ_ACT_SEL([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ACT_SEL), arg0);
        /// <summary>
        /// Arguments are passed in declaration order. IDS_REQ_ADDRESS(a, b) calls
        /// RC.GetStr("IDS_REQ_ADDRESS", a, b), so swapping arguments at a call site swaps them in
        /// the resulting call.
        /// </summary>
        [NotNull] public static string IDS_REQ_ADDRESS([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_ADDRESS), arg0, arg1);
        [NotNull] public static string IDS_REQ_ADDRESS_CLIENT([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_ADDRESS_CLIENT), arg0, arg1);
        [NotNull] public static string IDS_REQ_ADDRESS_CLIENT_SHORT([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADDRESS_CLIENT_SHORT), arg0);
        [NotNull] public static string IDS_REQ_ADDRESS_SHORT([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADDRESS_SHORT), arg0);
        [NotNull] public static string IDS_REQ_ADJ_FILE_NO([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJ_FILE_NO), arg0);
        [NotNull] public static string IDS_REQ_ADJUSTER_ADDRESS([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJUSTER_ADDRESS), arg0);
        [NotNull] public static string IDS_REQ_ADJUSTER_FCN_NUMBER([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJUSTER_FCN_NUMBER), arg0);
        [NotNull] public static string IDS_REQ_ADJUSTER_PHONE_NUMBER([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJUSTER_PHONE_NUMBER), arg0);
        [NotNull] public static string IDS_REQ_ADJUSTER_SIGNATURE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJUSTER_SIGNATURE), arg0);
        [NotNull] public static string IDS_REQ_ADJUSTING_COMPANY([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADJUSTING_COMPANY), arg0);
        [NotNull] public static string IDS_REQ_ADM_LOSS_PAYEE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADM_LOSS_PAYEE), arg0);
        [NotNull] public static string IDS_REQ_ADM_MORTGAGEE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADM_MORTGAGEE), arg0);
        [NotNull] public static string IDS_REQ_ADM_TOE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ADM_TOE), arg0);
        [NotNull] public static string IDS_REQ_AFO([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_AFO), arg0);
        [NotNull] public static string IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE), arg0);
        [NotNull] public static string IDS_REQ_CATASTROPHE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_CATASTROPHE), arg0);
        [NotNull] public static string IDS_REQ_CHECKLIST([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_CHECKLIST), arg0);
        [NotNull] public static string IDS_REQ_CHK_PRICE_LIST([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_CHK_PRICE_LIST), arg0);
        [NotNull] public static string IDS_REQ_CLAIM_NUM([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_CLAIM_NUM), arg0);
        [NotNull] public static string IDS_REQ_COL([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_COL), arg0);
        /// <summary>
        /// IDS_REQ_CONTACT and IDS_REQ_CONTACT_IS each take two values, while the related
        /// IDS_REQ_ADDRESS_CLIENT_SHORT and IDS_REQ_ADDRESS_SHORT take one. Callers must match the
        /// arity each member declares, because the compiler rejects a call with a different count.
        /// </summary>
        [NotNull] public static string IDS_REQ_CONTACT([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_CONTACT), arg0, arg1);
        [NotNull] public static string IDS_REQ_CONTACT_IS([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_CONTACT_IS), arg0, arg1);
        /// <summary>
        /// Unlike most IDS_REQ_ members, the four IDS_REQ_COV_ members are properties with no
        /// arguments. They are read without parentheses, and passing values to them does not
        /// compile.
        /// </summary>
        [NotNull] public static string IDS_REQ_COV_DEDUCTIBLE_GT_LIMIT => RC.GetStr(nameof(IDS_REQ_COV_DEDUCTIBLE_GT_LIMIT));
        [NotNull] public static string IDS_REQ_COV_EXCEED_MAX_COUNT => RC.GetStr(nameof(IDS_REQ_COV_EXCEED_MAX_COUNT));
        [NotNull] public static string IDS_REQ_COV_NAME_EMPTY => RC.GetStr(nameof(IDS_REQ_COV_NAME_EMPTY));
        [NotNull] public static string IDS_REQ_COV_SUBLIMIT_VALUE => RC.GetStr(nameof(IDS_REQ_COV_SUBLIMIT_VALUE));
        /// <summary>
        /// IDS_REQ_DATE takes two values and passes them as arg0 then arg1 after the key
        /// "IDS_REQ_DATE".
        /// </summary>
        [NotNull] public static string IDS_REQ_DATE([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_DATE), arg0, arg1);
        [NotNull] public static string IDS_REQ_DENIAL_NOTES([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_DENIAL_NOTES), arg0);
        [NotNull] public static string IDS_REQ_DENIAL_OPTION([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_DENIAL_OPTION), arg0);
        [NotNull] public static string IDS_REQ_EMAIL([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_EMAIL), arg0);
        [NotNull] public static string IDS_REQ_ESTIMATED_ONSITE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_ESTIMATED_ONSITE), arg0);
        /// <summary>
        /// IDS_REQ_FIELDS_2 takes two values and passes them after the key in the order given. The
        /// suffix is part of the key name; the number of arguments comes from the parameter list.
        /// </summary>
        [NotNull] public static string IDS_REQ_FIELDS_2([NotNull] object arg0, [NotNull] object arg1) => RC.GetStr(nameof(IDS_REQ_FIELDS_2), arg0, arg1);
        /// <summary>
        /// This is the widest member shown. IDS_REQ_FIELDS_4(a, b, c, d) calls
        /// RC.GetStr("IDS_REQ_FIELDS_4", a, b, c, d), so each argument keeps its position.
        /// </summary>
        [NotNull] public static string IDS_REQ_FIELDS_4([NotNull] object arg0, [NotNull] object arg1, [NotNull] object arg2, [NotNull] object arg3) => RC.GetStr(nameof(IDS_REQ_FIELDS_4), arg0, arg1, arg2, arg3);
        [NotNull] public static string IDS_REQ_FINAL_RPT_DATE_OF_REPORT([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FINAL_RPT_DATE_OF_REPORT), arg0);
        [NotNull] public static string IDS_REQ_FIRST_NAME([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FIRST_NAME), arg0);
        [NotNull] public static string IDS_REQ_FLD_ADM_DATE_CONSTRUCTED([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_ADM_DATE_CONSTRUCTED), arg0);
        [NotNull] public static string IDS_REQ_FLD_ADM_INSURED_SINCE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_ADM_INSURED_SINCE), arg0);
        /// <summary>
        /// IDS_REQ_FLD_ADVANCE_TO_RESERVE is a property in the middle of one-argument IDS_REQ_FLD_
        /// methods, so it is read as RS.IDS_REQ_FLD_ADVANCE_TO_RESERVE with no call parentheses.
        /// </summary>
        [NotNull] public static string IDS_REQ_FLD_ADVANCE_TO_RESERVE => RC.GetStr(nameof(IDS_REQ_FLD_ADVANCE_TO_RESERVE));
        [NotNull] public static string IDS_REQ_FLD_COUNTY_CERTIFICATION([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_COUNTY_CERTIFICATION), arg0);
        [NotNull] public static string IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE), arg0);
        [NotNull] public static string IDS_REQ_FLD_EXCLUDED_DAMAGES([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_EXCLUDED_DAMAGES), arg0);
        [NotNull] public static string IDS_REQ_FLD_HOME_ADDRESS([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_HOME_ADDRESS), arg0);
        [NotNull] public static string IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED), arg0);
        [NotNull] public static string IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM), arg0);
        [NotNull] public static string IDS_REQ_FLD_INSURANCE_FORM([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_INSURANCE_FORM), arg0);
        [NotNull] public static string IDS_REQ_FLD_INSURANCE_PROGRAM([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_INSURANCE_PROGRAM), arg0);
        [NotNull] public static string IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV), arg0);
        /// <summary>
        /// Long names become equally long keys. This method asks for
        /// "IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING" and passes arg0 after it.
        /// </summary>
        [NotNull] public static string IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING), arg0);
        [NotNull] public static string IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING), arg0);
        [NotNull] public static string IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION), arg0);
        [NotNull] public static string IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED), arg0);
        [NotNull] public static string IDS_REQ_FLD_PROPERTY_ADDRESS([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_PROPERTY_ADDRESS), arg0);
        [NotNull] public static string IDS_REQ_FLD_RCV_ACV_BUILDING([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RCV_ACV_BUILDING), arg0);
        [NotNull] public static string IDS_REQ_FLD_RCV_ACV_DETACHED([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RCV_ACV_DETACHED), arg0);
        [NotNull] public static string IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY), arg0);
        /// <summary>
        /// IDS_REQ_FLD_RESERVE_TO_ADVANCE is a parameterless property like
        /// IDS_REQ_FLD_ADVANCE_TO_RESERVE. The two are separate keys whose words appear in reverse
        /// order.
        /// </summary>
        [NotNull] public static string IDS_REQ_FLD_RESERVE_TO_ADVANCE => RC.GetStr(nameof(IDS_REQ_FLD_RESERVE_TO_ADVANCE));
        [NotNull] public static string IDS_REQ_FLD_RISK_CONTENTS_ARE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_CONTENTS_ARE), arg0);
        [NotNull] public static string IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN), arg0);
        [NotNull] public static string IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK), arg0);
        [NotNull] public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE), arg0);
        [NotNull] public static string IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT), arg0);
        [NotNull] public static string IDS_REQ_FLD_RISK_FIRM_DATE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_FIRM_DATE), arg0);
        /// <summary>
        /// Members are listed alphabetically, but the order has no effect on behaviour, since each
        /// key comes only from its own member's name. A new member must follow the same pattern,
        /// with nameof naming that member itself, or it will fetch another member's key.
        /// </summary>
        [NotNull] public static string IDS_REQ_FLD_RISK_FLOOD_ZONE([NotNull] object arg0) => RC.GetStr(nameof(IDS_REQ_FLD_RISK_FLOOD_ZONE), arg0);
    }
}
