/*
 * Exposes named UI text in two ways. The static class RS passes a key string to RC.GetStr in every
 * property getter and in both methods, and returns the result. UIString sends its lookups to the
 * same RC.GetStr. Each property's key is spelled exactly like the property, so the name at a call
 * site is also the key that is read. Getters hold no state and store nothing, so every access
 * makes a fresh call. The two TRANSFER_COMPLETED methods add caller arguments to that call, and
 * UIString connects RC.GetStr to UIStringBase by overriding GetString.
 */
using Core.Sys;

namespace Ixrerio.Data.Res
{
    public static partial class RS
    {
        /// <summary>
        /// Every property below follows this pattern: the getter body is one call whose string
        /// literal repeats the property name, so TOTALS2 reads the key "TOTALS2". Renaming the
        /// identifier does not change the literal, and the name and the key then no longer match.
        /// Change both together or neither.
        /// </summary>
        [NotNull]
        public static string TOTALS2 { get { return RC.GetStr("TOTALS2"); } }
        /// <summary>
        /// No getter here tests the returned value against the [NotNull] contract. Whatever
        /// RC.GetStr gives back is returned as it is.
        /// </summary>
        [NotNull]
        public static string ADDITIONAL_LIVING_EXPENSE_LOSS { get { return RC.GetStr("ADDITIONAL_LIVING_EXPENSE_LOSS"); } }
        /// <summary>
        /// An identifier cannot start with a digit, so this property has a leading underscore, and
        /// the key literal keeps it. The key read is "_1_FAMILY", not "1_FAMILY".
        /// </summary>
        [NotNull]
        public static string _1_FAMILY { get { return RC.GetStr("_1_FAMILY"); } }
        [NotNull]
        public static string DUPLEX { get { return RC.GetStr("DUPLEX"); } }
        [NotNull]
        public static string APARTMENT { get { return RC.GetStr("APARTMENT"); } }
        /// <summary>
        /// A numeric suffix such as the 2 in OTHER2 is part of the key itself. OTHER2 is a separate
        /// entry from any other key that starts with OTHER and is looked up on its own.
        /// </summary>
        [NotNull]
        public static string OTHER2 { get { return RC.GetStr("OTHER2"); } }
        [NotNull]
        public static string CIRCUMSTANCES { get { return RC.GetStr("CIRCUMSTANCES"); } }
        [NotNull]
        public static string EXPENSES_CONT { get { return RC.GetStr("EXPENSES_CONT"); } }
        /// <summary>
        /// The trailing 1 here also belongs to the key, so calling this property reads
        /// "PROPERTY_ADJUSTERS_TRANSMITTAL1" and never an unsuffixed form.
        /// </summary>
        [NotNull]
        public static string PROPERTY_ADJUSTERS_TRANSMITTAL1 { get { return RC.GetStr("PROPERTY_ADJUSTERS_TRANSMITTAL1"); } }
        [NotNull]
        public static string RE_INSPECTION_PLUS_REPORT { get { return RC.GetStr("RE_INSPECTION_PLUS_REPORT"); } }
        [NotNull]
        public static string BETTERMENT_DEPRECIATION { get { return RC.GetStr("BETTERMENT_DEPRECIATION"); } }
        /// <summary>
        /// RECOVERABLE_DEPRECIATION2 and LESS_RECOVERABLE_DEPRECIATION further down are unrelated
        /// keys. Sharing words in the name links nothing between them.
        /// </summary>
        [NotNull]
        public static string RECOVERABLE_DEPRECIATION2 { get { return RC.GetStr("RECOVERABLE_DEPRECIATION2"); } }
        [NotNull]
        public static string RCV1 { get { return RC.GetStr("RCV1"); } }
        [NotNull]
        public static string INSURANCE_REQUIRED { get { return RC.GetStr("INSURANCE_REQUIRED"); } }
        [NotNull]
        public static string CONSTRUCTION1 { get { return RC.GetStr("CONSTRUCTION1"); } }
        [NotNull]
        public static string OCCUPANCY_INTEREST { get { return RC.GetStr("OCCUPANCY_INTEREST"); } }
        [NotNull]
        public static string APPARENT_CAUSE_OF_LOSS_SCOPE { get { return RC.GetStr("APPARENT_CAUSE_OF_LOSS_SCOPE"); } }
        [NotNull]
        public static string ITEMS_SUBJECT_TO_EXCLUSIONS { get { return RC.GetStr("ITEMS_SUBJECT_TO_EXCLUSIONS"); } }
        [NotNull]
        public static string SALVAGE_OR_SUBROGATION { get { return RC.GetStr("SALVAGE_OR_SUBROGATION"); } }
        [NotNull]
        public static string ADJUSTER_S_ESTIMATE { get { return RC.GetStr("ADJUSTER_S_ESTIMATE"); } }
        [NotNull]
        public static string ADDITIONAL_ESTIMATES { get { return RC.GetStr("ADDITIONAL_ESTIMATES"); } }
        /// <summary>
        /// All key literals in this class use only letters, digits and underscores, which are legal
        /// identifier characters. This is what lets each key be mirrored exactly by a property
        /// name.
        /// </summary>
        [NotNull]
        public static string LOSS_OF_USE_WORKSHEET { get { return RC.GetStr("LOSS_OF_USE_WORKSHEET"); } }
        [NotNull]
        public static string DIAGRAM { get { return RC.GetStr("DIAGRAM"); } }
        [NotNull]
        public static string COVERAGE_INFORMATION { get { return RC.GetStr("COVERAGE_INFORMATION"); } }
        [NotNull]
        public static string ADJUSTER_S_REPORT { get { return RC.GetStr("ADJUSTER_S_REPORT"); } }
        [NotNull]
        public static string RECOMMENDED_ADJUSTMENTS { get { return RC.GetStr("RECOMMENDED_ADJUSTMENTS"); } }
        [NotNull]
        public static string POTENTIAL_SUPPLEMENTAL_CLAIM { get { return RC.GetStr("POTENTIAL_SUPPLEMENTAL_CLAIM"); } }
        /// <summary>
        /// This singular key differs from RECOMMENDED_ADJUSTMENTS two properties above by one
        /// letter. They are distinct lookups, so pick the one whose key matches the text wanted.
        /// </summary>
        [NotNull]
        public static string RECOMMENDED_ADJUSTMENT { get { return RC.GetStr("RECOMMENDED_ADJUSTMENT"); } }
        [NotNull]
        public static string DEDUCTIBLE_AND_INSURED_S { get { return RC.GetStr("DEDUCTIBLE_AND_INSURED_S"); } }
        [NotNull]
        public static string PAYMENT_RECOMMENDATIONS { get { return RC.GetStr("PAYMENT_RECOMMENDATIONS"); } }
        [NotNull]
        public static string INITIAL { get { return RC.GetStr("INITIAL"); } }
        [NotNull]
        public static string UPON_COMPLETION { get { return RC.GetStr("UPON_COMPLETION"); } }
        /// <summary>
        /// The suffix makes this key "CLIENT1", which is separate from CLIENT_CONTACT just below.
        /// Both are read independently.
        /// </summary>
        [NotNull]
        public static string CLIENT1 { get { return RC.GetStr("CLIENT1"); } }
        [NotNull]
        public static string CLIENT_CONTACT { get { return RC.GetStr("CLIENT_CONTACT"); } }
        [NotNull]
        public static string E_MAIL2 { get { return RC.GetStr("E_MAIL2"); } }
        [NotNull]
        public static string PROPERTY_ACCESS { get { return RC.GetStr("PROPERTY_ACCESS"); } }
        [NotNull]
        public static string RECEIVED_BY { get { return RC.GetStr("RECEIVED_BY"); } }
        [NotNull]
        public static string REFERRED_BY { get { return RC.GetStr("REFERRED_BY"); } }
        [NotNull]
        public static string ORIGIN { get { return RC.GetStr("ORIGIN"); } }
        [NotNull]
        public static string BRANCH { get { return RC.GetStr("BRANCH"); } }
        [NotNull]
        public static string BRANCH_FILE { get { return RC.GetStr("BRANCH_FILE"); } }
        [NotNull]
        public static string ORIGINATING_BRANCH_FILE { get { return RC.GetStr("ORIGINATING_BRANCH_FILE"); } }
        [NotNull]
        public static string HOURLY_RATE { get { return RC.GetStr("HOURLY_RATE"); } }
        [NotNull]
        public static string FAX1 { get { return RC.GetStr("FAX1"); } }
        [NotNull]
        public static string LORDEVEX { get { return RC.GetStr("LORDEVEX"); } }
        [NotNull]
        public static string POSTAL_MAIL { get { return RC.GetStr("POSTAL_MAIL"); } }
        /// <summary>
        /// Each access repeats the RC.GetStr call. Any change in what that call returns shows on
        /// the next read, and earlier reads are not updated.
        /// </summary>
        [NotNull]
        public static string TELEPHONE_CHARGE { get { return RC.GetStr("TELEPHONE_CHARGE"); } }
        [NotNull]
        public static string CASE_CREATION_HOUR { get { return RC.GetStr("CASE_CREATION_HOUR"); } }
        [NotNull]
        public static string CLIENT_SPECIFIC_BILLING { get { return RC.GetStr("CLIENT_SPECIFIC_BILLING"); } }
        [NotNull]
        public static string T_AMP_E_BILLING_METHOD_W { get { return RC.GetStr("T_AMP_E_BILLING_METHOD_W"); } }
        [NotNull]
        public static string FEE_SCHEDULED_ASSIGNMENT { get { return RC.GetStr("FEE_SCHEDULED_ASSIGNMENT"); } }
        [NotNull]
        public static string LIMITED_ASSIGNMENT_MENU_OF { get { return RC.GetStr("LIMITED_ASSIGNMENT_MENU_OF"); } }
        [NotNull]
        public static string CLIENT_BRANCH_INFORMATION { get { return RC.GetStr("CLIENT_BRANCH_INFORMATION"); } }
        [NotNull]
        public static string RETURN_PRODUCT_PREFERENCE { get { return RC.GetStr("RETURN_PRODUCT_PREFERENCE"); } }
        [NotNull]
        public static string BILLING_ARRANGEMENT { get { return RC.GetStr("BILLING_ARRANGEMENT"); } }
        [NotNull]
        public static string DESCRIPTION_OF_LOSS_AND_OR { get { return RC.GetStr("DESCRIPTION_OF_LOSS_AND_OR"); } }
        [NotNull]
        public static string COVERAGE_AND_OR_DESCRIPTION { get { return RC.GetStr("COVERAGE_AND_OR_DESCRIPTION"); } }
        [NotNull]
        public static string LOSS { get { return RC.GetStr("LOSS"); } }
        [NotNull]
        public static string CONTACTED { get { return RC.GetStr("CONTACTED"); } }
        [NotNull]
        public static string INSPECTED { get { return RC.GetStr("INSPECTED"); } }
        [NotNull]
        public static string CAT2 { get { return RC.GetStr("CAT2"); } }
        [NotNull]
        public static string FILE_I_D { get { return RC.GetStr("FILE_I_D"); } }
        [NotNull]
        public static string EFFECTIVE { get { return RC.GetStr("EFFECTIVE"); } }
        [NotNull]
        public static string LOSS_LOCATION { get { return RC.GetStr("LOSS_LOCATION"); } }
        [NotNull]
        public static string VALUE_REQUIREMENT { get { return RC.GetStr("VALUE_REQUIREMENT"); } }
        /// <summary>
        /// This leading underscore does not come from a digit. The key differs from
        /// VALUE_REQUIREMENT only by its prefix and suffix, and the two are looked up separately.
        /// </summary>
        [NotNull]
        public static string _VALUE_REQUIREMENT_APPLIED_TO { get { return RC.GetStr("_VALUE_REQUIREMENT_APPLIED_TO"); } }
        [NotNull]
        public static string INSURANCECOMPANY { get { return RC.GetStr("INSURANCECOMPANY"); } }
        [NotNull]
        public static string CITY_STATE_ZIP { get { return RC.GetStr("CITY_STATE_ZIP"); } }
        [NotNull]
        public static string SAVING { get { return RC.GetStr("SAVING"); } }
        [NotNull]
        public static string COMMUNICATING_WITH_JALTEREL { get { return RC.GetStr("COMMUNICATING_WITH_JALTEREL"); } }
        [NotNull]
        public static string ADDITIONAL_COVERAGE1 { get { return RC.GetStr("ADDITIONAL_COVERAGE1"); } }
        [NotNull]
        public static string ESTIMATE_AMOUNT1 { get { return RC.GetStr("ESTIMATE_AMOUNT1"); } }
        [NotNull]
        public static string REPLACEMENT_COST_TOTAL { get { return RC.GetStr("REPLACEMENT_COST_TOTAL"); } }
        [NotNull]
        public static string LESS_RECOVERABLE_DEPRECIATION { get { return RC.GetStr("LESS_RECOVERABLE_DEPRECIATION"); } }
        [NotNull]
        public static string LESS_NON_RECOVERABLE { get { return RC.GetStr("LESS_NON_RECOVERABLE"); } }
        [NotNull]
        public static string ACTUAL_CASH_VALUE { get { return RC.GetStr("ACTUAL_CASH_VALUE"); } }
        [NotNull]
        public static string LESS_SALVAGE_RETAINED_BY { get { return RC.GetStr("LESS_SALVAGE_RETAINED_BY"); } }
        [NotNull]
        public static string ADJUSTED_TOTAL { get { return RC.GetStr("ADJUSTED_TOTAL"); } }
        /// <summary>
        /// This key, ACTUAL_REPLACEMENT_COST below it and ACTUAL_REPLACEMENT_COST1 further down are
        /// three separate entries that share most of their spelling.
        /// </summary>
        [NotNull]
        public static string PRIOR_ACTUAL_REPLACEMENT_COST { get { return RC.GetStr("PRIOR_ACTUAL_REPLACEMENT_COST"); } }
        [NotNull]
        public static string ACTUAL_REPLACEMENT_COST { get { return RC.GetStr("ACTUAL_REPLACEMENT_COST"); } }
        [NotNull]
        public static string LOCK { get { return RC.GetStr("LOCK"); } }
        [NotNull]
        public static string PARTIAL { get { return RC.GetStr("PARTIAL"); } }
        [NotNull]
        public static string APPROVED_OVERRIDE_AMOUNT { get { return RC.GetStr("APPROVED_OVERRIDE_AMOUNT"); } }
        [NotNull]
        public static string ALLOWED_REPLACEMENT_COST { get { return RC.GetStr("ALLOWED_REPLACEMENT_COST"); } }
        [NotNull]
        public static string ITEM_GROUP { get { return RC.GetStr("ITEM_GROUP"); } }
        [NotNull]
        public static string SEND_TO1 { get { return RC.GetStr("SEND_TO1"); } }
        [NotNull]
        public static string REPORT_NAME { get { return RC.GetStr("REPORT_NAME"); } }
        [NotNull]
        public static string REPORT_DESC { get { return RC.GetStr("REPORT_DESC"); } }
        [NotNull]
        public static string REPORT_INFORMATION { get { return RC.GetStr("REPORT_INFORMATION"); } }
        [NotNull]
        public static string INSURED_POLICYHOLDER { get { return RC.GetStr("INSURED_POLICYHOLDER"); } }
        [NotNull]
        public static string ADJUSTER_CLAIM_REP { get { return RC.GetStr("ADJUSTER_CLAIM_REP"); } }
        [NotNull]
        public static string TYPE_OF_DAMAGE { get { return RC.GetStr("TYPE_OF_DAMAGE"); } }
        [NotNull]
        public static string ESTIMATOR1 { get { return RC.GetStr("ESTIMATOR1"); } }
        [NotNull]
        public static string PHONE2 { get { return RC.GetStr("PHONE2"); } }
        [NotNull]
        public static string DATE_ASSIGNMENT_RECIEVED { get { return RC.GetStr("DATE_ASSIGNMENT_RECIEVED"); } }
        [NotNull]
        public static string DATE_INSURED_CONTACTED { get { return RC.GetStr("DATE_INSURED_CONTACTED"); } }
        [NotNull]
        public static string DATE_EMERGENCY_CREW { get { return RC.GetStr("DATE_EMERGENCY_CREW"); } }
        [NotNull]
        public static string DATE_ENTERED { get { return RC.GetStr("DATE_ENTERED"); } }
        [NotNull]
        public static string EMERGENCY_SERVICES_BRIEF { get { return RC.GetStr("EMERGENCY_SERVICES_BRIEF"); } }
        [NotNull]
        public static string CAUSE_OF_DAMAGE_BRIEF { get { return RC.GetStr("CAUSE_OF_DAMAGE_BRIEF"); } }
        [NotNull]
        public static string RESULTING_STRUCTURAL_DAMAGE { get { return RC.GetStr("RESULTING_STRUCTURAL_DAMAGE"); } }
        [NotNull]
        public static string RESULTING_CONTENTS_DAMAGE { get { return RC.GetStr("RESULTING_CONTENTS_DAMAGE"); } }
        [NotNull]
        public static string PRE_EXISTING_DAMAGE_THAT_MAY { get { return RC.GetStr("PRE_EXISTING_DAMAGE_THAT_MAY"); } }
        [NotNull]
        public static string QUANTUM_ATTACH_UPLOAD { get { return RC.GetStr("QUANTUM_ATTACH_UPLOAD"); } }
        [NotNull]
        public static string CLAIM_LOG { get { return RC.GetStr("CLAIM_LOG"); } }
        /// <summary>
        /// Like _1_FAMILY, the name starts with a digit after the underscore, and the key literal
        /// carries the same underscore.
        /// </summary>
        [NotNull]
        public static string _48HR_INSPECTION_REPORT { get { return RC.GetStr("_48HR_INSPECTION_REPORT"); } }
        [NotNull]
        public static string TAGTYPE { get { return RC.GetStr("TAGTYPE"); } }
        [NotNull]
        public static string TAGNAME { get { return RC.GetStr("TAGNAME"); } }
        [NotNull]
        public static string INTERIOR_DAMAGE { get { return RC.GetStr("INTERIOR_DAMAGE"); } }
        [NotNull]
        public static string TWO_OR_MORE_STORY_CHARGE { get { return RC.GetStr("TWO_OR_MORE_STORY_CHARGE"); } }
        [NotNull]
        public static string ADDITIONAL_TWO_OR_MORE_STORY { get { return RC.GetStr("ADDITIONAL_TWO_OR_MORE_STORY"); } }
        /// <summary>
        /// Digits inside a name need no prefix. Only a leading digit forces the underscore, so this
        /// key has none.
        /// </summary>
        [NotNull]
        public static string STEEP_CHARGE_7_12_PITCH_AND { get { return RC.GetStr("STEEP_CHARGE_7_12_PITCH_AND"); } }
        [NotNull]
        public static string ADDITIONAL_STEEP_CHARGE_7_12 { get { return RC.GetStr("ADDITIONAL_STEEP_CHARGE_7_12"); } }
        [NotNull]
        public static string RESIDENTIAL_OUTBUILDING { get { return RC.GetStr("RESIDENTIAL_OUTBUILDING"); } }
        [NotNull]
        public static string FARM_RANCH_OUTBUILDING { get { return RC.GetStr("FARM_RANCH_OUTBUILDING"); } }
        [NotNull]
        public static string WOOD_ROOF_INSPECTION { get { return RC.GetStr("WOOD_ROOF_INSPECTION"); } }
        [NotNull]
        public static string MULTIPLE_FARMSTEAD_LOCATION { get { return RC.GetStr("MULTIPLE_FARMSTEAD_LOCATION"); } }
        [NotNull]
        public static string SITE_MANAGED_ADMINISTRATIVE { get { return RC.GetStr("SITE_MANAGED_ADMINISTRATIVE"); } }
        [NotNull]
        public static string REMOTE_MANAGED_ADMINISTRATIVE { get { return RC.GetStr("REMOTE_MANAGED_ADMINISTRATIVE"); } }
        [NotNull]
        public static string UPLOAD_FEE { get { return RC.GetStr("UPLOAD_FEE"); } }
        [NotNull]
        public static string DENIAL_LETTER { get { return RC.GetStr("DENIAL_LETTER"); } }
        [NotNull]
        public static string MISCELLANEOUS_FEE { get { return RC.GetStr("MISCELLANEOUS_FEE"); } }
        [NotNull]
        public static string DAILY_RATE { get { return RC.GetStr("DAILY_RATE"); } }
        [NotNull]
        public static string FORMAT { get { return RC.GetStr("FORMAT"); } }
        [NotNull]
        public static string TOOLS { get { return RC.GetStr("TOOLS"); } }
        [NotNull]
        public static string TEMPLATE { get { return RC.GetStr("TEMPLATE"); } }
        [NotNull]
        public static string LOGIN_PAGE { get { return RC.GetStr("LOGIN_PAGE"); } }
        [NotNull]
        public static string YOU_VE_BEEN_LOGGED_OUT { get { return RC.GetStr("YOU_VE_BEEN_LOGGED_OUT"); } }
        [NotNull]
        public static string CLICK_HERE_TO_LOG_BACK_IN { get { return RC.GetStr("CLICK_HERE_TO_LOG_BACK_IN"); } }
        [NotNull]
        public static string COPYRIGHT_2013_FENDANEX { get { return RC.GetStr("COPYRIGHT_2013_FENDANEX"); } }
        [NotNull]
        public static string ALL_PROJECTS { get { return RC.GetStr("ALL_PROJECTS"); } }
        [NotNull]
        public static string INSURANCE_CO { get { return RC.GetStr("INSURANCE_CO"); } }
        [NotNull]
        public static string INSURANCE_COMPANY_INFORMATION { get { return RC.GetStr("INSURANCE_COMPANY_INFORMATION"); } }
        [NotNull]
        public static string PLACEHOLDER { get { return RC.GetStr("PLACEHOLDER"); } }
        [NotNull]
        public static string ACV_OF_ALL_ITEMS { get { return RC.GetStr("ACV_OF_ALL_ITEMS"); } }
        [NotNull]
        public static string RC_BENEFITS_FOR_REPLACED { get { return RC.GetStr("RC_BENEFITS_FOR_REPLACED"); } }
        [NotNull]
        public static string ACTUAL_REPLACEMENT_COST1 { get { return RC.GetStr("ACTUAL_REPLACEMENT_COST1"); } }
        /// <summary>
        /// The key starts with an underscore for the same digit rule, and that underscore is part
        /// of what RC.GetStr receives.
        /// </summary>
        [NotNull]
        public static string _0_000_OF_0_000 { get { return RC.GetStr("_0_000_OF_0_000"); } }
        [NotNull]
        public static string CLAIM_FILE { get { return RC.GetStr("CLAIM_FILE"); } }
        [NotNull]
        public static string TRANSFER_RESULTS { get { return RC.GetStr("TRANSFER_RESULTS"); } }

