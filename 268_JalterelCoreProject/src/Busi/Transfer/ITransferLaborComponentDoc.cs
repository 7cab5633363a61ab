/*
 * Extends a transfer component with labor-only data: homeowner and BSC flags, labor efficiency and
 * burden taxes.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public interface ITransferLaborComponentDoc : ITransferComponentDoc
    {
        bool IsHomeowner { get; set; }
        bool BSCApplies { get; set; }
        bool BSCAppliesUserAnswer { get; set; }
        bool BSCQtyModified { get; set; }
        LaborEfficienciesType LaborEfficiency { get; set; }
        /// <summary>
        /// BurdenTaxes is get-only; edit the returned doc instead of replacing it.
        /// </summary>
        IBurdenTaxesDoc BurdenTaxes { get; }
    }
}
