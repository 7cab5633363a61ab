/*
 * Tools menu item that shows the estimate writer's collaboration view model. GetDataContext reads
 * CollaborationViewModel once, through a cast of EstWriterPresenter to EstimateWriterPresenter,
 * and keeps it. The Enter handler set in the constructor refreshes that cached view model.
 */
using Ixrerio.MP.EWD.ViewModel.XactContents.Collaboration;
using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Navigation menu item to switch to the contents collaboration tool
    /// </summary>
    public class ContentsCollabMenuItem : MenuItem
    {
        private readonly ToolsParameters _toolsParameters;
        /// <summary>
        /// Null until GetDataContext runs. The Enter handler dereferences it, so that handler
        /// depends on GetDataContext having been called first.
        /// </summary>
        private CollaborationViewModel _viewModel;
        private const string ResourceKey = "CONTENTS_COLLABORATION";
        private const string AutomationId = "ContentsCollabToolsMenuItem";

        /// <summary>
        /// Return the viewmodel for the collaboration menu item
        /// </summary>
        public override object GetDataContext()
        {
            // The cast throws InvalidCastException if EstWriterPresenter is of another type.
            return _viewModel ?? (_viewModel = ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter).CollaborationViewModel);
        }

        /// <summary>
        /// Initialize Menu
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ContentsCollabMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                resourceKey: ResourceKey,
                type: MenuItemType.ContentsCollab,
                initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParameters;

            Enter = (sender, args) =>
            {
                _viewModel.Refresh();
            };

            HeaderTitle = Data.Res.RS.CONTENTS_COLLABORATION;
        }
    }
}
