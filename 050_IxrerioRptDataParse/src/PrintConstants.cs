/*
 * Defines the fixed string keys that name report templates. Each key is kept in a public constant.
 * Most constants hold their own name minus the TEMPLATE_ prefix, but a few use a shorter name than
 * their value. The class holds no state and no methods.
 */
namespace Ixrerio.Rpt.DataParse
{
    public class PrintConstants
    {
        /// <summary>
        /// Every value in this class is distinct, and the _EVVEZO keys are separate entries from
        /// their plain counterparts. Keep new keys unique so that picking a template by key always
        /// leads to exactly one template.
        /// </summary>
        public const string TEMPLATE_ACTIVITY_REPORT = "ACTIVITY_REPORT";
        /// <summary>
        /// Because these are const fields, their values are copied into any assembly that uses them
        /// at compile time. Changing a value therefore requires rebuilding every project that
        /// depends on it, or old and new keys will be mixed.
        /// </summary>
        public const string TEMPLATE_ACTIVITY_REPORT_EVVEZO = "ACTIVITY_REPORT_EVVEZO";
        public const string TEMPLATE_ACV_PROOF_OF_LOSS_EVVEZO = "ACV_PROOF_OF_LOSS_EVVEZO";
        public const string TEMPLATE_ADDL_LIVING_EXP = "ADDL_LIVING_EXP";
        public const string TEMPLATE_ADDL_LIVING_EXP_EVVEZO = "ADDL_LIVING_EXP_EVVEZO";
        public const string TEMPLATE_ADVANCE_PAYMENT_REQUEST = "ADVANCE_PAYMENT_REQUEST";
        public const string TEMPLATE_APPRAISAL_PLUS_EVVEZO = "APPRAISAL_PLUS_EVVEZO";
        public const string TEMPLATE_APPRAISAL_RECAP_EVVEZO = "APPRAISAL_RECAP_EVVEZO";
        public const string TEMPLATE_ASSIGNMENT_REFER_EVVEZO = "ASSIGNMENT_REFER_EVVEZO";
        public const string TEMPLATE_BILLING_SHEET = "BILLING_SHEET";
        public const string TEMPLATE_BILLING_SHEET_EVVEZO = "BILLING_SHEET_EVVEZO";
        public const string TEMPLATE_BUILDING_WORKSHEET = "BUILDING_WORKSHEET";
        public const string TEMPLATE_CAUSE_OF_LOSS = "CAUSE_OF_LOSS";
        public const string TEMPLATE_CLAIM_NOTES = "CLAIM_NOTES";
        public const string TEMPLATE_CONTACT_LETTER_EVVEZO = "CONTACT_LETTER_EVVEZO";
        public const string TEMPLATE_CONTENTS_WORKSHEET = "CONTENTS_WORKSHEET";
        public const string TEMPLATE_DAY_CARD_EVVEZO = "DAY_CARD_EVVEZO";
        /// <summary>
        /// The constant's name and its value differ here: the name ends in ICC_POL while the value
        /// spells out FEMA_ICC_PROOF_OF_LOSS. Code that searches by the value text must use the
        /// full string.
        /// </summary>
        public const string TEMPLATE_FEMA_ICC_POL = "FEMA_ICC_PROOF_OF_LOSS";
        public const string TEMPLATE_FEMA_PROOF_OF_LOSS = "FEMA_PROOF_OF_LOSS";
        public const string TEMPLATE_FINAL_REPORT = "FINAL_REPORT";
        public const string TEMPLATE_GENERAL_LOSS = "GENERAL_LOSS";
        public const string TEMPLATE_GENERAL_PROOF_OF_LOSS = "GENERAL_PROOF_OF_LOSS";
        public const string TEMPLATE_NARRATIVE = "NARRATIVE";
        public const string TEMPLATE_NARRATIVE_EVVEZO = "NARRATIVE_EVVEZO";
        public const string TEMPLATE_NOTICE_OF_LOSS = "NOTICE_OF_LOSS";
        public const string TEMPLATE_PHOTO_SHEET = "PHOTO_SHEET";
        /// <summary>
        /// The name abbreviates PRELIM_DMG, but the value is the full
        /// PRELIMINARY_DAMAGE_ASSESSMENT, so the stored key is the longer form.
        /// </summary>
        public const string TEMPLATE_PRELIM_DMG_ASSESSMENT = "PRELIMINARY_DAMAGE_ASSESSMENT";
        public const string TEMPLATE_PRELIMINARY_REPORT = "PRELIMINARY_REPORT";
        public const string TEMPLATE_PROGRESS_REPORT_EVVEZO = "PROGRESS_REPORT_EVVEZO";
        public const string TEMPLATE_PROPERTY_TRANS_EVVEZO = "PROPERTY_TRANS_EVVEZO";
        public const string TEMPLATE_RCV_PROOF_OF_LOSS_EVVEZO = "RCV_PROOF_OF_LOSS_EVVEZO";
        public const string TEMPLATE_REINSPECT_PLUS_EVVEZO = "REINSPECT_PLUS_EVVEZO";
        public const string TEMPLATE_REPLACEMENT_COST = "REPLACEMENT_COST";
        public const string TEMPLATE_STATEMENT_OF_LOSS = "STATEMENT_OF_LOSS";
        public const string TEMPLATE_TE_ITEM_EVVEZO = "TE_ITEM_EVVEZO";
        /// <summary>
        /// From here on, entries are no longer in alphabetical order. Declaration order has no
        /// effect on behavior, so new keys can be placed anywhere.
        /// </summary>
        public const string TEMPLATE_REFERRAL_LETTER_EVVEZO = "REFERRAL_LETTER_EVVEZO";
        public const string TEMPLATE_AGREED_APPRAISAL = "AGREED_APPRAISAL";
        public const string TEMPLATE_PROPERTY_REPORT = "PROPERTY_REPORT";
        public const string TEMPLATE_INSURED_CORR = "INSURED_CORR";
        public const string TEMPLATE_LOSS_RECAP = "LOSS_RECAP";
        public const string TEMPLATE_ICC_ADJ_REPORT = "ICC_ADJ_REPORT";
        /// <summary>
        /// The name shortens to WKSHT while the value spells out WORKSHEET, the same pattern as the
        /// other abbreviated names above.
        /// </summary>
        public const string TEMPLATE_MOBILE_HOME_WKSHT = "MOBILE_HOME_WORKSHEET";
        public const string TEMPLATE_CLAIM_CORRESPONDENCE = "CLAIM_CORRESPONDENCE";
        public const string TEMPLATE_HUD_PROPERTY_INSPECTION = "HUD_PROPERTY_INSPECTION";
        public const string TEMPLATE_FSM_PROPERTY_INSPECTION = "FSM_PROPERTY_INSPECTION";
        /// <summary>
        /// The compiler flags duplicate constant names but not duplicate string values. When adding
        /// a key, check its value by hand against every entry above.
        /// </summary>
        public const string TEMPLATE_BROKERS_SCOPE_OF_REPAIR = "BROKERS_SCOPE_OF_REPAIR";
    }
}
