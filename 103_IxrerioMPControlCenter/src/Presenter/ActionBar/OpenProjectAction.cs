using System;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.Data.Res;
using System.Windows.Input;
using Ixrerio.MP.ControlCenter.Model;
namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An action allowing to open a project.
    /// If action possible, create the action item
    /// </summary>
    public class OpenProjectAction : BaseActionBarAction
    {
        /// <summary>
        /// Delegate to open selected project in control center
        /// </summary>
        public Action<ProjectGridRow> OpenProject;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenProjectAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        public OpenProjectAction(
            ActionItemPresenter actionItemPresenter)
        {
            Init(actionItemPresenter, null);
        }

        /// <summary>
        /// Creates the new action item
        /// </summary>
        /// <param name="actionItems">Action items</param>
        /// <returns>The created action item</returns>
        protected override ActionItem CreateActionItem(ActionItemPresenter actionItems)
        {
            return actionItems.CreateNewActionItem(
                Low.Model.ActionFlags.SingleAction | Low.Model.ActionFlags.Unique,
                "mode_edit",
                RS.EDIT1,
                ActionItemSelected,
                "editBtn",
                Key.O);
        }

        /// <summary>
        /// The open action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            // Open is allowed only for a single selection; the count check below guards against
            // the list not matching that.
            if (!CanPerformSingleSelectionAction())
                return;

            var selectedRows = GetSelectedItems?.Invoke();
            if (selectedRows != null && selectedRows.Count == 1)
            {
                OpenProject?.Invoke(selectedRows[0]);
            }
        }
    }
}
