/*
 * Duplicates the one selected project through the shared EstimateManager and refreshes the UI once
 * a new project code comes back. Before that it checks the selection, the CL_DUP availability flag
 * and whether the estimate is locked for modification. It shows an error and stops at the first
 * check that fails. The duplication is asynchronous, and ProjectDuplicateFinished is its callback.
 */
using System.Windows.Input;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.ControlCenter.Model;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public class DuplicateAction : BaseActionBarAction
    {
        public DuplicateAction(ActionItemPresenter actionItemPresenter, IXm8State xm8State)
        {
            this.Init(actionItemPresenter, xm8State);
        }

        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            // The item carries SingleAction but not MultiAction, which matches the
            // single-selection check in ActionItemSelected.
            return actionItems.CreateNewActionItem(ActionFlags.SingleAction | ActionFlags.PinnedAction,
                "content_copy", RS.GRP_DUP, ActionItemSelected, "duplicateBtn", Key.C);
        }

        public override void ActionItemSelected()
        {
            if (!CanPerformSingleSelectionAction())
            {
                return;
            }

            // Normally, you would see this item greyed out and this would never get called, but just in case
            if (Xm8State.IsAvailable(AvailableEnum.CL_DUP))
            {
                ShowMessage?.Invoke(MessageType.Error, RS.IXRERIO_INSUF_PRIV,
                    null, MessageBoxAutoId.ControlCenter_LocalProjectsView_InsufficientPrivilegesDuplicateEstimate);
                return;
            }

            // CanPerformSingleSelectionAction has just confirmed exactly one non-null row, so
            // index 0 exists. The selection is fetched again rather than reused.
            ProjectGridRow selected = GetSelectedItems.Invoke()[0];
            // A project holding a Modify lock is not duplicated, and a warning is shown instead.
            if (Xm8State.Xm8Tables.Estimate.IsLocked(selected.ProfileCode, selected.ProjectCode, Core.Interface.ITables.LockTypeEnum.Modify))
            {
                ShowMessage?.Invoke(MessageType.Error, RS.PROJECT_DUPLICATION_WARNING,
                    null, MessageBoxAutoId.ControlCenter_LocalProjectsView_EstimateOpenCantDuplicate);
                return;
            }

            // Without an EstimateManager nothing happens, and no message is shown.
            if (ControlCenterSingleton.Instance.EstimateManager != null)
            {
                var profile = selected.ProfileCode;
                var project = selected.ProjectCode;
                ControlCenterSingleton.Instance.EstimateManager.DuplicateProjectAsync(profile, project,
                    ProjectDuplicateFinished);
            }
        }

        /// <summary>
        /// This refreshes the UI only when a new project code is returned, whatever success says.
        /// The profile code, project type and valuation type are not used.
        /// </summary>
        private void ProjectDuplicateFinished(bool success, string newProfileCode, string newProjectCode,
            Jalterel.Core.Project.ProjectType projType, Jalterel.Core.Project.ValuationType valType)
        {
            if (newProjectCode != null)
            {
                this.RefreshUI?.Invoke();
            }
        }
    }
}
