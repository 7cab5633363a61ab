using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Paymet Tracker menu item
    /// </summary>
    public class PaymentTrackerMenuItem : Low.Menu.MenuItem
    {
        /// <summary>
        /// resource key
        /// </summary>
        private const string ResourceKey = "PAYMENT_TRACKER";

        /// <summary>
        /// AutomationId
        /// </summary>
        private const string AutomationId = "PaymentTrackerMenuItem";

        /// <summary>
        /// toolparameters
        /// </summary>
        private readonly ToolsParameters _toolsParameters;

        /// <summary>
        /// Get the datacontext for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // Not cached: the presenter's current tools presenter is read on every call.
            return ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).PaymentTrackerFormToolsPresenter;
        }

        /// <summary>
        /// Initialize menu
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public PaymentTrackerMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(
                automationId: AutomationId,
                resourceKey: ResourceKey,
                type: MenuItemType.PaymentTracker,
                initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParameters;
            HeaderTitle = Data.Res.RS.PAYMENT_TRACKER;
            // Caching is turned off so the view is not reused between visits and reflects the
            // presenter returned at that time.
            AllowCaching = false;
        }
    }
}
