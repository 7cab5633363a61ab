/*
 * Turns a record of one required field, the problem with its input, and an optional label into a
 * sentence that tells the user what to fill in and why. GetDesc first gets a status phrase from
 * GetStatusDesc. It then switches on the field to pick a resource template, passing that phrase
 * and, for address, date and contact fields, the label. GetShortDesc has its own shorter wording
 * only for the address field and hands every other field to GetDesc. The constructor strips colons
 * from the label, and the three properties let callers change field, status and label afterwards;
 * the class is marked serializable.
 */
using System;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi
{
    /// <summary>
    /// Contains both the field and the status indicating the problem.
    /// </summary>
    [Serializable]
    public class RequiredFieldStatus
    {
        /// <summary>
        /// Which required field has the problem; GetDesc switches on it to choose the message
        /// template, and any value without a case yields an empty message.
        /// </summary>
        private RequiredField _field;
        /// <summary>
        /// The kind of problem; GetStatusDesc turns it into the phrase inserted into the templates,
        /// and for date and contact fields it also chooses between two templates.
        /// </summary>
        private RequiredInputStatus _inputStatus;
        /// <summary>
        /// Label inserted into the address, date and contact messages; the constructor removes
        /// colons from it, but the Name setter stores whatever it is given.
        /// </summary>
        private string _name;
        /// <summary>
        /// incoming property, 
        /// If it has no capital letters at all (eg "first name", it capitalizes only first letter.
        /// If it has capital letters (eg "DOLA:" is can skip this step.
        /// so, "DOLA:" and "First Name" pass through, while "first name" is converted to "First name"
        /// </summary>
        internal static string Capitalize(string str)
        {
            // Null or empty input returns an empty string instead of reaching str[0], which would
            // throw on an empty string.
            if (String.IsNullOrEmpty(str))
            {
                return String.Empty;
            }
            // Only the first character is upper-cased with the current culture and the rest is
            // kept as is, so "first name" becomes "First name", while "DOLA" and "First Name" come
            // out unchanged. A one-character string such as "a" gives "A", because Substring(1, 0)
            // is empty.
            return String.Concat(Char.ToUpper(str[0]), str.Substring(1, str.Length - 1));
        }

        /// <summary>
        /// Return a sentence to help the user figure out what control needs to be filled in and why.
        /// The robust message uses a more verbose sentence
        /// </summary>
        public static string GetDesc([NotNull] RequiredFieldStatus field, [NotNull] IXm8State xm8State)
        {
            // The status phrase is built once before the switch; most templates take it, but the
            // limit, APP_ and advance/reserve cases ignore it and return fixed text.
            string statusdesc = GetStatusDesc(field.InputStatus);

            // Stays empty and is returned as is when the field has no case below.
            var sret = string.Empty;

            switch (field.Field)
            {
                case RequiredField.ADM_FIRST_NAME:
                    sret = RS.IDS_REQ_FIRST_NAME(statusdesc);
                    break;
                case RequiredField.ADM_ADDRESS:
                    // The availability flag picks the client wording over the plain address
                    // wording; both get the status phrase first and the label, not capitalized,
                    // second.
                    if (xm8State.IsAvailable(AvailableEnum.S_ADJ_ADJFILEINFO_ADDRR_REP_1))
                    {
                        sret = RS.IDS_REQ_ADDRESS_CLIENT(statusdesc, field.Name);
                    }
                    else
                    {
                        sret = RS.IDS_REQ_ADDRESS(statusdesc, field.Name);
                    }
                    break;
                case RequiredField.ADM_PHONE:
                    sret = RS.IDS_REQ_PHONE(statusdesc);
                    break;
                case RequiredField.ADM_EMAIL:
                    sret = RS.IDS_REQ_EMAIL(statusdesc);
                    break;
                case RequiredField.ADM_DATE_CONTENTS_COMPLETED:
                case RequiredField.ADM_DATE_CONTACTED:
                case RequiredField.ADM_DATE_OF_LOSS:
                case RequiredField.ADM_DATE_RECEIVED:
                case RequiredField.ADM_DATE_ASSIGNED:
                case RequiredField.ADM_DATE_INSPECTED:
                case RequiredField.ADM_DATE_ENTERED:
                case RequiredField.ADM_DATE_PROJECTED_COMPLETE:
                case RequiredField.ADM_DATE_PROJECTED_START:
                    // All these date fields share two templates: TIME_EMPTY picks the time
                    // template and every other status picks the date template. Here the
                    // capitalized label is the first argument and the status phrase the second,
                    // the reverse of the address case. For example, a field named "date of loss"
                    // with status TIME_EMPTY yields the time template filled with "Date of loss"
                    // and the time-empty phrase.
                    if (field.InputStatus == RequiredInputStatus.TIME_EMPTY)
                    {
                        sret = RS.IDS_REQ_TIME(Capitalize(field.Name), statusdesc);
                    }
                    else
                    {
                        sret = RS.IDS_REQ_DATE(Capitalize(field.Name), statusdesc);
                    }
                    break;
                case RequiredField.ADM_CLAIM_REP:
                case RequiredField.ADM_ESTIMATOR:
                case RequiredField.ADM_REFERENCE:
                case RequiredField.ADM_CONTRACTOR:
                case RequiredField.ADM_AGENCY:
                    // INCOMPLETE_ADDRESS picks the contact template; any other status, such as
                    // EMPTY, picks the IS variant, both with the capitalized label first.
                    sret = field.InputStatus == RequiredInputStatus.INCOMPLETE_ADDRESS
                        ? RS.IDS_REQ_CONTACT(Capitalize(field.Name), statusdesc)
                        : RS.IDS_REQ_CONTACT_IS(Capitalize(field.Name), statusdesc);
                    break;
                case RequiredField.LOSS_INFO_TOL:
                    sret = RS.IDS_REQ_TOL(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_COL:
                    sret = RS.IDS_REQ_COL(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_WATER_CLASS:
                    sret = RS.REQ_WATER_CLASS(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_CLAIM_NUM:
                    sret = RS.IDS_REQ_CLAIM_NUM(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_POLICY_NUM:
                    sret = RS.IDS_REQ_POLICY(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_POLICY_DATES:
                    sret = RS.IDS_POLICY_DATES(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_CATASTROPHE:
                    sret = RS.IDS_REQ_CATASTROPHE(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_AFO:
                    sret = RS.IDS_REQ_AFO(statusdesc);
                    break;
                case RequiredField.LOSS_INFO_ADJ_FILE_NO:
                    sret = RS.IDS_REQ_ADJ_FILE_NO(statusdesc);
                    break;
                case RequiredField.ADM_WATER_LOSS_CAT:
                    sret = RS.IDS_REQ_WATER_LOSS(statusdesc);
                    break;
                case RequiredField.PRM_PRICE_LIST:
                    sret = RS.IDS_REQ_PRICE_LIST(statusdesc);
                    break;
                case RequiredField.PRM_ACT_SELECT:
                    sret = RS.IDS_REQ_ACT_SEL(statusdesc);
                    break;
                case RequiredField.CHECKLIST:
                    sret = RS.IDS_REQ_CHECKLIST(statusdesc);
                    break;
                case RequiredField.ADM_DENIAL_NOTES:
                    sret = RS.IDS_REQ_DENIAL_NOTES(statusdesc);
                    break;
                case RequiredField.ADM_DENIAL_OPTION:
                    sret = RS.IDS_REQ_DENIAL_OPTION(statusdesc);
                    break;
                case RequiredField.ADM_ROOMS_AFFECTED:
                    sret = RS.IDS_REQ_ROOMS_AFFECTED(statusdesc);
                    break;
                case RequiredField.ADM_ONSITE:
                    sret = RS.IDS_REQ_ONSITE(statusdesc);
                    break;
                case RequiredField.ADM_PRINTED_ONSITE:
                    sret = RS.IDS_REQ_PRINTED_ONSITE(statusdesc);
                    break;
                case RequiredField.ADM_ONSITE_PAYMENT:
                    sret = RS.IDS_REQ_ONSITE_PAYMENT(statusdesc);
                    break;
                    // new on-site stuff
                case RequiredField.ADM_ESTIMATED_ONSITE:
                    sret = RS.IDS_REQ_ESTIMATED_ONSITE(statusdesc);
                    break;
                case RequiredField.PRM_LIMIT:
                    // The limit message is fixed text and does not depend on the input status.
                    sret = RS.IDS_REQ_LIMIT_EMPTY;
                    break;
                case RequiredField.ADM_TYPE_OF_EST:
                    sret = RS.IDS_REQ_ADM_TOE(statusdesc);
                    break;
                case RequiredField.MANAGEMENT_INFORMATION_REVIEW:
                    sret = RS.IDS_REQ_MANAGEMENT_INFORMATION_REVIEW(statusdesc);
                    break;
                case RequiredField.ADM_30_WORKING_DAYS:
                    sret = RS.IDS_REQ_30_DAYS(statusdesc);
                    break;
                case RequiredField.ADM_500_PERSON_DAYS:
                    sret = RS.IDS_REQ_500_DAYS(statusdesc);
                    break;
                case RequiredField.PRM_CHK_PRICE_LIST:
                    sret = RS.IDS_REQ_CHK_PRICE_LIST(statusdesc);
                    break;
                case RequiredField.APP_REFERENCE:
                    // Each of the APP_ fields maps to fixed text, so its status never changes the
                    // wording.
                    sret = RS.ROK_REFERENCE_REQUIRED;
                    break;
                case RequiredField.APP_CLAIM_VALIDITY:
                    sret = RS.CLAIM_VALIDITY_REQUIRED;
                    break;
                case RequiredField.APP_METHOD_OF_SETTLEMENT:
                    sret = RS.METHOD_OF_SETTLEMENT_REQUIRED;
                    break;
                case RequiredField.APP_TEST_FOR_ASBESTOS_REQUIRED:
                    sret = RS.TEST_FOR_ASBESTOS_REQUIRED;
                    break;
                case RequiredField.APP_INSPECTION_TYPE:
                    sret = RS.INSPECTION_TYPE_REQUIRED;
                    break;
                case RequiredField.ADM_ROOF_REPLACEMENT:
                    sret = RS.IDS_REQ_ROOF_REPLACEMENT(statusdesc);
                    break;
                case RequiredField.FLD_ADM_DATE_CONSTRUCTED:
                    sret = RS.IDS_REQ_FLD_ADM_DATE_CONSTRUCTED(statusdesc);
                    break;
                case RequiredField.FLD_ADM_INSURED_SINCE:
                    sret = RS.IDS_REQ_FLD_ADM_INSURED_SINCE(statusdesc);
                    break;
                case RequiredField.FLD_DURATION_BLDG_NOT_HABITABLE:
                    sret = RS.IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE(statusdesc);
                    break;
                case RequiredField.FLD_INSURED_QUALIFIES_FOR_RCV:
                    sret = RS.IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV(statusdesc);
                    break;
                case RequiredField.FLD_INSURANCE_COVERAGE_VERIFIED_FROM:
                    sret = RS.IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM(statusdesc);
                    break;
                case RequiredField.FLD_INSURANCE_PROGRAM:
                    sret = RS.IDS_REQ_FLD_INSURANCE_PROGRAM(statusdesc);
                    break;
                case RequiredField.FLD_INSURANCE_FORM:
                    sret = RS.IDS_REQ_FLD_INSURANCE_FORM(statusdesc);
                    break;
                case RequiredField.FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED:
                    sret = RS.IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED(statusdesc);
                    break;
                case RequiredField.FLD_RISK_TYPE_OF_BUILDING:
                    sret = RS.IDS_REQ_FLD_RISK_TYPE_OF_BUILDING(statusdesc);
                    break;
                case RequiredField.FLD_RISK_MAKE:
                    sret = RS.IDS_REQ_FLD_RISK_MAKE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_MODEL:
                    sret = RS.IDS_REQ_FLD_RISK_MODEL(statusdesc);
                    break;
                case RequiredField.FLD_RISK_SERIAL_NUMBER:
                    sret = RS.IDS_REQ_FLD_RISK_SERIAL_NUMBER(statusdesc);
                    break;
                case RequiredField.FLD_RISK_OCCUPANCY:
                    sret = RS.IDS_REQ_FLD_RISK_OCCUPANCY(statusdesc);
                    break;
                case RequiredField.FLD_RISK_RESIDENCY:
                    sret = RS.IDS_REQ_FLD_RISK_RESIDENCY(statusdesc);
                    break;
                case RequiredField.FLD_RISK_TITLE_VERIFICATION:
                    sret = RS.IDS_REQ_FLD_RISK_TITLE_VERIFICATION(statusdesc);
                    break;
                case RequiredField.FLD_RISK_NUMBER_OF_FLOORS:
                    sret = RS.IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS(statusdesc);
                    break;
                case RequiredField.FLD_RISK_TYPE_OF_BASEMENT:
                    sret = RS.IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT(statusdesc);
                    break;
                case RequiredField.FLD_RISK_FOUNDATION_AREA_ENCLOSURE:
                    sret = RS.IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_IS_RISK_UNDER_CONSTRUCTION:
                    sret = RS.IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION(statusdesc);
                    break;
                case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_BUILDING:
                    sret = RS.IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING(statusdesc);
                    break;
                case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_CONTENTS:
                    sret = RS.IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS(statusdesc);
                    break;
                case RequiredField.FLD_RISK_FIRM_DATE:
                    sret = RS.IDS_REQ_FLD_RISK_FIRM_DATE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_PRE_FIRM_POST_FIRM:
                    sret = RS.IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM(statusdesc);
                    break;
                case RequiredField.FLD_RISK_FLOOD_ZONE:
                    sret = RS.IDS_REQ_FLD_RISK_FLOOD_ZONE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_PILES_PIERS_WALLS:
                    sret = RS.IDS_REQ_FLD_RISK_PILES_PIERS_WALLS(statusdesc);
                    break;
                case RequiredField.FLD_RISK_EXTERIOR_WALL_STRUCTURE:
                    sret = RS.IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT:
                    sret = RS.IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT(statusdesc);
                    break;
                case RequiredField.FLD_RISK_CONTENTS_ARE:
                    sret = RS.IDS_REQ_FLD_RISK_CONTENTS_ARE(statusdesc);
                    break;
                case RequiredField.FLD_RISK_CONTENTS_LOCATED_IN:
                    sret = RS.IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN(statusdesc);
                    break;
                case RequiredField.FLD_RISK_NEAREST_BODY_OF_WATER:
                    sret = RS.IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER(statusdesc);
                    break;
                case RequiredField.FLD_RISK_DISTANCE_FROM_RISK:
                    sret = RS.IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK(statusdesc);
                    break;
                case RequiredField.FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING:
                    sret = RS.IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING(statusdesc);
                    break;
                case RequiredField.FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING:
                    sret = RS.IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING(statusdesc);
                    break;
                case RequiredField.FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION:
                    sret = RS.IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION(statusdesc);
                    break;
                case RequiredField.FLD_PARTIAL_AMOUNT_CLAIMED:
                    sret = RS.IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED(statusdesc);
                    break;
                case RequiredField.FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE:
                    sret = RS.IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE(statusdesc);
                    break;
                case RequiredField.ADJUSTING_COMPANY:
                    sret = RS.IDS_REQ_ADJUSTING_COMPANY(statusdesc);
                    break;
                case RequiredField.ADJUSTER_ADDRESS:
                    sret = RS.IDS_REQ_ADJUSTER_ADDRESS(statusdesc);
                    break;
                case RequiredField.ADJUSTER_PHONE_NUMBER:
                    sret = RS.IDS_REQ_ADJUSTER_PHONE_NUMBER(statusdesc);
                    break;
                case RequiredField.ADJUSTER_SIGNATURE:
                    sret = RS.IDS_REQ_ADJUSTER_SIGNATURE(statusdesc);
                    break;
                case RequiredField.ADJUSTER_FCN_NUMBER:
                    sret = RS.IDS_REQ_ADJUSTER_FCN_NUMBER(statusdesc);
                    break;
                case RequiredField.PRELIM_RPT_DATE_OF_REPORT:
                    sret = RS.IDS_REQ_PRELIM_RPT_DATE_OF_REPORT(statusdesc);
                    break;
                case RequiredField.FINAL_RPT_DATE_OF_REPORT:
                    sret = RS.IDS_REQ_FINAL_RPT_DATE_OF_REPORT(statusdesc);
                    break;
                case RequiredField.ADM_MORTGAGEE:
                    sret = RS.IDS_REQ_ADM_MORTGAGEE(statusdesc);
                    break;
                case RequiredField.ADM_LOSS_PAYEE:
                    sret = RS.IDS_REQ_ADM_LOSS_PAYEE(statusdesc);
                    break;
                case RequiredField.LOSS_RECAP_BLDG_OR_PERSONAL_PROP:
                    sret = RS.IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP(statusdesc);
                    break;
                case RequiredField.FLD_HOME_ADDRESS:
                    sret = RS.IDS_REQ_FLD_HOME_ADDRESS(statusdesc);
                    break;
                case RequiredField.FLD_PROPERTY_ADDRESS:
                    sret = RS.IDS_REQ_FLD_PROPERTY_ADDRESS(statusdesc);
                    break;
                case RequiredField.FLD_TYPE_OF_PROPERTY_INVOLVED:
                    sret = RS.IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED(statusdesc);
                    break;
                case RequiredField.RCV_ACV_DETACHED:
                    sret = RS.IDS_REQ_FLD_RCV_ACV_DETACHED(statusdesc);
                    break;
                case RequiredField.RCV_ACV_BUILDING:
                    sret = RS.IDS_REQ_FLD_RCV_ACV_BUILDING(statusdesc);
                    break;
                case RequiredField.RCV_ACV_PERSONAL_PROPERTY:
                    sret = RS.IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY(statusdesc);
                    break;
                case RequiredField.ADVANCE_TO_RESERVE:
                    // The advance and reserve fields also use fixed text with no status phrase.
                    sret = RS.IDS_REQ_FLD_ADVANCE_TO_RESERVE;
                    break;
                case RequiredField.RESERVE_TO_ADVANCE:
                    sret = RS.IDS_REQ_FLD_RESERVE_TO_ADVANCE;
                    break;
            }

            // Returns either the filled template or the empty string for fields with no case.
            return sret;
        }
        /// <summary>
        /// Return a shortest sentence to help the user figure out what control needs to be filled in and why.
        /// The not-robust message uses less verbose sentences
        /// </summary>
        public static string GetShortDesc([NotNull] RequiredFieldStatus field, [NotNull] IXm8State xm8State)
        {
            // The phrase is used only by the address branch; the default branch calls GetDesc,
            // which builds its own phrase from the same status.
            var statusdesc = GetStatusDesc(field.InputStatus);

            switch (field.Field)
            {
                // Only the address field has a short form, and both short templates leave out the
                // label, passing just the status phrase; the availability flag picks between them
                // as in GetDesc.
                case RequiredField.ADM_ADDRESS:
                    if (xm8State.IsAvailable(AvailableEnum.S_ADJ_ADJFILEINFO_ADDRR_REP_1))
                    {
                        return RS.IDS_REQ_ADDRESS_CLIENT_SHORT(statusdesc);
                    }
                    return RS.IDS_REQ_ADDRESS_SHORT(statusdesc);
                default:
                    // Every other field gets exactly the same sentence as GetDesc, including the
                    // empty string for fields GetDesc does not handle.
                    return GetDesc(field, xm8State);
            }
        }

        /// <summary>
        /// Maps each input status to its localized phrase; OK comes from the Core resource set and
        /// all others from this assembly's resources.
        /// </summary>
        public static string GetStatusDesc(RequiredInputStatus status)
        {
            // A status with no case here falls through and yields an empty phrase, which GetDesc
            // still inserts into its template.
            switch (status)
            {
                case RequiredInputStatus.EMPTY:
                    return RS.IDS_INPUT_STATUS_EMPTY;
                case RequiredInputStatus.CU_EMPTY:
                    return RS.IDS_INPUT_STATUS_CU_EMPTY;
                case RequiredInputStatus.INCOMPLETE:
                    return RS.IDS_INPUT_STATUS_INCOMPLETE;
                case RequiredInputStatus.INCOMPLETE_ADDRESS:
                    return RS.IDS_INPUT_STATUS_INCOMPLETE_ADDRESS;
                case RequiredInputStatus.INVALID:
                    return RS.IDS_INPUT_STATUS_INVALID;
                case RequiredInputStatus.NOT_FOUND:
                    return RS.IDS_INPUT_STATUS_NOT_FOUND;
                case RequiredInputStatus.OUT_OF_SEQ:
                    return RS.IDS_INPUT_STATUS_OUT_OF_SEQ;
                case RequiredInputStatus.FUTURE_DATE:
                    return RS.IDS_INPUT_STATUS_FUTURE_DATE;
                case RequiredInputStatus.SA_EMPTY:
                    return RS.IDS_INPUT_STATUS_SA_EMPTY;
                case RequiredInputStatus.TIME_EMPTY:
                    return RS.IDS_INPUT_STATUS_TIME_EMPTY;
                case RequiredInputStatus.UNANSWERED:
                    return RS.IDS_INPUT_STATUS_UNANSWERED;
                case RequiredInputStatus.OK:
                    return Core.Data.Res.RS.OK;
                case RequiredInputStatus.DATE_OVER_TEN_YEARS_OLD:
                    return RS.IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD;
            }
            return String.Empty;
        }

        /// <summary>
        /// The label defaults to the empty string, so messages that use the label get nothing in
        /// its place, and Capitalize returns empty for it.
        /// </summary>
        public RequiredFieldStatus(RequiredField field, RequiredInputStatus inputStatus)
            : this(field, inputStatus, "")
        {
        }

        /// <summary>
        /// The label must not be null, since Replace is called on it directly.
        /// </summary>
        public RequiredFieldStatus(RequiredField field, RequiredInputStatus inputStatus, [NotNull] string name)
        {
            _field = field;
            _inputStatus = inputStatus;
            // Every colon is removed, not only a trailing one: "DOLA:" is stored as "DOLA", and
            // "a:b:" as "ab".
            _name = name.Replace(":", "");
        }

        /// <summary>
        /// Changing the status after construction changes both the phrase and, for date and contact
        /// fields, the template that GetDesc picks.
        /// </summary>
        public RequiredInputStatus InputStatus
        {
            get { return _inputStatus; }
            set { _inputStatus = value; }
        }

        /// <summary>
        /// Changing the field after construction changes which template GetDesc and GetShortDesc
        /// use.
        /// </summary>
        public RequiredField Field
        {
            get { return _field; }
            set { _field = value; }
        }

        /// <summary>
        /// Assigning through this setter skips the colon stripping the constructor applies, so a
        /// label set here is inserted into messages exactly as given.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
