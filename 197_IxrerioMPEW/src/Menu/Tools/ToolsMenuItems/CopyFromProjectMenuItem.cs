using Ixrerio.MP.Proj.Presenter.Project;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to copy from multiple estimates
    /// </summary>
    public class CopyFromProjectMenuItem : Low.Menu.MenuItem
    {
        private readonly ToolsParameters _toolsParameters;
        /// <summary>
        /// Cached after the first lookup so the same presenter instance is shown on every visit.
        /// </summary>
        private CopyFromProjectPresenter _presenter;
        private const string ResourceKey = "COPY_FROM_PROJ";
        private const string AutomationId = "CopyFromProjectMenuItem";

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // Only the first call reads from the estimate presenter; later calls reuse the cached
            // presenter.
            return _presenter ?? (_presenter = ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).CopyFromProjectToolsPresenter);
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor for <see cref="CopyFromProjectMenuItem"/>
        /// </summary>
        public CopyFromProjectMenuItem(MenuItemData data, ToolsParameters toolsParams)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.CopyFromProject,
                                 initType: MenuItemInitType.InitOnce))
        {
            // Only the parameters are kept here; the presenter is resolved lazily in
            // GetDataContext.
            _toolsParameters = toolsParams;
            HeaderTitle = Data.Res.RS.COPY_FROM_PROJ;
        }
    }
}
