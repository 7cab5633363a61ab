using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.EWD.ViewModel;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to submit lannera information
    /// </summary>
    public class LanneraSubmitMenuItem : MenuItem
    {
        private const string ResourceKey = "LANNERA_SUBMIT_FORM";
        private const string AutomationId = "LanneraSubmitMenuItem";
        private readonly ToolsParameters _toolsParameters;
        /// <summary>
        /// Cached after the first successful lookup and reused for the life of this item.
        /// </summary>
        private LanneraSubmitViewModel _viewModel;

        /// <summary>
        /// Constructor for <see cref="LanneraSubmitMenuItem"/>
        /// </summary>
        public LanneraSubmitMenuItem(MenuItemData data, ToolsParameters toolsParams)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.LanneraSubmit,
                                 initType: MenuItemInitType.InitOnce))
        {
            _toolsParameters = toolsParams;
            // The constructor stores the parameters only; the view model is fetched lazily in
            // GetDataContext.
            HeaderTitle = Data.Res.RS.LANNERA_SUBMIT_FORM;
        }

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // If the presenter is not an EstimateWriterPresenter, null is returned and nothing is
            // cached, so the next call looks it up again.
            return _viewModel ?? (_viewModel = (_toolsParameters.EstWriterPresenter as EstimateWriterPresenter)?.LanneraSubmitToolsViewModel);
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }
    }
}
