/*
 * Builds the message for one required-field check from a RequiredFieldStatus, which carries the
 * field, its input status and, for addresses, a name. DisplayString first turns the status into
 * text through RequiredInputStatusExtensions and the field into a label through
 * RequiredFieldExtensions. It then picks a Res.RS template by field and fills it with those texts.
 * The IXm8State argument is consulted only for ADDRESS, where an availability flag switches to
 * client wording. DisplayStringShort swaps in shorter address templates and hands every other
 * field to DisplayString.
 */
using Core.Data;
using Shared.IoC;
using Sketch.Sys;
using Jalterel.Core.Project;
using Ixrerio.Busi;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Shared.Extensions
{
   public static class RequiredFieldStatusExtensions
   {
      /// <summary>
      /// Both texts are computed before the switch, although most branches use only inputStatus.
      /// </summary>
      public static string DisplayString(this RequiredFieldStatus field, IXm8State xm8State)
      {
         string inputStatus = field.InputStatus.DisplayString();
         // name stays empty for fields that RequiredFieldExtensions does not label, such as FIRST
         // or PHONE; only the date and contact branches below read it.
         string name = field.Field.DisplayString();
         switch (field.Field)
         {
            // Simple fields pass only the status text. For example, FIRST with status EMPTY yields
            // IDS_REQ_FIRST_NAME filled with the IDS_INPUT_STATUS_EMPTY text.
            case RequiredField.FIRST:
                return Res.RS.IDS_REQ_FIRST_NAME(inputStatus);

            case RequiredField.ADDRESS:
                // When EST_HIDE_INS_ADR is available, the client wording is used. Either template
                // takes the status text first and then field.Name, which no other branch reads.
                // xm8State is dereferenced only here, so a null state fails only for ADDRESS.
                return xm8State.IsAvailable(AvailableEnum.EST_HIDE_INS_ADR) ?
                    Res.RS.IDS_REQ_ADDRESS_CLIENT(inputStatus, field.Name) : 
                    Res.RS.IDS_REQ_ADDRESS(inputStatus, field.Name);

            case RequiredField.PHONE:
                return Res.RS.IDS_REQ_PHONE(inputStatus);

            case RequiredField.EMAIL:
                return Res.RS.IDS_REQ_EMAIL(inputStatus);

            // The nine date fields share one message shape: the field's date label passed through
            // UpperFirst comes first, and the status text comes second.
            case RequiredField.ENTERED:
            case RequiredField.SENT:
            case RequiredField.OF_LOSS:
            case RequiredField.RECEIVED:
            case RequiredField.SEND_OUT:
            case RequiredField.INSPECTED:
            case RequiredField.WM_COMPLETE:
            case RequiredField.PROJECTED_COMPLETE:
            case RequiredField.PROJECTED_START:
                // Only OP_TIME_MISSING selects the time template; statuses such as EMPTY, INVALID
                // or FUTURE all use the date template and differ only through the status text. For
                // example, ENTERED with OP_TIME_MISSING gives
                // IDS_REQ_TIME(UpperFirst(INS_ADM_DATE_ENTERED text), IDS_INPUT_STATUS_TIME_EMPTY
                // text).
                return (field.InputStatus == RequiredInputStatus.OP_TIME_MISSING) ?
                    Res.RS.IDS_REQ_TIME(name.UpperFirst(), inputStatus) :
                    Res.RS.IDS_REQ_DATE(name.UpperFirst(), inputStatus);

            // Contact fields likewise put the UpperFirst label first and the status text second,
            // and every field listed here has a label in RequiredFieldExtensions.
            case RequiredField.ADJUSTER:
            case RequiredField.ESTIMATOR:
            case RequiredField.INSURER:
            case RequiredField.CONTRACTOR:
            case RequiredField.AGENCY:
            case RequiredField.CLAIM_HANDLER:
            case RequiredField.INSURER_A:
            case RequiredField.LOSS_ADJUSTER:
            case RequiredField.KEYHOLDER:
            case RequiredField.AGENT:
            case RequiredField.PAYMENT:
                // OP_INCOMPLETE_ADDRESS picks IDS_REQ_CONTACT and every other status picks
                // IDS_REQ_CONTACT_IS. For example, INSURER with status EMPTY gives
                // IDS_REQ_CONTACT_IS filled with the INS_ADM_INSURER text and the
                // IDS_INPUT_STATUS_EMPTY text.
                return (field.InputStatus == RequiredInputStatus.OP_INCOMPLETE_ADDRESS) ?
                    Res.RS.IDS_REQ_CONTACT(name.UpperFirst(), inputStatus) :
                    Res.RS.IDS_REQ_CONTACT_IS(name.UpperFirst(), inputStatus);

            // From here on, each field has a template of its own, filled with at most the status
            // text; the field label is not used.
            case RequiredField.TOL:
                return Res.RS.IDS_REQ_TOL(inputStatus);

            case RequiredField.COL:
                return Res.RS.IDS_REQ_COL(inputStatus);

            case RequiredField.WATER_CLASS:
                return Res.RS.REQ_WATER_CLASS(inputStatus);

            case RequiredField.CLAIM_NUMBER:
                return Res.RS.IDS_REQ_CLAIM_NUM(inputStatus);

            case RequiredField.POLICY:
                return Res.RS.IDS_REQ_POLICY(inputStatus);

            case RequiredField.POLICY_DATES:
                return Res.RS.IDS_POLICY_DATES(inputStatus);

            case RequiredField.CAT_DESIG:
                return Res.RS.IDS_REQ_CATASTROPHE(inputStatus);

            case RequiredField.CONTROL_NUM:
                return Res.RS.IDS_REQ_AFO(inputStatus);

            case RequiredField.ADJUSTER_FILE_NUM:
                return Res.RS.IDS_REQ_ADJ_FILE_NO(inputStatus);

            case RequiredField.ROOF_REPLACEMENT:
                return Res.RS.IDS_REQ_LOSS_REPORTING_ROOF_REPLACEMENT(inputStatus);

            case RequiredField.WATER_LOSS:
                return Res.RS.IDS_REQ_WATER_LOSS(inputStatus);

            case RequiredField.PRICELIST:
                return Res.RS.IDS_REQ_PRICE_LIST(inputStatus);

            case RequiredField.ACTIVITY:
                return Res.RS.IDS_REQ_ACT_SEL(inputStatus);

            case RequiredField.CHECKLIST_SUMMARY:
                return Res.RS.IDS_REQ_CHECKLIST(inputStatus);

            case RequiredField.DENIAL_NOTES:
                return Res.RS.IDS_REQ_DENIAL_NOTES(inputStatus);

            case RequiredField.DENIAL_OPTION:
                return Res.RS.IDS_REQ_DENIAL_OPTION(inputStatus);

            case RequiredField.ROOMS_AFFECTED:
                return Res.RS.IDS_REQ_ROOMS_AFFECTED(inputStatus);

            case RequiredField.ONSITE:
                return Res.RS.IDS_REQ_ONSITE(inputStatus);

            case RequiredField.PRINTED_ONSITE:
                return Res.RS.IDS_REQ_PRINTED_ONSITE(inputStatus);

            case RequiredField.ONSITE_PAYMENT:
                return Res.RS.IDS_REQ_ONSITE_PAYMENT(inputStatus);

            case RequiredField.PAY_EST:
                return Res.RS.IDS_REQ_ESTIMATED_ONSITE(inputStatus);

            // LIMIT_MISSING returns a fixed message that takes no status text, so every input
            // status gives the same wording.
            case RequiredField.LIMIT_MISSING:
                return Res.RS.IDS_REQ_LIMIT_EMPTY;

            case RequiredField.ADM_TOE:
                return Res.RS.IDS_REQ_ADM_TOE(inputStatus);

            case RequiredField.MANAGEMENT_INFORMATION_REVIEW:
                return Res.RS.IDS_REQ_MANAGEMENT_INFORMATION_REVIEW(inputStatus);

            case RequiredField.DAYS_30:
                return Res.RS.IDS_REQ_30_DAYS(inputStatus);

            case RequiredField.DAYS_500:
                return Res.RS.IDS_REQ_500_DAYS(inputStatus);

            case RequiredField.CHK_PRICE_LIST:
                return Res.RS.IDS_REQ_CHK_PRICE_LIST(inputStatus);

            // These five required-item messages are fixed strings with no status argument, so the
            // text is the same whatever the input status is.
            case RequiredField.ROK_REFERENCE:
                return Res.RS.ROK_REFERENCE_REQUIRED;

            case RequiredField.CLAIM_VALIDITY:
                return Res.RS.CLAIM_VALIDITY_REQUIRED;

            case RequiredField.METHOD_OF_SETTLEMENT:
                return Res.RS.METHOD_OF_SETTLEMENT_REQUIRED;

            case RequiredField.TEST_FOR_ASBESTOS:
                return Res.RS.TEST_FOR_ASBESTOS_REQUIRED;

            case RequiredField.INSPECTION_TYPE:
                return Res.RS.INSPECTION_TYPE_REQUIRED;

            case RequiredField.WATER_CLASS_SETTING_PULLED_DATE:
                return Res.RS.IDS_REQ_ROOF_REPLACEMENT(inputStatus);

            case RequiredField.FLD_ADM_DATE_CONSTRUCTED:
                return Res.RS.IDS_REQ_FLD_ADM_DATE_CONSTRUCTED(inputStatus);

            case RequiredField.FLD_ADM_INSURED_SINCE:
                return Res.RS.IDS_REQ_FLD_ADM_INSURED_SINCE(inputStatus);

            case RequiredField.FLD_DURATION_BLDG_NOT_HABITABLE:
                return Res.RS.IDS_REQ_FLD_DURATION_BLDG_NOT_HABITABLE(inputStatus);

            case RequiredField.FLD_INSURED_QUALIFIES_FOR_RCV:
                return Res.RS.IDS_REQ_FLD_INSURED_QUALIFIES_FOR_RCV(inputStatus);

            case RequiredField.FLD_INSURANCE_COVERAGE_VERIFIED_FROM:
                return Res.RS.IDS_REQ_FLD_INSURANCE_COVERAGE_VERIFIED_FROM(inputStatus);

            case RequiredField.FLD_INSURANCE_PROGRAM:
                return Res.RS.IDS_REQ_FLD_INSURANCE_PROGRAM(inputStatus);

            case RequiredField.FLD_INSURANCE_FORM:
                return Res.RS.IDS_REQ_FLD_INSURANCE_FORM(inputStatus);

            case RequiredField.FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED:
                return Res.RS.IDS_REQ_FLD_INSURANCE_ADVANCE_PAYMENT_REQUESTED(inputStatus);

            // The risk fields through FLD_RISK_DISTANCE_FROM_RISK each have a dedicated template.
            // A new FLD_RISK_ value needs its own case here, or its message comes out empty.
            case RequiredField.FLD_RISK_TYPE_OF_BUILDING:
                return Res.RS.IDS_REQ_FLD_RISK_TYPE_OF_BUILDING(inputStatus);

            case RequiredField.FLD_RISK_MAKE:
                return Res.RS.IDS_REQ_FLD_RISK_MAKE(inputStatus);

            case RequiredField.FLD_RISK_MODEL:
                return Res.RS.IDS_REQ_FLD_RISK_MODEL(inputStatus);

            case RequiredField.FLD_RISK_SERIAL_NUMBER:
                return Res.RS.IDS_REQ_FLD_RISK_SERIAL_NUMBER(inputStatus);

            case RequiredField.FLD_RISK_OCCUPANCY:
                return Res.RS.IDS_REQ_FLD_RISK_OCCUPANCY(inputStatus);

            case RequiredField.FLD_RISK_RESIDENCY:
                return Res.RS.IDS_REQ_FLD_RISK_RESIDENCY(inputStatus);

            case RequiredField.FLD_RISK_TITLE_VERIFICATION:
                return Res.RS.IDS_REQ_FLD_RISK_TITLE_VERIFICATION(inputStatus);

            case RequiredField.FLD_RISK_NUMBER_OF_FLOORS:
                return Res.RS.IDS_REQ_FLD_RISK_NUMBER_OF_FLOORS(inputStatus);

            case RequiredField.FLD_RISK_TYPE_OF_BASEMENT:
                return Res.RS.IDS_REQ_FLD_RISK_TYPE_OF_BASEMENT(inputStatus);

            case RequiredField.FLD_RISK_FOUNDATION_AREA_ENCLOSURE:
                return Res.RS.IDS_REQ_FLD_RISK_FOUNDATION_AREA_ENCLOSURE(inputStatus);

            case RequiredField.FLD_RISK_IS_RISK_UNDER_CONSTRUCTION:
                return Res.RS.IDS_REQ_FLD_RISK_IS_RISK_UNDER_CONSTRUCTION(inputStatus);

            case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_BUILDING:
                return Res.RS.IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_BUILDING(inputStatus);

            case RequiredField.FLD_RISK_PRIOR_CONDITION_OF_CONTENTS:
                return Res.RS.IDS_REQ_FLD_RISK_PRIOR_CONDITION_OF_CONTENTS(inputStatus);

            case RequiredField.FLD_RISK_FIRM_DATE:
                return Res.RS.IDS_REQ_FLD_RISK_FIRM_DATE(inputStatus);

            case RequiredField.FLD_RISK_PRE_FIRM_POST_FIRM:
                return Res.RS.IDS_REQ_FLD_RISK_PRE_FIRM_POST_FIRM(inputStatus);

            case RequiredField.FLD_RISK_FLOOD_ZONE:
                return Res.RS.IDS_REQ_FLD_RISK_FLOOD_ZONE(inputStatus);

            case RequiredField.FLD_RISK_PILES_PIERS_WALLS:
                return Res.RS.IDS_REQ_FLD_RISK_PILES_PIERS_WALLS(inputStatus);

            case RequiredField.FLD_RISK_EXTERIOR_WALL_STRUCTURE:
                return Res.RS.IDS_REQ_FLD_RISK_EXTERIOR_WALL_STRUCTURE(inputStatus);

            case RequiredField.FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT:
                return Res.RS.IDS_REQ_FLD_RISK_EXTERIOR_WALL_SURFACE_TREATMENT(inputStatus);

            case RequiredField.FLD_RISK_CONTENTS_ARE:
                return Res.RS.IDS_REQ_FLD_RISK_CONTENTS_ARE(inputStatus);

            case RequiredField.FLD_RISK_CONTENTS_LOCATED_IN:
                return Res.RS.IDS_REQ_FLD_RISK_CONTENTS_LOCATED_IN(inputStatus);


            case RequiredField.FLD_RISK_NEAREST_BODY_OF_WATER:
                return Res.RS.IDS_REQ_FLD_RISK_NEAREST_BODY_OF_WATER(inputStatus);

            case RequiredField.FLD_RISK_DISTANCE_FROM_RISK:
                return Res.RS.IDS_REQ_FLD_RISK_DISTANCE_FROM_RISK(inputStatus);

            case RequiredField.FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING:
                return Res.RS.IDS_REQ_FLD_ORIGIN_GENERAL_AND_TEMP_CONDITION_OF_FLOODING(inputStatus);

            case RequiredField.FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING:
                return Res.RS.IDS_REQ_FLD_ORIGIN_DATE_TIME_WATER_ENTERED_BUILDING(inputStatus);

            case RequiredField.FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION:
                return Res.RS.IDS_REQ_FLD_ORIGIN_WATER_HEIGHT_OR_WAVE_ACTION(inputStatus);

            case RequiredField.FLD_PARTIAL_AMOUNT_CLAIMED:
                return Res.RS.IDS_REQ_FLD_PARTIAL_AMOUNT_CLAIMED(inputStatus);

            case RequiredField.FLD_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE:
                return Res.RS.IDS_REQ_AMOUNT_OF_BUILDING_AND_CONTENTS_COVERAGE(inputStatus);

            case RequiredField.FLD_ADJUSTING_COMPANY:
                return Res.RS.IDS_REQ_ADJUSTING_COMPANY(inputStatus);

            case RequiredField.FLD_ADJUSTER_ADDRESS:
                return Res.RS.IDS_REQ_ADJUSTER_ADDRESS(inputStatus);

            case RequiredField.FLD_ADJUSTER_PHONE_NUMBER:
                return Res.RS.IDS_REQ_ADJUSTER_PHONE_NUMBER(inputStatus);

            case RequiredField.FLD_ADJUSTER_SIGNATURE:
                return Res.RS.IDS_REQ_ADJUSTER_SIGNATURE(inputStatus);

            case RequiredField.FLD_ADJUSTER_FCN_NUMBER:
                return Res.RS.IDS_REQ_ADJUSTER_FCN_NUMBER(inputStatus);

            case RequiredField.FLD_PRELIM_RPT_DATE_OF_REPORT:
                return Res.RS.IDS_REQ_PRELIM_RPT_DATE_OF_REPORT(inputStatus);

            case RequiredField.FLD_FINAL_RPT_DATE_OF_REPORT:
                return Res.RS.IDS_REQ_FINAL_RPT_DATE_OF_REPORT(inputStatus);

            case RequiredField.FLD_ADM_MORTGAGEE:
                return Res.RS.IDS_REQ_ADM_MORTGAGEE(inputStatus);

            case RequiredField.FLD_ADM_LOSS_PAYEE:
                return Res.RS.IDS_REQ_ADM_LOSS_PAYEE(inputStatus);

            case RequiredField.FLD_LOSS_RECAP_BLDG_OR_PERSONAL_PROP:
                return Res.RS.IDS_REQ_LOSS_RECAP_BLDG_OR_PERSONAL_PROP(inputStatus);

            case RequiredField.FLD_HOME_ADDRESS:
                return Res.RS.IDS_REQ_FLD_HOME_ADDRESS(inputStatus);

            case RequiredField.FLD_PROPERTY_ADDRESS:
                return Res.RS.IDS_REQ_FLD_PROPERTY_ADDRESS(inputStatus);

            case RequiredField.FLD_TYPE_OF_PROPERTY_INVOLVED:
                return Res.RS.IDS_REQ_FLD_TYPE_OF_PROPERTY_INVOLVED(inputStatus);

            case RequiredField.FLD_RCV_ACV_DETACHED:
                return Res.RS.IDS_REQ_FLD_RCV_ACV_DETACHED(inputStatus);

            case RequiredField.FLD_RCV_ACV_BUILDING:
                return Res.RS.IDS_REQ_FLD_RCV_ACV_BUILDING(inputStatus);

            case RequiredField.FLD_RCV_ACV_PERSONAL_PROPERTY:
                return Res.RS.IDS_REQ_FLD_RCV_ACV_PERSONAL_PROPERTY(inputStatus);

            // The advance and reserve messages are fixed texts with no status argument, like
            // LIMIT_MISSING.
            case RequiredField.FLD_ADVANCE_TO_RESERVE:
                return Res.RS.IDS_REQ_FLD_ADVANCE_TO_RESERVE;

            case RequiredField.FLD_RESERVE_TO_ADVANCE:
                return Res.RS.IDS_REQ_FLD_RESERVE_TO_ADVANCE;

            case RequiredField.JURIS:
                return Res.RS.IDS_REQ_PL_JURIS(inputStatus);

            // ACV_INSTRUCT ignores both the status text and the field label. The Ixrerio.Data
            // template is filled with eight local Res.RS labels: DEPRECIATION_OPTIONS, MORE,
            // ADDONS, then five DEPRECIATION_ category labels. Their order decides which
            // placeholder each label fills.
            case RequiredField.ACV_INSTRUCT:
                return Ixrerio.Data.Res.RS.ACV_ENDORSEMENT_INST(
                    Res.RS.DEPRECIATION_OPTIONS,
                    Res.RS.MORE,
                    Res.RS.ADDONS,
                    Res.RS.DEPRECIATION_MATERIAL,
                    Res.RS.DEPRECIATION_NON_MATERIAL,
                    Res.RS.DEPRECIATION_REMOVAL,
                    Res.RS.DEPRECIATION_OP,
                    Res.RS.DEPRECIATION_SALES_TAX);

            // These two messages come from the Ixrerio.Data resource set.
            case RequiredField.FLD_ADM_POLICY_INDEX:
                return Ixrerio.Data.Res.RS.IDS_REQ_ADM_POLICY_INDEX(inputStatus);
            case RequiredField.FLD_ADM_LOSS_DATE_INDEX:
                return Ixrerio.Data.Res.RS.IDS_REQ_ADM_LOSS_DATE_INDEX(inputStatus);

            // A field without a case produces blank text instead of an exception.
            default:
                return string.Empty;
         }
      }

      /// <summary>
      /// Only ADDRESS differs in this short form: it uses short templates that take the status text
      /// but not field.Name. The same EST_HIDE_INS_ADR check picks client or plain wording.
      /// </summary>
      public static string DisplayStringShort(this Ixrerio.Busi.RequiredFieldStatus field, Ixrerio.Interface.ITables.IXm8State xm8State)
      {
         // This text is used only by the ADDRESS branch; the default branch lets DisplayString
         // compute it again.
         string inputStatus = field.InputStatus.DisplayString();

         switch (field.Field)
         {
            case Ixrerio.Busi.RequiredField.ADDRESS:
                return xm8State.IsAvailable(AvailableEnum.EST_HIDE_INS_ADR) ?
                    Res.RS.IDS_REQ_ADDRESS_CLIENT_SHORT(inputStatus) :
                    Res.RS.IDS_REQ_ADDRESS_SHORT(inputStatus);

            default:
                // Delegating keeps one source of wording for every non-address field, so a new
                // case added to DisplayString appears in the short form too.
                return field.DisplayString(xm8State);
         }
      }
   }
}
