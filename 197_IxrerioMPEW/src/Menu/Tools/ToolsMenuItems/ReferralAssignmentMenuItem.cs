using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to launch a referral assignment
    /// </summary>
    public class ReferralAssignmentMenuItem : MenuItem
    {
        private const string ResourceKey = "REFERRAL_ASSIGNMENT";
        private const string AutomationId = "ReferralAssignmentMenuItem";
        private readonly ToolsParameters _toolsParameters;

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // Asks the presenter for a referral presenter on every call, with nothing cached here;
            // the cast throws if the presenter is of another type.
            return ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).CreateReferralPresenter();
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor for <see cref="ReferralAssignmentMenuItem"/>
        /// </summary>
        public ReferralAssignmentMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.ReferralAssignment,
                                 initType: MenuItemInitType.InitOnce))
        {
            // Must be set before the click action runs, because the lambda reads it at click time.
            _toolsParameters = toolsParameters;
            OverrideClickEventAction = (menuItem) =>
            {
                // With no launch delegate, clicking does nothing; the item is passed through so
                // the handler knows which item raised it.
                _toolsParameters.LaunchReferralAssignment?.Invoke(menuItem as ReferralAssignmentMenuItem);
            };
            // The click parameter is this item, which the action above casts back to
            // ReferralAssignmentMenuItem.
            OverrideClickParameter = this;
            HeaderTitle = Data.Res.RS.REFERRAL_ASSIGNMENT;
        }
    }
}
