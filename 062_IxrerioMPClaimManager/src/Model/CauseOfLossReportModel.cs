using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Model
{
    /// <summary>
    /// Contains CauseOfLossReport data used to populate the cause of loss report user interface
    /// </summary>
    public class CauseOfLossReportModel : ClaimManagerModel
    {
        /// <summary>
        /// Read on every access rather than cached, so it always reflects the claim's current
        /// CauseOfLoss document.
        /// </summary>
        [NotNull]
        public Ixrerio.Data.ClaimDoc.CauseOfLossDoc CauseLossDoc => ((ProjectDoc)EstData).ClaimInfo.CauseOfLoss;

        /// <summary>
        /// The name of the template
        /// </summary>
        public override string Template
        {
            // Template key for the cause of loss report.
            get { return "CAUSE_OF_LOSS"; }
        }

        /// <summary>
        /// Creates a new CauseOfLossReportModel from a file name or an estimate object.
        /// </summary>
        /// <param name="estimateData">Data container of estimate</param>
        public CauseOfLossReportModel( [NotNull] EstData estimateData )
            : base( estimateData )
        {
            // FirstTime is true when the cause of loss report has not yet been run for this claim;
            // the cast requires a ProjectDoc.
            FirstTime = ! ((ProjectDoc)EstData).ClaimInfo.HasCauseOfLossRun();
        }
    }
}
