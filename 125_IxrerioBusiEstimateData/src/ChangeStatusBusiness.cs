/*
 * Drives a status change on an estimate: it clears referrals, applies the rules for the target
 * status, saves through the host-supplied SaveAsync hook, then flags the estimate changed and runs
 * onComplete. Subclasses supply the confirmation steps as callback methods, so each branch
 * continues inside nested callbacks. A branch that declines, returns early, or meets a status the
 * switch does not handle never saves and never calls onComplete.
 */
using System;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.EstimateData
{
    /// <summary>
    /// UI functions that the Busi Object Needs
    /// </summary>
    public abstract class ChangeStatusBusiness
    {
        /// <summary>
        /// Host-supplied save routine that takes a continuation; SaveEstimate passes it to
        /// SysAction.RunAction together with the callback to run afterwards.
        /// </summary>
        public Action<Action> SaveAsync;

        protected Action<string, Action<bool>> AskYesAndNoQuestion;

        protected ChangeStatusBusiness(EstData estimateData)
        {
            EstimateData = estimateData;

        }

        public void ChangeStatusAsync(ProjectStatus status, Action onComplete)
        {
            // Referrals are cleared for every request, including an assigned Pended request that
            // returns without doing anything else.
            if (EstimateData.Referrals != null)
                EstimateData.Referrals.Clear();
            // The lambdas capture this variable. Only waitingAssignment and Pended set it to true,
            // so the InProgress and Completed branches reach FinishChangingStatus with false.
            bool changed = false;
            switch (status)
            {
                case ProjectStatus.waitingAssignment:
                    SetEstimateStatus(status);
                    changed = true;
                    SaveEstimate(() => FinishChangingStatus(changed, status, onComplete));
                    break;
                case ProjectStatus.InProgress:
                    // The status and LastInProgressDate change only if the subclass reports true;
                    // on false, nothing is saved and onComplete is not called.
                    StatusChanged(
                        EstimateData.Info.Status, ProjectStatus.InProgress,
                        delegate(bool wasChanged)
                        {
                            if (wasChanged)
                            {
                                EstimateData.Info.Status = ProjectStatus.InProgress;
                                EstimateData.LastInProgressDate = new XWDateTime(true);
                                SaveEstimate(() => FinishChangingStatus(changed, status, onComplete));
                            }
                            return;
                        });
                    break;

                case ProjectStatus.Pended:
                    if (EstimateData.Info.IsAsgn)
                    {//cannot be done  for assigned estimates
                        return;
                    }
                    EstimateData.Info.Status = ProjectStatus.Pended;
                    changed = true;
                    SaveEstimate(() => FinishChangingStatus(changed, status, onComplete));
                    break;
                case ProjectStatus.Completed:
                    // The Completed branch never sets Info.Status itself. It continues only if the
                    // questions are accepted, and it stops without saving when CompleteEstimate
                    // reports a change while IsForceClose is set.
                    AskQuestionsBeforeCompletion(delegate(bool continueProcessing)
                    {
                        if (continueProcessing)
                            CompleteEstimate(delegate(bool wasChanged)

                            {

                                if (wasChanged && IsForceClose)
                                    return;
                                SaveEstimate(() => FinishChangingStatus(changed, status, onComplete));
                            });

                    });
                    break;
            }
        }

        /// <summary>
        /// Example: a Pended change arrives with changed true, so Changed is set; a Completed
        /// change never sets Changed here, whatever the flag says.
        /// </summary>
        void FinishChangingStatus(bool changed, ProjectStatus status, [NotNull] Action onComplete)
        {
            if (changed && status != ProjectStatus.Completed)
                EstimateData.Changed = true;
            onComplete.Invoke();
        }

        public void SetEstimateStatus(ProjectStatus statusToSet)
        {
            EstimateData.Info.Status = statusToSet;
        }

        public void SaveEstimate(Action saveComplete)
        {
            SysAction.RunAction(SaveAsync, () => saveComplete.Invoke());
        }

        public abstract void AskQuestionsBeforeCompletion(Action<bool> continueProcessing);
        public abstract void CompleteEstimate(Action<bool> wasChanged);
        protected abstract void StatusChanged(ProjectStatus oldStatus, ProjectStatus newStatus, Action<bool> onComplete);

        protected EstData EstimateData { get; set; }
        /// <summary>
        /// Consulted only in the Completed branch, after CompleteEstimate reports a change.
        /// </summary>
        internal bool IsForceClose { get; set; }
    }


}
