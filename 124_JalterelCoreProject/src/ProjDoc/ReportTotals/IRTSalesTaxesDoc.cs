#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// This interface represents the data you would find
    /// in a <Line_Item_Totals.Sales_Tax> element
    /// </summary>
    public interface IRTSalesTaxesDoc
    {
        /// <summary>
        /// The total amount of all sales taxes charged (if any)
        /// </summary>
        double Total { get; set; }

        /// <summary>
        /// The amount of sales taxes that are computed on the sum
        /// of the amounts in addon 1
        /// </summary>
        double OnAddon1 { get; set; }

        /// <summary>
        /// The amount of sales taxes that are computed on the sum
        /// of the amounts in addon 2
        /// </summary>
        double OnAddon2 { get; set; }
    }
}
