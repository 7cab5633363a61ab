/*
 * Shows or hides the project preview from a toggle action item. A private flag holds the state,
 * and the item and the host's UpdateProjectPreviewVisibility delegate are both kept in step with
 * it.
 */
using System;
using System.Windows.Input;
using Jalterel.Core.Project;
using Ixrerio.Data.Res;
using Ixrerio.MP.Low.Model;
using Ixrerio.MP.Low.Presenter;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    public class ProjectPreviewAction : BaseActionBarAction
    {
        public Action<bool> UpdateProjectPreviewVisibility;

        private bool _isChecked;

        public ProjectPreviewAction(ActionItemPresenter actionItemPresenter)
        {
            // No state is passed, so Xm8State stays null, and nothing in this class reads it.
            this.Init(actionItemPresenter, null);
        }

        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            return actionItems.CreateNewActionItem(
                ActionFlags.SingleAction | ActionFlags.MultiAction | ActionFlags.PinnedAction,
                "remove_red_eye", RS.PROJECT_PREVIEW, ActionItemSelected, "previewBtn", Key.W, "visibility_off");
        }

        public override void ActionItemSelected()
        {
            if (!(CanPerformMultiSelectionAction() || CanPerformSingleSelectionAction()))
            {
                return;
            }

            // Each valid click flips _isChecked, which leads both the item and the host. The cast
            // requires that CreateNewActionItem returned a ToggleActionItem, and the item is
            // written only when its value differs.
            _isChecked = !_isChecked;

            ToggleActionItem toggleActionItem = (ToggleActionItem)Item;
            if (toggleActionItem.IsToggled != _isChecked)
            {
                toggleActionItem.IsToggled = _isChecked;
            }

            UpdateProjectPreviewVisibility?.Invoke(_isChecked);
        }
    }
}
