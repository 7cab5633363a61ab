/*
 * Defines the tool's main menu and its two items, queued projects and history. TricklerMainMenu
 * creates the queued-projects item in its constructor and makes it the default. InitializeMenu
 * adds that item and a new history item to the menu. Every item passes
 * MainModel.Instance.Xm8State29 to its base class, and reading that state can open the version 29
 * database on first use. Each item creates its presenter and model on the first GetDataContext
 * call and reuses them afterwards.
 */
using System.Collections.Generic;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;

namespace DataMigrationTool.Menu
{
    public abstract class MigrationMenuItem : MenuItem
    {
        /// <summary>
        /// Reading this goes through DbConnect.Xm8State29, which connects to the database the first
        /// time and may return null if the connection fails.
        /// </summary>
        public Ixrerio.Interface.ITables.IXm8State Xm8State { get { return DataMigrationTool.Model.MainModel.Instance.Xm8State29; } }

        /// <summary>
        /// By default resources are verified, but both subclasses shown here pass FontAwesome only.
        /// </summary>
        protected MigrationMenuItem(MenuItemBase parent, int id, string automationId, string resourceKey, MenuItemInitType initType = MenuItemInitType.VerifyResources | MenuItemInitType.FontAwesome, string imageSource = null, bool useRes = true)
            : base(parent, id, automationId, resourceKey, DataMigrationTool.Model.MainModel.Instance.Xm8State29, initType, imageSource, useRes)
        {
        }
    }

    public class QueuedProjectsMenu : MigrationMenuItem
    {
        private const string ResourceKey = "QUEUED_PROJECTS";
        private const string ImageKey = "Mswap_vert";
        private const string AutomationId = "queuedProjects";

        private DataMigrationTool.Presenter.QueuedProjectsPresenter _presenter;

        public QueuedProjectsMenu(MenuItemBase parent, int id)
            : base(parent, id, AutomationId, ResourceKey, MenuItemInitType.FontAwesome, ImageKey)
        {
        }

        public override object GetDataContext()
        {
            // The presenter and its model are created once per menu item and kept for later calls.
            return _presenter ?? (_presenter = new DataMigrationTool.Presenter.QueuedProjectsPresenter(new DataMigrationTool.Model.QueuedProjectsModel()));
        }

        public override void InitializeMenu()
        { }
    }

    public class TricklerMainMenu : Ixrerio.MP.ControlCenter.Menu.CCMainMenu
    {
        private readonly QueuedProjectsMenu _queuedMenu;

        public Ixrerio.Interface.ITables.IXm8State Xm8State { get { return DataMigrationTool.Model.MainModel.Instance.Xm8State29; } }

        public TricklerMainMenu(int pathId)
            : base(pathId, DataMigrationTool.Model.MainModel.Instance.Xm8State29, false)
        {
            // Created here and not in InitializeMenu, so GetDefaultMenuItem can return it before
            // the menu items are filled.
            _queuedMenu = new QueuedProjectsMenu(this, 0);
        }

        public override object GetDataContext()
        {
            // The top-level menu has no view data of its own; its items supply their presenters.
            return null;
        }

        public override void InitializeMenu()
        {
            // Each call appends to MenuItems without clearing it first; the queued item comes
            // first, at index 0.
            MenuItems.AddRange(new List<MenuItemBase>
            {
                _queuedMenu,
                new HistoryMenu(this, 1)
            });
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            return _queuedMenu;
        }
    }

    public class HistoryMenu : MigrationMenuItem
{
        private const string ResourceKey = "HISTORY";
        private const string ImageKey = "Mcloud_done";
        private const string AutomationId = "history";

        private DataMigrationTool.Presenter.HistoryPresenter _presenter;

        public HistoryMenu(MenuItemBase parent, int id)
            : base(parent, id, AutomationId, ResourceKey, MenuItemInitType.FontAwesome, ImageKey)
        {
        }

        public override object GetDataContext()
        {
            // Created on first request and reused afterwards, like the queued-projects presenter.
            return _presenter ?? (_presenter = new DataMigrationTool.Presenter.HistoryPresenter(new DataMigrationTool.Model.HistoryModel()));
        }

        public override void InitializeMenu()
        { }
    }
}
