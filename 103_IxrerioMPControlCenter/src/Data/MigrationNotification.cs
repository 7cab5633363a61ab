using System;
using System.IO;
using System.Threading;
using Core.Sys;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Proj.Data;
using Jalterel.Core.Project;

namespace Ixrerio.MP.ControlCenter.Data
{
    /// <summary>
    /// This object aggregates all parts of the Migration process for helping with the banner and the controlling of migration
    /// </summary>
    public class MigrationNotification
    {
        #region Fields
        /// <summary>
        /// Empty until SetTotalsPath finds the totals file; CheckTotals and OriginalTotals depend
        /// on it being set first.
        /// </summary>
        private string _totalsPath;

        private MigrationTotals _origTotals = null;

        private Timer _updateTimer;
        private Timer _setTotalsTimer;
        private Timer _refreshLocalTimer;
        private Timer _openCompleteBannerTimer;

        /// <summary>
        /// Counts SetTotalsPath ticks; at 2 seconds per tick, 120 attempts give the totals file
        /// about four minutes to appear.
        /// </summary>
        private int _setTotalsPathAttempts;

        /// <summary>
        /// Highest MigratingDone already reported, so the local grid is refreshed only when more
        /// projects have finished migrating.
        /// </summary>
        private int _lastMigratedDone;

        public const string FromDataMigration = "Data Migration Tool";
        public const string ProjectMigratedLocally = "Project Migrated Locally";

        private const int SetTotalsMaxAttempts = 120;

        /// <summary>
        /// This checks if the notification stuff is showing in the notification bell + list
        /// </summary>
        public Func<bool> MigrationNotificationInNotificationBell;

        /// <summary>
        /// This triggers when the totals have updated, we should set the totals
        /// </summary>
        public Action<MigrationTotals> TotalsHaveUpdated;

        /// <summary>
        /// Triggers when the notification should be shown, do whatever is needed in the UI with this
        /// </summary>
        public Action<Action<NotificationItem>> ShowMigrationNotification;

        /// <summary>
        /// This is the action to be invoked when the banner should be reopened (when down is the banner in the notification list)
        /// </summary>
        public Action OnOpenProgressBanner;

        /// <summary>
        /// The action to be called when we should set the banner to complete
        /// </summary>
        public Action OnSetProgressBannerToComplete;

        /// <summary>
        /// When we should refresh the local grid
        /// </summary>
        internal Action OnRefreshLocalGrid { get; set; }
        #endregion

        #region Properties

        /// <summary>
        /// This is a cached version of the totals, loaded from the totals file when first needed
        /// </summary>
        private MigrationTotals OriginalTotals => _origTotals ?? (String.IsNullOrEmpty(_totalsPath) ? null : _origTotals = new MigrationTotals(_totalsPath));
        #endregion

        /// <summary>
        /// When we expand the banner, we add ourselves to this list, this is used when collapsing, so that
        /// we don't change the timer intervals when we have more than 1 banner expanded
        /// </summary>
        private readonly System.Collections.Generic.List<object> _expandedBanners = new System.Collections.Generic.List<object>();

        #region TimeSpans
        /// <summary>
        /// Poll interval while waiting for the totals file to exist.
        /// </summary>
        private readonly TimeSpan _setTotalsSpan = TimeSpan.FromSeconds(2);

        /// <summary>
        /// When the banner is collapsed, the update timer should have this interval
        /// </summary>
        private readonly TimeSpan _collapsedIntervalSpan = TimeSpan.FromSeconds(30);

        /// <summary>
        /// When the banner is expanded, the update timer should have this interval
        /// </summary>
        private readonly TimeSpan _expandedInternalSpan = TimeSpan.FromSeconds(1);

        /// <summary>
        /// When checking whether the main grid should be refreshed, use this interval
        /// </summary>
        private readonly TimeSpan _refreshLocalSpan = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Delay after completion before the complete banner is reopened; it is five seconds longer
        /// than the 30 second refresh interval.
        /// </summary>
        private readonly TimeSpan _showCompleteBannerSpan = TimeSpan.FromSeconds(35);
        #endregion

        #region Constructors
        /// <summary>Instantiates a new instance of the <see cref="MigrationNotification"/> class.</summary>
        public MigrationNotification()
        {
            // Starts polling for the totals file two seconds after construction. The other timers
            // are created only once the file is found.
            _setTotalsTimer = new Timer(SetTotalsPath, null, _setTotalsSpan, _setTotalsSpan);
        }
        #endregion
        #region PublicMethods

        /// <summary>
        /// The refresh local timer ticked
        /// </summary>
        /// <param name="state">Timer State</param>
        private void CheckRefreshLocal(object state)
        {
            // Runs on a thread-pool timer thread. OriginalTotals stays null until a totals path is
            // set, but this timer is only created after that.
            if (OriginalTotals.MigratingDone > _lastMigratedDone)
            {
                _lastMigratedDone = OriginalTotals.MigratingDone;

                RefreshLocalGrid();
            }

            // we are done, so dispose the timer
            if (OriginalTotals.IsDoneMigrating && _refreshLocalTimer != null)
            {
                _refreshLocalTimer?.Dispose();
                _refreshLocalTimer = null;
            }
        }

