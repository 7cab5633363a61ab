/*
 * The general loss report's sections, all read-only. It holds both Enclosures and NewEnclosures,
 * which are two different enclosure types, plus a ReportUpdated flag.
 */
namespace Jalterel.Core.Project.ClaimDoc
{
    public interface IGeneralLossRptDoc
    {
        IGLAdminDoc Admin { get; }
        IGLCoverageDoc Coverage { get; }
        IEnclosuresDoc Enclosures { get; }
        IGLNotesDoc Notes { get; }
        IGLRecommendDoc Recommend { get; }
        IGLStatementDoc Statement { get; }
        IGREnclosuresDoc NewEnclosures { get; }
        bool ReportUpdated { get; set; }
    }
}
