using System;
using Core.Busi;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Jalterel.Core.Collections;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using System.Windows.Input;

namespace Ixrerio.MP.ControlCenter.Presenter.ActionBar
{
    /// <summary>
    /// An Action allowing to send an estimate to Cloud
    /// </summary>
    public class SendToCloudAction : BaseActionBarAction
    {
        /// <summary>
        /// Call when user clicks on send to cloud button
        /// </summary>
        public Action SendToCloudHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="SendToCloudAction"/> class.
        /// </summary>
        /// <param name="actionItemPresenter">Action items management</param>
        /// <param name="xm8State">Application state</param>
        public SendToCloudAction(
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
            return actionItems.CreateNewActionItem(
                Low.Model.ActionFlags.SingleAction | Low.Model.ActionFlags.Unique | Low.Model.ActionFlags.MultiAction,
                "cloud_upload",
                RS.SEND_TO_CLOUD,
                ActionItemSelected,
                "sendToCloudBtn",
                Key.U);
        }

        /// <summary>
        /// The Send to cloud action item is selected
        /// </summary>
        public override void ActionItemSelected()
        {
            // Either a single or a multiple selection is accepted; the handler itself works out
            // what to send.
            if (!CanPerformSingleSelectionAction() && !CanPerformMultiSelectionAction())
                return;

            SendToCloudHandler?.Invoke();
        }
    }
}
