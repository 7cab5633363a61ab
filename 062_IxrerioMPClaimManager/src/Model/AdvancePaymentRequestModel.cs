/*
 * Claim report model that reuses ClaimReportsModel's admin-flag handling and only supplies its
 * fixed template key, ADVANCE_PAYMENT_REQUEST.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AdvancePaymentRequestModel : ClaimReportsModel
    {
        public AdvancePaymentRequestModel([NotNull] Busi.EstimateData.EstData estData)
            : base(estData)
        {
        }
        public override string Template
        {
            get { return "ADVANCE_PAYMENT_REQUEST"; }
        }
    }
}   // End of namespace Ixrerio.MP.ClaimManager.Model
