/*
 * Root of the control center menu tree. The constructor starts the global sync queue and creates
 * the static notification and user-button presenters. Only when a data migration is still pending
 * does it also create a progress banner and a migration notification, whose callbacks it then
 * wires into the local and cloud presenters. InitializeMenu lays out the seven child items.
 * Restart requests from the presenters go through RestartJalterel to RestartJalterelEvent, and
 * Dispose stores the mute flag, disposes presenters and clears the delegates it assigned.
 */
using Shared.IoC;
using Shared.Notifications;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TinyMessenger;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Menu.CloudProjects;
using Ixrerio.MP.ControlCenter.Menu.Help;
using Ixrerio.MP.ControlCenter.Menu.Preferences;
using Ixrerio.MP.ControlCenter.Model;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Low.Menu;
using Ixrerio.MP.Low.Menu.MenuItemBases;
using Ixrerio.MP.Proj.Data;
using Ixrerio.MP.Proj.Model;
using Ixrerio.MP.Proj.Presenter.Login;
using Ixrerio.MP.Proj.Queue;

namespace Ixrerio.MP.ControlCenter.Menu
{
    public class ControlCenterMenu : CCMainMenu
    {
        private LocalProjectsMenu _localProjectsMenu;
        /// <summary>
        /// Built at the end of the constructor from the IoC messenger hub, and disposed as the last
        /// step of Dispose.
        /// </summary>
        private readonly NotificationChangesHandler _notificationChangesHandler;

        public CloudProjectsMenu CloudProjectsMenu { get; private set; }

        public IXm8Layout Xm8Layout { get; }

        public JalterelUIDoc XUiDoc { get; }

        public Action ShowNotificationsHistory { get; set; }

        public event RestartJalterelDelegate RestartJalterelEvent;

        /// <summary>
        /// Set only in SetupDashboardSubPresenters when a migration is pending; otherwise it stays
        /// null and all migration wiring is skipped.
        /// </summary>
        private MigrationNotification MigrationNotification { get; set; }

        /// <summary>
        /// The return value is the result reported by the subscriber. RestartJalterel turns a
        /// missing subscriber into false.
        /// </summary>
        public delegate bool RestartJalterelDelegate(bool saveCurrentUi, bool logout);

        public ControlCenterMenu(IXm8State xm8State, JalterelUIDoc xUiDoc, IXm8Layout uiLayout, int pathId, NotificationsHistoryPresenter notificationsHistoryPresenter)
            : base(pathId, xm8State)
        {
            GlobalSyncQueue.Instance.StartQueueIfNeeded();
            Xm8Layout = uiLayout;
            XUiDoc = xUiDoc;
            // Must be assigned before SetupDashboardSubPresenters, which passes this action's
            // current value to NotificationsPresenter; in the reverse order the presenter would
            // receive null.
            ShowNotificationsHistory = () => { notificationsHistoryPresenter.IsCollapsed = false; };
            SetupDashboardSubPresenters(notificationsHistoryPresenter);
            // Children are created here, and InitializeMenu adds these same instances at ids 1 and
            // 2, so the presenters wired below are the ones the menu shows.
            _localProjectsMenu = new LocalProjectsMenu(this, 1, Xm8State);
            CloudProjectsMenu = new CloudProjectsMenu(this, 2, Xm8State);
            if (MigrationNotification != null)
            {
                // LocalProjectsMenu creates and caches its presenter on this first GetDataContext
                // call.
                var localPresenter = _localProjectsMenu.GetDataContext() as LocalProjectsPresenter;
                if (localPresenter != null)
                {
                    // Lets the migration notification refresh the local grid; Dispose clears this
                    // delegate again.
                    MigrationNotification.OnRefreshLocalGrid = localPresenter.Refresh;
                    localPresenter.ProgressBannerPresenter = ProgressBannerPresenter;
                }
                // CloudProjectsMenu hands out its first sub-item's presenter, which is null until
                // its InitializeMenu has added sub-items, and in that case this branch is skipped.
                var cloudPresenter = CloudProjectsMenu.GetDataContext() as CloudProjectsPresenter;
                if (cloudPresenter != null)
                {
                    cloudPresenter.ProgressBannerPresenter = ProgressBannerPresenter;
                }
            }
            _notificationChangesHandler = new NotificationChangesHandler(IoCContainer.Instance.Resolve<ITinyMessengerHub>());
        }

        private static string GetInstance()
        {
            // Supplies the details text of the INSTANCE information row.
            return DeviceSettings.Instance.InstanceName;
        }

        public override object GetDataContext()
        {
            return null;
        }

