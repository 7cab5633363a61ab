/*
 * Tools menu item for work orders. A click is handed to ToolsParameters.LaunchWorkOrder with this
 * item as the argument. GetDataContext builds a fresh WorkOrderSLPresenter over a WorkOrderSLModel
 * made with SL_NONE flags and the estimate writer's EDPL.
 */
using Core.MP.Model;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.MP.WorkOrder.Presenter;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to open the work order
    /// </summary>
    public class WorkOrderMenuItem : Low.Menu.MenuItem
    {
        private const string ResourceKey = "GLOBAL_WORKORDER";
        private const string AutomationId = "WorkOrderMenuItem";
        /// <summary>
        /// Supplies both the presenter that the data context reads and the launch callback that the
        /// click uses.
        /// </summary>
        private readonly ToolsParameters _toolsParameters;

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // Nothing is kept between calls: each call creates a new presenter and model. The cast
            // throws if EstWriterPresenter is not an EstimateWriterPresenter.
            return new WorkOrderSLPresenter(new WorkOrderSLModel(SmartListModel.SLFlags.SL_NONE,
                ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).EDPL));
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor for <see cref="WorkOrderMenuItem"/>
        /// </summary>
        public WorkOrderMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.WorkOrder,
                                 initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParameters;
            OverrideClickEventAction = (menuItem) =>
            {
                // The as cast yields null for a parameter of another type, and the
                // null-conditional call does nothing when LaunchWorkOrder is not set.
                _toolsParameters.LaunchWorkOrder?.Invoke(menuItem as WorkOrderMenuItem);
            };
            // Makes this item the click parameter, which the action above casts back to
            // WorkOrderMenuItem.
            OverrideClickParameter = this;
            HeaderTitle = Data.Res.RS.GLOBAL_WORKORDER;
        }
    }
}
