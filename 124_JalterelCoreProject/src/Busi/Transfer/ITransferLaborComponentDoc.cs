/*
 * Extends the transferred component record with labor-only data: homeowner and BSC flags, a labor
 * efficiency value and a read-only burden-taxes document.
 */
using Jalterel.Core.Pricelist;
using IBurdenTaxesDoc = Jalterel.Core.Project.ProjDoc.IBurdenTaxesDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferLaborComponentDoc : ITransferComponentDoc
    {
        bool                          IsHomeowner { get; set; }
        bool                          BSCApplies { get; set; }
        bool                          BSCAppliesUserAnswer { get; set; }
        bool                          BSCQtyModified { get; set; }
        LaborEfficienciesType         LaborEfficiency { get; set; }
        /// <summary>
        /// Get-only, so burden taxes are edited through the returned document rather than replaced.
        /// </summary>
        IBurdenTaxesDoc               BurdenTaxes { get; }

    } // ITransferLaborComponentDoc
} // namespace