        /// <summary>
        /// This is a method rather than a property because it takes arguments. The three values are
        /// passed after the key, in order, to RC.GetStr. The parameters are typed object, so value
        /// types are boxed at the call. Nothing here checks them for null despite the [NotNull]
        /// marks.
        /// </summary>
        [NotNull]
        public static string TRANSFER_COMPLETED_AT_TIME([NotNull]object arg0, [NotNull]object arg1, [NotNull]object arg2) { return RC.GetStr("TRANSFER_COMPLETED_AT_TIME", arg0, arg1, arg2); }
        /// <summary>
        /// This has its own key with a trailing 1 and takes two arguments instead of three. It does
        /// not call the three-argument method, so each reads its own entry, and a caller chooses
        /// the variant by how many values it has.
        /// </summary>
        [NotNull]
        public static string TRANSFER_COMPLETED_AT_TIME1([NotNull]object arg0, [NotNull]object arg1) { return RC.GetStr("TRANSFER_COMPLETED_AT_TIME1", arg0, arg1); }
        /// <summary>
        /// The getters return to the plain pattern here: a key only, with no arguments passed to
        /// RC.GetStr.
        /// </summary>
        [NotNull]
        public static string NO_DETAIL_FROM_SERVER { get { return RC.GetStr("NO_DETAIL_FROM_SERVER"); } }
        [NotNull]
        public static string CITY_LABEL { get { return RC.GetStr("CITY_LABEL"); } }
        /// <summary>
        /// The last property follows the same rule: the name and the key literal are identical,
        /// "SETS_THE_COLOR_OF_THE_STROKE".
        /// </summary>
        [NotNull]
        public static string SETS_THE_COLOR_OF_THE_STROKE { get { return RC.GetStr("SETS_THE_COLOR_OF_THE_STROKE"); } }
    }

    /// <summary>
    /// Subclass of UIStringBase whose only added behaviour is making RC.GetStr its text source. A
    /// UIString built with a given key and the RS property of the same name end in the same
    /// single-argument RC.GetStr call.
    /// </summary>
    public class UIString : Core.Sys.UIStringBase
    {
        /// <summary>
        /// Passes the key to the base constructor unchanged. For the text to match an RS property,
        /// the key must be spelled exactly like that property, for example "LOSS" for RS.LOSS.
        /// </summary>
        public UIString(string key)
            : base(key)
        {
        }

        /// <summary>
        /// Implicitly runs UIStringBase's parameterless constructor and sets no key. Nothing in
        /// this class assigns one later.
        /// </summary>
        public UIString()
        {
        }

        /// <summary>
        /// The key arrives as a parameter from the caller, not from a field of this class, so
        /// UIString keeps no state of its own between lookups.
        /// </summary>
        protected override string GetString(string key)
        {
            // This is the same single-argument call the RS getters use. This path never passes
            // extra arguments, so the argument-taking TRANSFER_COMPLETED lookups are not reached
            // through it.
            return RC.GetStr(key);
        }
    }
}
