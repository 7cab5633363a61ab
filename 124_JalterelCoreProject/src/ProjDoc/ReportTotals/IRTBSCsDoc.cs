#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// Totals for BSCs in the report.
    /// </summary>
    public interface IRTBSCsDoc
    {
        /// <summary>
        /// The sum of all BSCs in the assignment (which is expected to be zero almost all the time)
        /// </summary>
        double Total { get; set; }
    }
}
