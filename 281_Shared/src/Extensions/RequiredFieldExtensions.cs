/*
 * Gives the display label for each required estimate field, taking most labels from the local
 * Res.RS set and some from Ixrerio.Data's resources. Unlike the sketch enum helpers, a field
 * without a case yields an empty string, not its enum name. RequiredFieldStatusExtensions uses
 * this label as the field name inside its date and contact messages.
 */
using Ixrerio.Busi.EstimateData;

namespace Shared.Extensions
{
   public static class RequiredFieldExtensions
   {
      public static string DisplayString(this Ixrerio.Busi.RequiredField field)
      {
         switch (field)
         {
            // RequiredFieldStatusExtensions wraps these date labels in either a date message or a
            // time message, depending on the input status.
            case Ixrerio.Busi.RequiredField.SEND_OUT:
                return Res.RS.INS_ADM_DATE_EST_ASSIGNED;

            case Ixrerio.Busi.RequiredField.SENT:
                return Res.RS.INS_ADM_DATE_CONTACTED;

            case Ixrerio.Busi.RequiredField.ENTERED:
                return Res.RS.INS_ADM_DATE_ENTERED;

            case Ixrerio.Busi.RequiredField.INSPECTED:
                return Res.RS.INS_ADM_DATE_INSPECTED;

            case Ixrerio.Busi.RequiredField.OF_LOSS:
                return Res.RS.INS_ADM_DATE_OF_LOSS;

            case Ixrerio.Busi.RequiredField.RECEIVED:
                return Res.RS.INS_ADM_DATE_RECEIVED;

            case Ixrerio.Busi.RequiredField.WM_COMPLETE:
                return Res.RS.INS_ADM_DATE_CONTENTS_COMPLETED;

            case Ixrerio.Busi.RequiredField.PROJECTED_COMPLETE:
                return Res.RS.INS_ADM_DATE_PROJECTED_COMPLETE;

            case Ixrerio.Busi.RequiredField.PROJECTED_START:
                return Res.RS.INS_ADM_DATE_PROJECTED_START;

            // The fields from here through PAYMENT are the ones RequiredFieldStatusExtensions
            // wraps in a contact message, so each of them needs a label here.
            case Ixrerio.Busi.RequiredField.ADJUSTER:
                return Res.RS.INS_ADM_CLAIM_REP;

            case Ixrerio.Busi.RequiredField.ESTIMATOR:
                return Res.RS.INS_ADM_ESTIMATOR;

            case Ixrerio.Busi.RequiredField.INSURER:
                return Res.RS.INS_ADM_INSURER;

            case Ixrerio.Busi.RequiredField.CONTRACTOR:
                return Res.RS.INS_ADM_CONTRACTOR;

            case Ixrerio.Busi.RequiredField.AGENCY:
                return Res.RS.INS_ADM_AGENCY;

            case Ixrerio.Busi.RequiredField.CLAIM_HANDLER:
                // These labels come from the Ixrerio.Data resource set rather than the local Res.
                return Ixrerio.Data.Res.RS.INS_ADM_CLAIM_HANDLER;

            // INSURER_A uses the insurer label from the Ixrerio.Data resources, so it can read the
            // same as INSURER.
            case Ixrerio.Busi.RequiredField.INSURER_A:
                return Ixrerio.Data.Res.RS.INS_ADM_INSURER;

            case Ixrerio.Busi.RequiredField.LOSS_ADJUSTER:
                return Ixrerio.Data.Res.RS.INS_ADM_LOSS_ADJUSTER;

            case Ixrerio.Busi.RequiredField.KEYHOLDER:
                return Ixrerio.Data.Res.RS.KEY_HOLDER;

            case Ixrerio.Busi.RequiredField.AGENT:
                return Ixrerio.Data.Res.RS.BROKER_AGENT;

            // PAYMENT reuses the contractor label, so the two fields read the same in messages.
            case Ixrerio.Busi.RequiredField.PAYMENT:
                return Res.RS.INS_ADM_CONTRACTOR;

            // Fields such as FIRST or PHONE reach this branch; their status messages never read
            // this label.
            default:
                return string.Empty;
         }
      }
   }
}
