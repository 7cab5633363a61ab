using System.Windows;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// underwriting checklist menu item
    /// </summary>
    public class UnderwritingChecklistMenuItem : Low.Menu.MenuItem
    {
        /// <summary>
        /// resource key
        /// </summary>
        private const string ResourceKey = "EWD2_STATWIN_UND_CHK";

        /// <summary> 
        /// AutomationId 
        /// </summary>
        private const string AutomationId = "UnderwritingChecklistMenuItem";

        /// <summary>
        /// toolparameters
        /// </summary>
        private readonly ToolsParameters _toolsParameters;
        /// <summary>
        /// Cached after the first lookup and reused for the life of this item.
        /// </summary>
        private UnderwritingChecklistFormPresenter _presenter;

        /// <summary>
        /// Get the datacontext for the menu item
        /// </summary>
        public override object GetDataContext()
        {
           // Only the first call reads from the estimate presenter; later calls return the same
           // instance.
           return _presenter ?? (_presenter = ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).UnderwritingChecklistToolsPresenter);
        }

        /// <summary>
        /// Initialize menu - set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
            // Adds 32 units of top margin to the hosted control, with no margin on the left, right
            // or bottom.
            ControlMargin = new Thickness(0, 32, 0, 0);
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public UnderwritingChecklistMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.UnderwritingChecklist,
                                 initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParameters;
            HeaderTitle = Data.Res.RS.EWD2_STATWIN_UND_CHK;
        }
    }
}
