/*
 * A single cloud projects list, showing either the user's own projects or all projects as set by
 * the constructor flag. Its presenter is created once, on first request, and each refresh also
 * starts the global sync queue.
 */
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Menu.CloudProjects
{
    public class CloudProjectsSubMenuItem: MenuItem
    {
        private CloudProjectsPresenter _presenter;
        private readonly bool _isAllProjects;

        public CloudProjectsSubMenuItem(MenuItemBase parent, int id, IXm8State xm8State, string automationId, string resourceKey, bool isAllProjects)
            : base(parent, id, automationId, resourceKey, xm8State, MenuItemInitType.OnActivated)
        {
            _isAllProjects = isAllProjects;
        }

        public override object GetDataContext()
        {
            // The first call builds the model and presenter with the stored flag; later calls
            // return that same instance.
            return _presenter ?? (_presenter = new CloudProjectsPresenter(new CloudProjectsModel(Xm8State), _isAllProjects));
        }

        public override void InitializeMenu()
        {
        }

        public override void RefreshAsync()
        {
            base.RefreshAsync();
            GlobalSyncQueue.Instance.StartQueueIfNeeded();
        }
    }
}
