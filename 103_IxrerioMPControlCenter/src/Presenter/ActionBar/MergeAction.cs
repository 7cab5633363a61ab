/*
 * Adds a Merge entry to the action bar and checks the selected project rows before opening a merge
 * wizard. When the entry is chosen, each check that fails shows one error message and stops: rows
 * of an unsupported project type, a mix of standard and FEMA flood projects, or labor minimums
 * that do not match the first row's. If every check passes, the rows become an array of
 * EstNameProfName entries inside a MergeInfo. That MergeInfo is wrapped in a MergeWizardModel and
 * MergeWizardPresenter, handed to ShowMergeWizardView, and then RefreshUI is invoked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys.Windows;
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjMerge;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Presenter.MergeWizard;
using Ixrerio.MP.Low.Presenter;
using LCMChoice = Ixrerio.Data.LCMChoice;
using Ixrerio.MP.ControlCenter.Model;        // ← this is where ProjectGridRow lives

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An action allowing to merge a project.
    /// If action possible, create the action item
    /// </summary>
    public class MergeAction : BaseActionBarAction
    {
        /// <summary>
        /// Show merge wizard view to the user
        /// </summary>
        public Action<MergeWizardPresenter> ShowMergeWizardView { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public MergeAction(
            ActionItemPresenter actionItemPresenter,
            IXm8State xm8State)
        {
            Init(actionItemPresenter, xm8State);
        }

        /// <summary>
        /// Creates the new action item
        /// </summary>
        /// <param name="actionItems">Action items</param>
        /// <returns>The created action item</returns>
        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            // Uses the SingleAction and MultiAction flags, with Key.M as the shortcut.
            return actionItems.CreateNewActionItem(
                Low.Model.ActionFlags.SingleAction | Low.Model.ActionFlags.MultiAction,
                "merge_type",
                RS.MERGE,
                ActionItemSelected,
                "mergeBtn",
                Key.M);
        }

        /// <summary>
        /// The Merge action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            // The base class multi-selection check is the only gate before the rows are read.
            if (!CanPerformMultiSelectionAction())
                return;

            // If GetSelectedItems is unset or returns null, the action ends without any message.
            var selectedRows = GetSelectedItems?.Invoke();
            if (selectedRows == null)
                return;

            int countEstimates = 0;
            int countFema = 0;
            foreach (var selectedRow in selectedRows)
            {
                // The first row of any other type stops the whole merge. The error text depends on
                // whether FEMA flood merging is available.
                if (selectedRow.ProjectType != ProjectType.Standard
                    && selectedRow.ProjectType != ProjectType.FemaFlood)
                {
                    if (Xm8State.IsAvailable(AvailableEnum.EstimatesAndFemaFloodsOnly))
                        ShowMessage?.Invoke(
                            MessageType.Error,
                            RS.MERGE_ONLY_ESTIMATES_AND_FEMAFLOODS(ApplicationData.GetApplicationForDisplay()),
                            null,
                            MessageBoxAutoId.ControlCenter_LocalProjectsView_FemaEstimateMergeError);
                    else
                        ShowMessage?.Invoke(
                            MessageType.Error,
                            RS.MERGE_ONLY_ESTIMATES(ApplicationData.GetApplicationForDisplay()),
                            null,
                            MessageBoxAutoId.ControlCenter_LocalProjectsView_MergeOnlyEstimatesList);
                    return;
                }

                // Rows of other types have already returned above, so each row adds one to exactly
                // one counter.
                switch (selectedRow.ProjectType)
                {
                    case ProjectType.Standard:
                        countEstimates++;
                        break;

                    case ProjectType.FemaFlood:
                        countFema++;
                        break;
                }
            }

            // For example, two Standard rows and one FemaFlood row give countEstimates = 2 and
            // countFema = 1, so the merge is refused.
            if (countEstimates > 0 && countFema > 0)
            {
                ShowMessage?.Invoke(
                    MessageType.Error,
                    RS.MERGE_ONLY_ON_PROJECTS_SAME_TYPE(ApplicationData.GetApplicationForDisplay()),
                    null,
                    MessageBoxAutoId.ControlCenter_LocalProjectsView_MergeOnlyEstimatesSameType);
                return;
            }

            if (selectedRows.Count > 0)
            {
                // The first row's labor minimum is the reference. Every row, including the first,
                // is checked against it, so one mismatch anywhere blocks the merge.
                LCMChoice lcm = selectedRows[0].LcmType;
                if (selectedRows.Any(project => !EstData.IsLaborMinimumValidForPaste(lcm, project.LcmType)))
                {
                    ShowMessage?.Invoke(
                        MessageType.Error,
                        RS.LCM_DIFFERENT_CANNOT_MERGE,
                        null,
                        MessageBoxAutoId.ControlCenter_LocalProjectsView_EstimatesCantBeMergedLaborDifferent);
                    return;
                }
            }
            else
            {
                // An empty selection ends here with no message.
                return;
            }

            // Because mixed selections were rejected above, MergeFema is true only when every
            // selected row is a FEMA flood project.
            var mergeInfo = new MergeInfo
            {
                MergeFema = countFema > 0
            };

            GetSelectedProjNamesAndProfileNames(selectedRows, out EstNameProfName[] estimates);

            if (estimates != null
                && estimates.Length > 0)
            {
                mergeInfo
                    .MergeEstimates
                    .AddRange(estimates);
            }

            var mergeWizard = new MergeWizardPresenter(new MergeWizardModel(this.Xm8State, mergeInfo));
            this.ShowMergeWizardView?.Invoke(mergeWizard);

            this.RefreshUI?.Invoke();
        }

        /// <summary>
        /// Get selected project names and profile names from selected rows
        /// </summary>
        /// <param name="selectedRows">Selected rows (array of projectGridRows)</param>
        /// <param name="estimates">OUT: Array with projNames and profileNames see <see cref="EstNameProfName"/></param>
        private void GetSelectedProjNamesAndProfileNames(List<ProjectGridRow> selectedRows, out EstNameProfName[] estimates)
        {
            // Stays null only when selectedRows is null; ActionItemSelected has already ruled that
            // out before calling.
            estimates = null;

            if (selectedRows != null)
            {
                estimates = new EstNameProfName[selectedRows.Count];

                for (int i = 0; i < selectedRows.Count; i++)
                {
                    ProjectGridRow row = selectedRows[i];
                    // The array is sized to the row count, so a null row leaves its slot null
                    // instead of shortening the array.
                    if (row != null)
                    {
                        // Each entry carries the row's project code, profile display text and
                        // profile code, in the same order as the selected rows.
                        estimates[i] = new EstNameProfName(row.ProjectCode, row.ProfileDisplay, row.ProfileCode);
                    }
                }
            }
        }
    }
}
