/*
 * Header control of the dashboard that places notification slide-ins and handles search
 * navigation. Both slide-in panels are static, so every header instance shares them. On load they
 * are moved into this header's placeholders, and the presenter in the DataContext gets
 * ShowNotification as its callback before notifications are fetched on a worker thread.
 * ShowNotification keeps update items in the upper panel and sends other items below when needed.
 * CleanUp clears the callback and disposes the presenter.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.ControlCenter;
using Ixrerio.MP.ControlCenter.Data;
using Ixrerio.MP.ControlCenter.Presenter;
using Ixrerio.MP.Low.Data;
using Ixrerio.MP.Low.Model;
using Ixrerio.UI.Low;

namespace Ixrerio.UI.ControlCenter
{
    public partial class DashboardHeader : NotifyControl
    {
        /// <summary>
        /// Shared by all headers, so only the most recently loaded header shows them;
        /// UpdateSlideIns moves them over.
        /// </summary>
        private static readonly NotificationSlideIn _notificationSlideIn = new NotificationSlideIn();
        private static readonly NotificationSlideIn _notificationSlideInLower = new NotificationSlideIn();
        private static readonly Type _dhType = typeof(DashboardHeader);
        private static readonly DependencyProperty DashboardTypeProperty =
                DependencyProperty.Register("DashboardType", typeof(DashboardType), _dhType);
        private static readonly DependencyProperty SyncStateProperty =
                DependencyProperty.Register("SyncState", typeof(SyncButtonState), _dhType);

        public DashboardHeader()
        {
            InitializeComponent();
            // Runs on every construction, so the shared lower panel's margin is reset to 100 each
            // time.
            _notificationSlideInLower.ResetAnimationsMargin(100);
        }

        public DashboardType DashboardType
        {
            get => (DashboardType)GetValue(DashboardTypeProperty);
            set => SetValue(DashboardTypeProperty, value);
        }

        public SyncButtonState SyncState
        {
            get => (SyncButtonState)GetValue(SyncStateProperty);
            set => SetValue(SyncStateProperty, value);
        }

        private void UpdateSlideIns()
        {
            // A WPF element can have only one parent, so each panel is taken out of its previous
            // Grid before being added here.
            RemoveOldParent(_notificationSlideIn);
            RemoveOldParent(_notificationSlideInLower);

            _notificationSlideInPlaceholder.Children.Add(_notificationSlideIn);
            _notificationSlideInLowerPlaceholder.Children.Add(_notificationSlideInLower);
        }

        private void RemoveOldParent(FrameworkElement child)
        {
            if (child.Parent == null)
            {
                return;
            }
            if (child.Parent is Grid parent)
            {
                parent.Children.Remove(child);
            }
        }

        private void ShowNotification(NotificationItem item, bool playAlert, Action showHistory)
        {
            // An idle upper panel takes any item.
            if (!_notificationSlideIn.IsShowing)
            {
                _notificationSlideIn.Show(item, playAlert, showHistory);
                return;
            }

            // A plain item goes to the lower panel while an update occupies the upper one;
            // otherwise it replaces the plain item on top.
            if (item.IsUpdateItem == false)
            {
                if (_notificationSlideIn.Presenter.IsUpdateItem)
                {
                    _notificationSlideInLower.Show(item, playAlert, showHistory);
                    return;
                }

                _notificationSlideIn.Show(item, playAlert, showHistory);
                return;
            }

            // The abort callback copies the upper panel's current presenter into a new item for
            // the lower panel, then shows the update on top. An update arriving while another
            // update is showing matches no branch and is not shown.
            if (item.IsUpdateItem && _notificationSlideIn.Presenter.IsUpdateItem == false)
            {
                _notificationSlideIn.Abort(() =>
                {
                    var lowerItem = new NotificationItem(_notificationSlideIn.Presenter);
                    _notificationSlideInLower.ShowFromTop(lowerItem, null);
                    _notificationSlideIn.Show(item, playAlert, showHistory);
                });
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is DashboardPresenter pres)
            {
                // Assigned, not added, so it replaces any earlier header's handler.
                pres.ShowNotificationSlideInEvent = ShowNotification;

                // Runs off the UI thread and is not awaited; a missing notifications presenter
                // makes it a no-op.
                Task.Run(() => { pres?.NotificationsPresenter?.GetNotificationsAsync(); });
            }
            UpdateSlideIns();
        }

        private void CleanUp(object sender, RoutedEventArgs e)
        {
            if (DataContext is DashboardPresenter pres)
            {
                pres.ShowNotificationSlideInEvent = null;
                pres.Dispose();
            }
        }

        public override bool NavigateTo(NotifyControlData data, bool notify = true, bool focus = true)
        {
            if (data.TryGetNextString(out var control))
            {
                // Only the "_searchBar" target is handled: chips are cleared, text is set if
                // supplied, focus is optional, and true is returned. Any other target, or none,
                // returns false.
                if (control == "_searchBar")
                {
                    _searchBar.SelectedFilterChips?.Clear();
                    if (data.TryGetValueToSet(out string searchText))
                    {
                        _searchBar.SearchText = searchText;
                    }
                    if (focus)
                    {
                        _searchBar.FocusSearch();
                    }
                    return true;
                }
            }
            return false;
        }

        public override bool ProcessKey(KeyPressedData data)
        {
            // Every key is reported as unhandled.
            return false;
        }
    }
}
