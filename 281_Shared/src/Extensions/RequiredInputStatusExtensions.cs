/*
 * Maps each required-input status to the text that RequiredFieldStatusExtensions inserts into its
 * messages as the status part. Each handled value has one Res.RS string, and OK maps to the
 * general OK label. Any value without a case yields an empty string, which leaves the status slot
 * of those messages blank.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;

namespace Shared.Extensions
{
   public static class RequiredInputStatusExtensions
   {
      public static string DisplayString(this Ixrerio.Busi.EstimateData.RequiredInputStatus status)
      {
         switch (status)
         {
            case Ixrerio.Busi.EstimateData.RequiredInputStatus.EMPTY:
                return Res.RS.IDS_INPUT_STATUS_EMPTY;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_EMPTY:
                return Res.RS.IDS_INPUT_STATUS_CU_EMPTY;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.INCOMPLETE:
                return Res.RS.IDS_INPUT_STATUS_INCOMPLETE;

            // Besides giving this text, OP_INCOMPLETE_ADDRESS makes contact fields use the
            // IDS_REQ_CONTACT template in RequiredFieldStatusExtensions.
            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_INCOMPLETE_ADDRESS:
                return Res.RS.IDS_INPUT_STATUS_INCOMPLETE_ADDRESS;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.INVALID:
                return Res.RS.IDS_INPUT_STATUS_INVALID;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.NOT_FOUND:
                return Res.RS.IDS_INPUT_STATUS_NOT_FOUND;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_OUT_OF_SEQ:
                return Res.RS.IDS_INPUT_STATUS_OUT_OF_SEQ;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.FUTURE:
                return Res.RS.IDS_INPUT_STATUS_FUTURE_DATE;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.SA_EMPTY:
                return Res.RS.IDS_INPUT_STATUS_SA_EMPTY;

            // OP_TIME_MISSING likewise switches the date fields there to the time template, so
            // this text is shown inside that template.
            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_TIME_MISSING:
                return Res.RS.IDS_INPUT_STATUS_TIME_EMPTY;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_UNANS:
                return Res.RS.IDS_INPUT_STATUS_UNANSWERED;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OK:
                return Res.RS.OK;

            case Ixrerio.Busi.EstimateData.RequiredInputStatus.OP_OVER_10:
                return Res.RS.IDS_INPUT_STATUS_DATE_OVER_TEN_YEARS_OLD;

            default:
                return string.Empty;
         }
      }
   }
}
