/*
 * Totals advance payments for a set of coverage IDs. Each payment that is not voided and is of
 * type Replacement adds the sum of its distributions whose CoverageID is in the list. That sum is
 * rounded to two places for each payment, and the grand total is rounded again.
 */
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTPaymentsDocExtensions
    {
        internal static double GetAmountFromPaymentDists(IList<int> covIDList, IPTPaymentDoc payment)
        {
            var amount = 0.0;
            foreach (var dist in payment.PTPaymentDists.Items)
            {
                // Distributions for coverages not in the list are skipped, so an empty list gives
                // 0.
                if (covIDList.Contains(dist.CoverageID))
                {
                    amount += dist.Amount;
                }
            }
            return SysMath.Round(amount,2);
        }

        public static double GetAdvancedPaymentsTotal(this IPTPaymentsDoc doc, IList<int> covIDList)
        {
            var amount = 0.0;
            foreach (var payment in doc.Items)
            {
                if (!payment.Voided && payment.PaymentType == PTPaymentDoc.PTPaymentType.Replacement)
                {
                    amount += GetAmountFromPaymentDists(covIDList, payment);
                }
            }
            return SysMath.Round(amount,2);
        }
    }
}
