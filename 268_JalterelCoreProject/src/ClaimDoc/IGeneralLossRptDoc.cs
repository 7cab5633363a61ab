using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ClaimDoc
{
    /// <summary>
    /// Top of the general loss report. Recommend, Statement and NewEnclosures are read-only
    /// references, and only ReportUpdated is written directly.
    /// </summary>
    public interface IGeneralLossRptDoc
    {
        /// <summary>
        /// Sets whether the report has been updated since it was first created.
        /// </summary>
        bool ReportUpdated { set; }

        /// <summary>
        /// Retrieve a reference to the recomended report's information. 
        /// </summary>
        IGLRecommendDoc Recommend { get; }

        /// <summary>
        /// Retrieve a reference to the general report's statement. 
        /// </summary>
        IGLStatementDoc Statement { get; }

        /// <summary>
        /// Retrieve a reference to the general report's enclosures. 
        /// </summary>
        IGREnclosuresDoc NewEnclosures { get; }
    }
}
