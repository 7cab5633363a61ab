using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.PaymentTracker;

namespace Jalterel.Core.Report.PaymentTracker
{
    public static class PTComplete
    {
        /// <summary>
        /// Regenerates the Payment Tracker data when needed. A tracker that was never generated is only
        /// generated for estimates with multiple contractors or the flood profile.
        /// </summary>
        /// <param name="estData">EstData instance</param>
        /// <returns>true if the payment tracker was updated.</returns>
        public static bool UpdatePaymentTrackerIfNeeded(EstDataBase estData)
        {
            if (!estData.GetGeneralDataProvider().IsAvailable(Jalterel.Core.Project.AvailableEnum.PaymentTracker) || estData.IsReadOnly())
            {
                return false;
            }
            // Both branches run only when the tracker feature is available and the estimate is
            // writable.
            var ptInfo = new PTInfo(estData);
            if (!ptInfo.PaymentTracker.LastGenerated.HasValue)
            {
                var multipleContractors = estData.GetGeneralDataProvider().IsAvailable(Jalterel.Core.Project.AvailableEnum.MultipleContractors);
                // Profile code "72" is treated as flood here.
                var flood = ((Jalterel.Core.Project.IProjectDoc)estData.Estimate).Info.ProfileCode == "72";
                if (!multipleContractors && !flood)
                {
                    return false;
                }
            }

            // The objects-updated flag is ignored. Only the return value of
            // GenerateDataIfNecessary is passed on.
            bool obUpdated = false;
            return ptInfo.GenerateDataIfNecessary(true, out obUpdated);
        }
    }
}
