/*
 * Cloud projects menu whose children are a my-projects item and, when the feature is available, an
 * all-projects item. It has no presenter of its own and hands out the first child's presenter
 * instead. Children are built on activation, and asking for the default item starts the global
 * sync queue.
 */
using Core.Sys.NoRes;
using Jalterel.Core.Project;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Menu.CloudProjects
{
    public class CloudProjectsMenu : MenuItem
    {
        private const string ResourceKey = "IXRERIO_CLOUD";
        private const string ImageKey = "Mcloud";
        private const string AutomationId = "cloudProjects";
        private CloudProjectsSubMenuItem _myProjectsMenu;
        private const string AllProjectsResourceKey = "ALL_PROJECTS";
        private const string AllProjectsAutomationId = "allProjects";
        private const string MyProjectsResourceKey = "MY_PROJECTS";
        private const string MyProjectsAutomationId = "myProjects";

        public CloudProjectsMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnActivated, ImageKey, true)
        {
        }

        public override object GetDataContext()
        {
            // Returns null before InitializeMenu has added children, or when the first child's
            // context is not a CloudProjectsPresenter.
            return MenuItems.Count > 0 ? MenuItems[0].GetDataContext() as CloudProjectsPresenter : null;
        }

        public override void InitializeMenu()
        {
            _myProjectsMenu = new CloudProjectsSubMenuItem(this, 0, Xm8State, MyProjectsAutomationId, MyProjectsResourceKey, false);
            MenuItems.Add(_myProjectsMenu);
            // The all-projects item, id 1, is added only when Xm8State reports Log40AllProject as
            // available; otherwise only id 0 exists.
            if (Xm8State.IsAvailable(AvailableEnum.Log40AllProject))
            {
                MenuItems.Add(new CloudProjectsSubMenuItem(this, 1, Xm8State, AllProjectsAutomationId, AllProjectsResourceKey, true));
            }
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            // Always returns null, so this override's only effect is starting the queue.
            GlobalSyncQueue.Instance.StartQueueIfNeeded();
            return null;
        }
    }
}
