#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// This interface represents the data you would find
    /// in a <Line_Item_Totals.Fees> element
    /// </summary>
    public interface IRTFeesDoc
    {
        /// <summary>
        /// Total fee amount
        /// </summary>
        double Amount { get; set; }
    }
}
