using System.Windows;
using Ixrerio.MP.Proj.Presenter.VendorExport;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// vendor exchange menu item
    /// </summary>
    public class VendorExchangeMenuItem : Low.Menu.MenuItem
    {
        /// <summary>
        /// resource key
        /// </summary>
        private const string ResourceKey = "VENDOR_EXCHANGE";

        /// <summary> 
        /// AutomationId 
        /// </summary>
        private const string AutomationId = "VendorExchangeMenuItem";

        /// <summary>
        /// toolparameters
        /// </summary>
        private readonly ToolsParameters _toolsParameters;
        /// <summary>
        /// Holds the export presenter once it has been read, so later visits reuse it.
        /// </summary>
        private VendorExportPresenter _presenter;

        /// <summary>
        /// Get the datacontext for the menu item
        /// </summary>
        public override object GetDataContext()
        {
#if false // no part holds the presenter's VendorCommand, and 136 binds none; what it did before the pane is read is unknown.
            ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).VendorCommand.Execute(null);
            // The vendor command runs on every call, even when the presenter is already cached; it
            // runs before the first read, so that read sees any state the command sets.
#endif
            return _presenter ?? (_presenter = ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).VendorExportPresenter);
        }

        /// <summary>
        /// Initialize menu - set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
            // Adds 32 units of top margin to the hosted control, with no margin on the other
            // sides.
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public VendorExchangeMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                resourceKey: ResourceKey,
                type: MenuItemType.VendorExchange,
                initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParameters;
            HeaderTitle = Data.Res.RS.VENDOR_EXCHANGE;
        }
    }
}