        /// <summary>
        /// The update timer ticked
        /// </summary>
        /// <param name="state">Timer State</param>
        private void CheckTotals(object state)
        {
            MigrationTotals newTotal;
            try
            {
                // Reads a fresh snapshot of the file on every tick. The cached totals are replaced
                // only when the read succeeds.
                newTotal = new MigrationTotals(_totalsPath);
            }
            catch (IOException)
            {
                // IOException could happen, because we are working with text file
                return;
            }

            // If the total left has changed , update the progress banner
            if (newTotal.TotalLeft < OriginalTotals.TotalLeft)
            {
                UpdateProgressBanner(newTotal);
            }

            // Caches the latest snapshot so the next tick compares against it.
            _origTotals = newTotal;

            // The update timer is disposed only after completion is reported, so completion is
            // signalled once.
            if (newTotal.FinishedWithMigration)
            {
                NotifyThatMigrationHasFinished();

                _updateTimer.Dispose();
                _updateTimer = null;
            }
        }

        /// <summary>
        /// Marks the banner complete at once and schedules it to reopen 35 seconds later through a
        /// timer that fires once and disposes itself.
        /// </summary>
        private void NotifyThatMigrationHasFinished()
        {
            SetProgressBannerToComplete();

            _openCompleteBannerTimer = new Timer(OpenProgressBanner, null, _showCompleteBannerSpan, _showCompleteBannerSpan);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called when the progress banner has collapsed/expanded, so we can update the Progress banner update interval
        /// </summary>
        /// <param name="sender">ProgressBanner</param>
        /// <param name="isCollapsed"></param>
        public void OnCollapsedStateChanged(object sender, bool isCollapsed)
        {
            // Tracks each expanded banner, so the interval goes back to 30 seconds only when the
            // last one collapses. Repeated reports from the same sender do not change the count.
            if (isCollapsed)
            {
                if (_expandedBanners.Contains(sender))
                {
                    _expandedBanners.Remove(sender);
                }

                if (_expandedBanners.Count == 0)
                {
                    _updateTimer?.Change(_collapsedIntervalSpan, _collapsedIntervalSpan);
                    return;
                }
            }
            else
            {
                if (!_expandedBanners.Contains(sender))
                {
                    _expandedBanners.Add(sender);
                }

                // Switches to one-second polling on the first expansion only; further expansions
                // leave the timer alone.
                if (_expandedBanners.Count == 1)
                {
                    _updateTimer?.Change(_expandedInternalSpan, _expandedInternalSpan);
                }
            }
        }

        /// <summary>
        /// Called by the complete-banner timer, which is disposed first so it fires only once.
        /// </summary>
        private void OpenProgressBanner(object sender)
        {
            _openCompleteBannerTimer?.Dispose();
            _openCompleteBannerTimer = null;

            // The second argument is passed alongside the bell check, so when no check is attached
            // the banner is presumably still reopened.
            if (SysFunc.RunFunc(MigrationNotificationInNotificationBell, true))
            {
                SysAction.RunAction(OnOpenProgressBanner);
            }
        }

        private void RefreshLocalGrid()
        {
            SysAction.RunAction(OnRefreshLocalGrid);
        }
        /// <summary>
        /// Timer callback that looks for the totals file. It gives up after SetTotalsMaxAttempts
        /// misses.
        /// </summary>
        private void SetTotalsPath(object sender)
        {
            _setTotalsPathAttempts++;

            var totalFile = MigFile.TotalsFilePath;
            if (String.IsNullOrEmpty(totalFile) || !File.Exists(totalFile))
            {
                if (_setTotalsPathAttempts < SetTotalsMaxAttempts)
                {
                    return;
                }

                _setTotalsTimer?.Dispose();
                _setTotalsTimer = null;
                return;
            }
            MigrationTotals totals;
            try
            {
                totals = new MigrationTotals(totalFile);
            }
            catch (IOException)
            {
                // The file may still be in use; try again on the next tick
                return;
            }

            // Stops polling as soon as the file is read, so the update and refresh timers are
            // created once.
            _setTotalsTimer?.Dispose();
            _setTotalsTimer = null;

            _totalsPath = totalFile;
            _origTotals = totals;

            UpdateProgressBanner(_origTotals);

            // The first check runs immediately. After that it polls at the collapsed interval
            // until a banner expands.
            _updateTimer = new Timer(CheckTotals, null, new TimeSpan(0), _collapsedIntervalSpan);
            _refreshLocalTimer = new Timer(CheckRefreshLocal, null, _refreshLocalSpan, _refreshLocalSpan);
        }

        private void SetProgressBannerToComplete()
        {
            SysAction.RunAction(OnSetProgressBannerToComplete);
        }

        private void UpdateProgressBanner(MigrationTotals newTotals)
        {
            SysAction.RunAction(TotalsHaveUpdated, newTotals);
        }

        #endregion
    }

}