        public override void InitializeMenu()
        {
            // Ids follow list order: information row 0, local 1, cloud 2, splitter 3, preferences
            // 4, tools 5, help 6. Dispose relies on index 0 being the information row.
            MenuItems.AddRange(new List<MenuItemBase>
            {
                new InformationItem(new MenuItemData(this, Xm8State, 0, "", "INSTANCE"))
                {
                    UpdateDetails = GetInstance
                },
                _localProjectsMenu,
                CloudProjectsMenu,
                new SplitterItem(new MenuItemData(this, Xm8State, 3)),
                new PreferencesMenu(this, 4, Xm8State),
                new ToolsMenu(this, 5, Xm8State),
                new HelpMenu(this, 6, Xm8State)
            });
        }

        private void SetupDashboardSubPresenters(NotificationsHistoryPresenter notificationsHistoryPresenter)
        {
            var notificationsModel = new NotificationModel(Xm8State, new NotificationQueueHandler(), IoCContainer.Instance.Resolve<ITinyMessengerHub>());
            // RestartJalterel is given as the restart handler here and to the user button below,
            // so both raise RestartJalterelEvent.
            NotificationsPresenter = new NotificationsPresenter(notificationsModel, notificationsHistoryPresenter, ShowNotificationsHistory)
            {
                IsMuted = Xm8State.UserSettings.MuteNotifications,
                RestartJalterelHandler = RestartJalterel
            };
            UserButtonPresenter = new UserButtonPresenter(new UserButtonModel(Xm8State), true)
            {
                RestartJalterelHandler = RestartJalterel
            };
            // The banner and the migration notification are created only when the migration tool
            // should launch and no file exists at MigFile.FinishedFilePath; otherwise both stay
            // null.
            if (MigrationNoticePresenter.ShouldLaunchMigrationTool() && !File.Exists(MigFile.FinishedFilePath))
            {
                ProgressBannerPresenter = new ProgressBannerPresenter();
                // Each callback forwards to the static presenters; the bell check is true when any
                // notification item came from the data migration tool.
                MigrationNotification = new MigrationNotification
                {
                    TotalsHaveUpdated = ProgressBannerPresenter.TotalsHaveUpdated,
                    ShowMigrationNotification = NotificationsPresenter.DisplayFinishedMigratingNotification,
                    MigrationNotificationInNotificationBell = () => NotificationsPresenter.NotificationItems.Any(item => item.IsFromDataMigrationTool),
                    OnOpenProgressBanner = ProgressBannerPresenter.ShowBanner,
                    OnSetProgressBannerToComplete = ProgressBannerPresenter.MigrationHasFinished
                };
                // Banner collapse changes are reported to the migration notification.
                ProgressBannerPresenter.CollapsedStateChanged += MigrationNotification.OnCollapsedStateChanged;
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // The item's UpdateDetails is cleared below only if index 0 really is an
            // InformationItem.
            var versionInfoItem = this[0] as InformationItem;
            // The ProjectsPresenter cast lets local and cloud presenters be cleaned up the same
            // way; a presenter of another type gives null and is skipped. The mute flag is written
            // to user settings before its presenter is disposed.
            var xactNetPresenter = _localProjectsMenu.GetDataContext() as ProjectsPresenter;
            if (xactNetPresenter?.NotificationsPresenter != null)
            {
                Xm8State.UserSettings.MuteNotifications = xactNetPresenter.NotificationsPresenter.IsMuted;
                xactNetPresenter.NotificationsPresenter.Dispose();
                (xactNetPresenter.FiltersDropDownPresenter).Dispose();
            }
            // After this, GetDefaultMenuItem returns null.
            _localProjectsMenu = null;
            var cloudsPresenter = ((CloudProjectsMenu)CloudProjectsMenu).GetDataContext() as ProjectsPresenter;
            if (cloudsPresenter?.NotificationsPresenter != null)
            {
                cloudsPresenter.NotificationsPresenter.Dispose();
                cloudsPresenter.FiltersDropDownPresenter.Dispose();
            }
            CloudProjectsMenu = null;
            // The static user button's restart handler is cleared so it stops calling back into
            // this menu.
            if (UserButtonPresenter != null)
            {
                UserButtonPresenter.RestartJalterelHandler = null;
                UserButtonPresenter.Dispose();
            }
            if (versionInfoItem != null)
            {
                versionInfoItem.UpdateDetails = null;
            }
            if (MigrationNotification != null)
            {
                MigrationNotification.OnRefreshLocalGrid = null;
            }
            _notificationChangesHandler.Dispose();
        }

        public override MenuItemBase GetDefaultMenuItem()
        {
            return _localProjectsMenu;
        }

        /// <summary>
        /// When no one subscribes to RestartJalterelEvent, this returns false and no restart
        /// happens.
        /// </summary>
        private bool RestartJalterel(bool saveCurrentUi, bool signout) => RestartJalterelEvent?.Invoke(saveCurrentUi, signout) ?? false;
    }
}
