using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// One loss of use expense on a payment, identified by its subcoverage and expense type
    /// together.
    /// </summary>
    public interface IPTPaymentLossOfUseDoc
    {
        /// <summary>
        /// The loss of use subcoverage this expense is under
        /// </summary>
        LossOfUseCoverageType LossOfUseCoverage { get; set; }
        
        /// <summary>
        /// Which expense this is
        /// </summary>
        LossOfUseExpenseType Expense { get; set; }
        
        /// <summary>
        /// The amount for this expense
        /// </summary>
        double Amount { get; set; }

    }
}
