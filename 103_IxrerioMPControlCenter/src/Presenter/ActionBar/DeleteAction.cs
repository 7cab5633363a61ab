/*
 * Deletes one or more selected projects. Visibility and click both require a valid selection, but
 * the deletion itself is left to the host's PerformDelete.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Jalterel.Core.Project;
using Ixrerio.Busi.Windows;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public class DeleteAction : BaseActionBarAction
    {
        public Action PerformDelete;

        public DeleteAction(ActionItemPresenter actionItemPresenter, IXm8State xm8State)
        {
            this.Init(actionItemPresenter, xm8State);
        }

        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            return actionItems.CreateNewActionItem(ActionFlags.SingleAction | ActionFlags.MultiAction,
                "delete", RS.DIM_UI_DELETE, ActionItemSelected, "deleteBtn", Key.Delete);
        }

        public override void UpdateVisibility()
        {
            // The item is shown only for a valid single or multi selection where at least one row
            // is not a memo. For example, three memo rows hide it, while one memo and one other
            // row show it.
            Item.IsVisible = (CanPerformSingleSelectionAction() || CanPerformMultiSelectionAction()) &&
                             GetSelectedItems.Invoke()
                                 .Any(item => item.Status != ProjectStatus.psMemo);
        }

        public override void ActionItemSelected()
        {
            // The click checks the selection again and also requires an EstimateManager. The memo
            // rule from UpdateVisibility is not checked again here.
            if (!(CanPerformSingleSelectionAction() || CanPerformMultiSelectionAction()) ||
                ControlCenterSingleton.Instance.EstimateManager == null)
            {
                return;
            }

            PerformDelete?.Invoke();
        }
    }
}
