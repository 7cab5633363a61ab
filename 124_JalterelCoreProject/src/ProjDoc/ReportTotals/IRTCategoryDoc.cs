#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// This interface represents the data you would find
    /// in a <Category> element. We saved time by making this
    /// class derive from IRTItemAmts.
    /// </summary>
    public interface IRTCategoryDoc : IRTItemAmts
    {
        /// <summary>
        /// The category code (e.g. "CPT")
        /// </summary>
        string Code { get; set; }
    }
}
