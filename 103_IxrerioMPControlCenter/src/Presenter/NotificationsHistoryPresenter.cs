/*
 * Keeps the notification history list shown in the panel. RequestNotifications fetches the first N
 * pages of records and converts them. On the UI dispatcher it merges in only items whose keys are
 * not yet listed, each inserted in sorted position. Program-update items older than the newest one
 * seen, or already processed, lose their actions. A fetch flag drops overlapping requests, and
 * IsCollapsed raises OnShowHistory so subscribers such as the main window presenter can
 * re-evaluate focus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Shared.IoC;
using Shared.Notifications;
using TinyMessenger;
using Ixrerio.Data.NetworkingModels;

namespace Ixrerio.MP.ControlCenter.Presenter
{
  public class NotificationsHistoryPresenter : PresenterBase
  {
    private readonly NotificationModel _model;

    /// <summary>
    /// Page size: requesting n pages asks the model for n × 20 records, so three pages fetch 60.
    /// </summary>
    private const int NumberOfNotificationsPerPage = 20;

    private BatchObservableCollection<NotificationItem> _notificationItems;

    public BatchObservableCollection<NotificationItem> NotificationItems
    {
      get { return _notificationItems ?? (_notificationItems = new BatchObservableCollection<NotificationItem>()); }
      set { _notificationItems = value; OnChange(() => NotificationItems); }
    }

    private bool _isRequestingNotifications;

    private readonly Dispatcher _dispatcher;

    public event Action OnShowHistory;
    public event Action<NotificationItem> OnActioned;

    public bool IsCollapsed
    {
      get { return _isCollapsed; }
      set
      {
        _isCollapsed = value;

        // BeginInvoke queues the subscribers instead of running them inside this setter.
        OnShowHistory?.BeginInvoke(null, null);

        // On opening, each item recomputes which of its actions are visible.
        if (!_isCollapsed)
        {
          foreach (NotificationItem i in NotificationItems)
          {
            i.RefreshActionVisibilities();
          }
        }

        OnChange(() => IsCollapsed);
      }
    }

    private bool _isCollapsed = true;

    public bool HasNotifications => NotificationItems.Count > 0;

    public NotificationsHistoryPresenter(NotificationModel model)
    {
      _model = model;

      // Captures the constructing thread's dispatcher, which runs fetch merges and UpdateItem, so
      // the presenter must be built on the UI thread.
      _dispatcher = Dispatcher.CurrentDispatcher;

      OnChange(() => HasNotifications);
    }

    public void RequestMoreNotifications()
    {
      RequestNotifications(_curentNumberOfPages + 1);
    }

    /// <summary>
    /// Starts at one page. RequestMoreNotifications grows it, and RefreshNotifications re-fetches
    /// the same count.
    /// </summary>
    private int _curentNumberOfPages = 1;

    private void RequestNotifications(int numberOfPagesToRequest)
    {
      // Requests arriving while a fetch is pending are dropped. The flag clears after the
      // UI-thread merge completes, or at once when fetching or converting the records throws.
      if (!_isRequestingNotifications)
      {
        _isRequestingNotifications = true;

        _curentNumberOfPages = numberOfPagesToRequest;

        List<NotificationItem> notificationList;
        try
        {
          // Asks for every page up to the count, not only the newly added one, across unprocessed,
          // processed and actioned records.
          var notificationRecords = _model.GetRecords(null, _curentNumberOfPages * NumberOfNotificationsPerPage, null,
            null, NotificationStatus.Unprocessed, NotificationStatus.Processed, NotificationStatus.Actioned);

          notificationList =
            IoCContainer.Instance.Resolve<NotificationPresenterConverter>().ConvertToNotificationItemList(
              notificationRecords, NotificationItem.DefaultDismissAction, ActionNotificationAsync, true);
        }
        catch
        {
          _isRequestingNotifications = false;
          throw;
        }

        _dispatcher.BeginInvoke(new Action(() =>
        {
          UpdateNewestProgramUpdateNotification(notificationList);

          // Collection change events are held back during the batch insert and resumed afterwards.
          NotificationItems.SuppressNotifications();

          // Items already listed are left as they are; only records whose keys match no current
          // item are added.
          foreach (var item in notificationList.Where(item => NotificationItems.All(i => !i.KeysMatch(item))))
          {
            // Outdated or processed update notices stay in the history but lose their actions.
            if (IsJuniorProgramUpdate(item) || IsProcessedProgramUpdate(item))
            {
              item.ClearNotificationActions();
            }

            AddNotificationSorted(item);
          }

          NotificationItems.StopSuppressingNotifications();

          UpdateDependentBindings();

          _isRequestingNotifications = false;
        }), null);
      }
    }

    private bool IsProcessedProgramUpdate(NotificationItem notificationPresenter)
    {
      return notificationPresenter.IsUpdateItem && notificationPresenter.State != NotificationStatus.Unprocessed;
    }

    private bool IsJuniorProgramUpdate(NotificationItem notificationPresenter)
    {
      if (!notificationPresenter.IsUpdateItem)
      {
        return false;
      }

      // We don't have a newest version to compare to.  So we can't decide if this is older or newer.
      if (_timeOfNewestProgramUpdate.Length == 0)
      {
        return false;
      }

      // The passed in item's time is older than our newest program update, so it must be older.
      return _timeOfNewestProgramUpdate[0] > notificationPresenter.DateTime;
    }

    /// <summary>
    /// Holds at most one time. It is empty until an update item has been seen, then holds the
    /// newest update time, which only moves forward.
    /// </summary>
    private DateTime[] _timeOfNewestProgramUpdate = new DateTime[0];

    private void UpdateNewestProgramUpdateNotification(List<NotificationItem> notificationPresenters)
    {
      // Only the newest update in this batch is compared with the stored time.
      var newProgramUpdateItem = notificationPresenters.Where(item => item.IsUpdateItem).OrderByDescending(item => item.DateTime).FirstOrDefault();

      if (newProgramUpdateItem == null)
      {
        return;
      }

      if (_timeOfNewestProgramUpdate.Length == 0)
      {
        _timeOfNewestProgramUpdate = new[] { newProgramUpdateItem.DateTime };
      }
      else if (newProgramUpdateItem.DateTime > _timeOfNewestProgramUpdate[0])
      {
        _timeOfNewestProgramUpdate[0] = newProgramUpdateItem.DateTime;
      }
    }

    public void UpdateItem(NotificationItem updateItem)
    {
      _dispatcher.BeginInvoke(new Action(() =>
      {
        var item = NotificationItems.FirstOrDefault(i => i.KeysMatch(updateItem));
        if (item != null)
        {
          // The replacement is marked as a history item and re-inserted in sort order; if no
          // listed item has its keys, nothing changes.
          updateItem.IsHistoryItem = true;
          NotificationItems.Remove(item);
          AddNotificationSorted(updateItem);
        }
      }), null);
    }

    public void UpdateItems(List<NotificationKey> updateItems)
    {
      foreach (var item in updateItems)
      {
        // Passes the listed item matching each key, so UpdateItem moves that same item to its
        // current sorted place.
        UpdateItem(NotificationItems.FirstOrDefault(i => i.KeysMatch(item)));
      }
    }

    public void RefreshNotifications()
    {
      RequestNotifications(_curentNumberOfPages);
    }

    private void ActionNotificationAsync(NotificationItem item)
    {
      // Given to the converter as each item's action callback. After the subscribers handle it,
      // HasNotifications is re-announced.
      OnActioned?.Invoke(item);

      UpdateDependentBindings();
    }

    private void AddNotificationSorted(NotificationItem item)
    {
      // Items that are null or not meant for the history are skipped.
      if (item == null || !item.ShouldShowInHistory)
      {
        return;
      }

      var i = 0;
      // Inserts after every item it compares greater than or equal to, so ties keep arrival order.
      // For example, if the first two compare ≥ 0 and the third < 0, it goes at index 2.
      while (i < NotificationItems.Count && NotificationsPresenter.CompareNotificationItems(item, NotificationItems[i]) >= 0)
      {
        i++;
      }
      NotificationItems.Insert(i, item);
    }

    private void UpdateDependentBindings()
    {
      OnChange(() => HasNotifications);
    }
  }
}
