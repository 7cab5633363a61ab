/*
 * Base class for the project-grid action-bar actions. A subclass calls Init from its constructor,
 * which stores the presenter and state and then builds the ActionItem through the subclass's
 * CreateActionItem. The host wires the public delegates afterwards. The selection checks call
 * GetSelectedItems each time they run, so they always see the current grid selection. GetEstData
 * loads an estimate document synchronously from the state's tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.Windows;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Windows;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public abstract class BaseActionBarAction : NotifyingData
    {
        protected abstract ActionItem CreateActionItem(ActionItemPresenter actionItems);

        public abstract void ActionItemSelected();

        // Passed In:
        public Func<List<ProjectGridRow>> GetSelectedItems;
        public Action<string> ShowSnackbar;
        public Action<MessageType, string, MessageBoxInfo, MessageBoxAutoId> ShowMessage;
        public Action RefreshUI;

        public ActionItem Item { get; set; }

        protected IXm8State Xm8State { get; set; }

        protected ActionItemPresenter ActionItemPres { get; set; }

        protected void Init(ActionItemPresenter actionItemPresenter, IXm8State xm8State)
        {
            ActionItemPres = actionItemPresenter;
            Xm8State = xm8State;
            // This runs last so that CreateActionItem can already use ActionItemPres and Xm8State.
            // Item is what the selection checks look for in ActiveActionItems.
            Item = this.CreateActionItem(actionItemPresenter);
        }

        public virtual void UpdateVisibility()
        {
        }

        protected virtual bool IsAllowed()
        {
            return true;
        }

        protected bool CanPerformSingleSelectionAction()
        {
            // A missing GetSelectedItems delegate counts as an empty selection, so the check
            // returns false instead of throwing.
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke() ?? new List<ProjectGridRow>();
            return ActionItemPres.ItemCollections.ActiveActionItems.Contains(Item) &&
                   selectedProjects.Count == 1 && selectedProjects[0] != null;
        }

        protected bool CanPerformMultiSelectionAction()
        {
            List<ProjectGridRow> selectedProjects = GetSelectedItems?.Invoke() ?? new List<ProjectGridRow>();
            // This needs two or more rows, while the single check needs exactly one, so the two
            // checks can never both be true.
            if (ActionItemPres.ItemCollections.ActiveActionItems.Contains(Item) && selectedProjects.Count > 1)
            {
                return selectedProjects.All(proj => proj != null);
            }

            return false;
        }

        protected EstData GetEstData(string profileCode, string projectCode)
        {
            IEstimate estimate = Xm8State.Xm8Tables.Estimate;
            EstData estData = new EstData(Xm8State);
            // The out result of SelectDoc is discarded, so a failed load still returns the new
            // EstData.
            estimate.SelectDoc(profileCode, projectCode, estData.EstimateDoc, true, out _);
            return estData;
        }
    }
}
