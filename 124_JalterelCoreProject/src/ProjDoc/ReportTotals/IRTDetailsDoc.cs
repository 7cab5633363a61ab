#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// Detail section of the report totals: per-category amounts and their overall total.
    /// </summary>
    public interface IRTDetailsDoc
    {
        /// <summary>
        /// This object gives access to the categories totals
        /// </summary>
        IRTCategoriesDoc Categories { get; }

        /// <summary>
        /// Total amounts of all categories in the assignment
        /// </summary>
        double Total { get; set; }
    }
}
