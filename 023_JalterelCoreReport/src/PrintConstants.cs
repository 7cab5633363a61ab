/*
 * Holds the string identifiers of report templates and other print reports, plus
 * NFIPHeaderReportVersions, which maps each current template name to its older one. Eight
 * templates come in such pairs: the current value ends in _PDFM and the paired _OLD constant holds
 * the earlier name. Being const, each value is compiled into the calling code, so changing one
 * here takes effect there only after those callers are rebuilt.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Report
{
    public static class PrintConstants
    {
        // These strings need to match the names of the template reports and the
        // classes that use the string resources

        public const string TEMPLATE_ACTIVITY_REPORT = "ACTIVITY_REPORT";

        /// <summary>
        /// An _EVVEZO constant is its own template value; nothing in this class ties it to the
        /// plain name beside it, such as ACTIVITY_REPORT here.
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

        /// <summary>
        /// The _PDFM value is the current building worksheet name and the _OLD constant keeps the
        /// unsuffixed one; NFIPHeaderReportVersions pairs them, as it does for the other seven
        /// _PDFM templates.
        /// </summary>
        public const string TEMPLATE_BUILDING_WORKSHEET = "BUILDING_WORKSHEET_PDFM";

        public const string TEMPLATE_BUILDING_WORKSHEET_OLD = "BUILDING_WORKSHEET";

        public const string TEMPLATE_CAUSE_OF_LOSS = "CAUSE_OF_LOSS";

        public const string TEMPLATE_CLAIM_NOTES = "CLAIM_NOTES";

        public const string TEMPLATE_CONTACT_LETTER_EVVEZO = "CONTACT_LETTER_EVVEZO";

        public const string TEMPLATE_CONTENTS_WORKSHEET = "CONTENTS_WORKSHEET_PDFM";

        public const string TEMPLATE_CONTENTS_WORKSHEET_OLD = "CONTENTS_WORKSHEET";

        public const string TEMPLATE_DAY_CARD_EVVEZO = "DAY_CARD_EVVEZO";

        public const string TEMPLATE_FEMA_ICC_POL = "FEMA_ICC_PROOF_OF_LOSS_PDFM";

        public const string TEMPLATE_FEMA_ICC_POL_OLD = "FEMA_ICC_PROOF_OF_LOSS";

        /// <summary>
        /// This constant's name ends in ACV but its value does not, and it has no _OLD pair, so it
        /// is not in the version map.
        /// </summary>
        public const string TEMPLATE_FEMA_PROOF_OF_LOSS_ACV = "FEMA_PROOF_OF_LOSS";

        public const string TEMPLATE_FEMA_POL = "FEMA_POL";

        public const string TEMPLATE_FINAL_REPORT = "FINAL_REPORT";

        public const string TEMPLATE_GENERAL_LOSS = "GENERAL_LOSS";

        public const string TEMPLATE_GENERAL_PROOF_OF_LOSS = "GENERAL_PROOF_OF_LOSS";

        public const string TEMPLATE_NARRATIVE = "NARRATIVE";

        public const string TEMPLATE_NARRATIVE_EVVEZO = "NARRATIVE_EVVEZO";

        public const string TEMPLATE_NOTICE_OF_LOSS = "NOTICE_OF_LOSS_PDFM";

        public const string TEMPLATE_NOTICE_OF_LOSS_OLD = "NOTICE_OF_LOSS";

        public const string TEMPLATE_PHOTO_SHEET = "PHOTO_SHEET";

        /// <summary>
        /// The old name is not simply the new one minus _PDFM: PRELIMINARY_DAMAGE_ASSESSMENT is
        /// spelled out while the current value abbreviates it, so convert only through
        /// NFIPHeaderReportVersions.
        /// </summary>
        public const string TEMPLATE_PRELIM_DMG_ASSESSMENT = "PRELIM_DAMAGE_ASSESSMENT_PDFM";

        public const string TEMPLATE_PRELIM_DMG_ASSESSMENT_OLD = "PRELIMINARY_DAMAGE_ASSESSMENT";

        public const string TEMPLATE_PRELIMINARY_REPORT = "PRELIMINARY_REPORT_PDFM";

        public const string TEMPLATE_PRELIMINARY_REPORT_OLD = "PRELIMINARY_REPORT";

        public const string TEMPLATE_PROGRESS_REPORT_EVVEZO = "PROGRESS_REPORT_EVVEZO";

        public const string TEMPLATE_PROPERTY_TRANS_EVVEZO = "PROPERTY_TRANS_EVVEZO";

        public const string TEMPLATE_RCV_PROOF_OF_LOSS_EVVEZO = "RCV_PROOF_OF_LOSS_EVVEZO";

        public const string TEMPLATE_REINSPECT_PLUS_EVVEZO = "REINSPECT_PLUS_EVVEZO";

        public const string TEMPLATE_REPLACEMENT_COST = "REPLACEMENT_COST";

        public const string TEMPLATE_STATEMENT_OF_LOSS = "STATEMENT_OF_LOSS";

        public const string TEMPLATE_TE_ITEM_EVVEZO = "TE_ITEM_EVVEZO";

        public const string TEMPLATE_REFERRAL_LETTER_EVVEZO = "REFERRAL_LETTER_EVVEZO";

        public const string TEMPLATE_AGREED_APPRAISAL = "AGREED_APPRAISAL";

        public const string TEMPLATE_PROPERTY_REPORT = "PROPERTY_REPORT";

        public const string TEMPLATE_INSURED_CORR = "INSURED_CORR";

        public const string TEMPLATE_LOSS_RECAP = "LOSS_RECAP";

        public const string TEMPLATE_ICC_ADJ_REPORT = "ICC_ADJ_REPORT_PDFM";

        public const string TEMPLATE_ICC_ADJ_REPORT_OLD = "ICC_ADJ_REPORT";

        /// <summary>
        /// Likewise, the WKSHT in these constant names appears as WORKSHEET in both values.
        /// </summary>
        public const string TEMPLATE_MOBILE_HOME_WKSHT = "MOBILE_HOME_WORKSHEET_PDFM";

        public const string TEMPLATE_MOBILE_HOME_WKSHT_OLD = "MOBILE_HOME_WORKSHEET";

        public const string TEMPLATE_CLAIM_CORRESPONDENCE = "CLAIM_CORRESPONDENCE";

        public const string TEMPLATE_HUD_PROPERTY_INSPECTION = "HUD_PROPERTY_INSPECTION";

        public const string TEMPLATE_FSM_PROPERTY_INSPECTION = "FSM_PROPERTY_INSPECTION";

        public const string TEMPLATE_BROKERS_SCOPE_OF_REPAIR = "BROKERS_SCOPE_OF_REPAIR";

        /// <summary>
        /// From here the constant names drop the TEMPLATE_ prefix, though their values are plain
        /// report names like the rest.
        /// </summary>
        public const string TAG_RPT = "TAG";

        public const string SF_PO_RPT = "SF_PURCHASE_ORDER";
        public const string RPT_48_HR_INSPECTION = "48_HR_INSPECTION";

        /// <summary>
        /// Keys are the current _PDFM names and values the older names, so lookups run from current
        /// to old only; finding the current name from an old one needs a search of the values. The
        /// default comparer is case-sensitive, and indexing with a template outside the eight pairs
        /// throws KeyNotFoundException, so TryGetValue suits callers that may hold any template
        /// name.
        /// </summary>
        public static readonly Dictionary<string, string> NFIPHeaderReportVersions =
            new Dictionary<string, string>
            {
                {TEMPLATE_BUILDING_WORKSHEET, TEMPLATE_BUILDING_WORKSHEET_OLD},
                {TEMPLATE_CONTENTS_WORKSHEET, TEMPLATE_CONTENTS_WORKSHEET_OLD},
                {TEMPLATE_FEMA_ICC_POL, TEMPLATE_FEMA_ICC_POL_OLD},
                {TEMPLATE_NOTICE_OF_LOSS, TEMPLATE_NOTICE_OF_LOSS_OLD},
                {TEMPLATE_PRELIM_DMG_ASSESSMENT, TEMPLATE_PRELIM_DMG_ASSESSMENT_OLD},
                {TEMPLATE_PRELIMINARY_REPORT, TEMPLATE_PRELIMINARY_REPORT_OLD},
                {TEMPLATE_ICC_ADJ_REPORT, TEMPLATE_ICC_ADJ_REPORT_OLD},
                {TEMPLATE_MOBILE_HOME_WKSHT, TEMPLATE_MOBILE_HOME_WKSHT_OLD}
            };
    }
}
