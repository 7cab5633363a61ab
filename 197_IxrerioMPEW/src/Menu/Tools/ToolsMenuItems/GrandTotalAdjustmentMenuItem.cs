using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Proj.ViewModel;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to add a grand total adjustment
    /// </summary>
    public class GrandTotalAdjustmentMenuItem : MenuItem
    {
        /// <summary>
        /// Key of the localized header; the same text is set directly from the resource set in the
        /// constructor.
        /// </summary>
        private const string ResourceKey = "GRAND_TOTAL_ADJUSTMENT";
        private const string AutomationId = "GrandTotalAdjustmentMenuItem";
        private readonly ToolsParameters _toolsParameters;

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // A new view model is built on every call, so no adjustment state is carried between
            // openings of this item.
            return new GrandTotalAdjustmentViewModel(((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).EstData);
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor for <see cref="GrandTotalAdjustmentMenuItem"/>
        /// </summary>
        public GrandTotalAdjustmentMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.GrandTotalAdjustment,
                                 initType: MenuItemInitType.InitOnce))
        {
            // Assigned before the click action is wired, since the lambda reads this field
            // whenever a click fires.
            _toolsParameters = toolsParameters;
            OverrideClickEventAction = (menuItem) =>
            {
                // When no launch delegate is supplied, the click does nothing; the menu item
                // itself is passed so the handler can reach its data.
                _toolsParameters.LaunchGrandTotalAdjustment?.Invoke(menuItem as GrandTotalAdjustmentMenuItem);
            };
            // Makes the item its own click parameter, which the action above casts back to this
            // type.
            OverrideClickParameter = this;
            HeaderTitle = Data.Res.RS.GRAND_TOTAL_ADJUSTMENT;
        }
    }
}
