/*
 * Local projects menu entry; it builds its presenter during initialization rather than on first
 * view, and each refresh also starts the estimate queue.
 */
using Core.Sys.NoRes;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Menu
{
    public class LocalProjectsMenu : MenuItem
    {
        private const string ResourceKey = "DATA_TRANS_LOCAL";
        private const string ImageKey = "Mlaptop_chromebook";
        private const string AutomationId = "localProjects";
        private LocalProjectsPresenter _presenter;

        public LocalProjectsMenu([NotNull]MenuItemBase parent, int id, [NotNull]IXm8State xm8State)
            : base(parent, id, AutomationId, ResourceKey, xm8State, MenuItemInitType.OnActivated, ImageKey, true)
        {
        }

        public override object GetDataContext()
        {
            // The model receives the parent as ControlCenterMenu, or null when the parent is some
            // other menu type.
            return _presenter ?? (_presenter = new LocalProjectsPresenter(new LocalProjectsModel(Xm8State, ParentMenu as ControlCenterMenu)));
        }

        public override void InitializeMenu()
        {
            // Called only for its side effect: it creates and caches the presenter now.
            GetDataContext();
        }

        public override void RefreshAsync()
        {
            base.RefreshAsync();
            EstimateQueue.Instance.StartQueueIfNeeded();
        }
    }
}
