using Ixrerio.MP.EW.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Low.Menu.MenuItemParams;

namespace Ixrerio.MP.EW.Menu.Tools.ToolsMenuItems
{
    /// <summary>
    /// Menu item to open the video collaboration tab
    /// </summary>
    public class VideoCollabMenuItem : MenuItem
    {
        private const string ResourceKey = "VIDEO_COLLABORATION";
        private const string AutomationId = "VideoCollabMenuItem";
        private readonly ToolsParameters _toolsParameters;

        /// <summary>
        /// Get a context for the menu item
        /// </summary>
        public override object GetDataContext()
        {
            // There is no content to host; a click only opens the collaboration tab.
            return null;
        }

        /// <summary>
        /// Initialize menu to set visibility and enable settings
        /// </summary>
        public override void InitializeMenu()
        {
        }

        /// <summary>
        /// Constructor for <see cref="VideoCollabMenuItem"/>
        /// </summary>
        public VideoCollabMenuItem(MenuItemData data, ToolsParameters toolsParameters)
            : base(data.Update(automationId: AutomationId,
                                 resourceKey: ResourceKey,
                                 type: MenuItemType.VideoCollab,
                                 initType: MenuItemInitType.InitAllways))
        {
            // Stored for use by the click action; GetDataContext does not use it.
            _toolsParameters = toolsParameters;
            HeaderTitle = Data.Res.RS.VIDEO_COLLABORATION;
            // The null checks skip the tab when the presenter or its command is missing, but the
            // cast still throws when the presenter is of another type.
            OverrideClickEventAction = (s) =>
            {
#if false // no part holds the presenter's OpenCollaborationTabCommand (the video collaboration tab), and 136 binds none.
                ((EstimateWriterPresenter)_toolsParameters.EstWriterPresenter)?.OpenCollaborationTabCommand?.Execute(null);
#endif
            };
        }
    }
}
