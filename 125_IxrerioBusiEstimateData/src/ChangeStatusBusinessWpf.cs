/*
 * Answers every hook of ChangeStatusBusiness at once and asks no questions. Completion proceeds,
 * CompleteEstimate reports no change, and StatusChanged approves. With this subclass, a Completed
 * request therefore always reaches the save, and an InProgress request always applies the status
 * and date.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// UI functions that the Busi Object Needs
    /// </summary>
    public class ChangeStatusBusinessWpf : ChangeStatusBusiness
    {
        public ChangeStatusBusinessWpf(EstData estimateData) : base(estimateData)
        {

        }

        public override void AskQuestionsBeforeCompletion(System.Action<bool> continueProcessing)
        {
            continueProcessing.Invoke(true);
        }

        public override void CompleteEstimate(System.Action<bool> wasChanged)
        {
            // Reporting false skips the force-close check in the base class, so the save runs
            // every time.
            wasChanged.Invoke(false);
        }

        protected override void StatusChanged(ProjectStatus oldStatus, ProjectStatus newStatus, System.Action<bool> onComplete)
        {
            onComplete.Invoke(true);
        }
    }
}
