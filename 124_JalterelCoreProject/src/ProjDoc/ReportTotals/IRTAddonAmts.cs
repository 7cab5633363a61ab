#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// This interface represents the data stored in the <Addon1> and <Addon2> elements
    /// </summary>
    public interface IRTAddonAmts
    {
        /// <summary>
        /// The total amount of the addon
        /// </summary>
        double Total { get; set; }

        /// <summary>
        /// The amount of the addon that is computed on the items in the assignment
        /// </summary>
        double OnItems { get; set; }

        /// <summary>
        /// The amount of the addon that is computed on the permit value
        /// </summary>
        double OnPermit { get; set; }

        /// <summary>
        /// The amount of the addon that is computed on the fees
        /// </summary>
        double OnFees { get; set; }

        /// <summary>
        /// The amount of the addon that is computed on BSCs (ultimately this value will typically be ZERO)
        /// </summary>
        double OnBSC { get; set; }

        /// <summary>
        /// The amount of the addon that is computed on sales taxes
        /// </summary>
        double OnTaxes { get; set; }
    }
}
