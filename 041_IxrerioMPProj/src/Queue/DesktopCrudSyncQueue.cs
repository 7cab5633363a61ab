using Shared;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.CRUD;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using System;
using System.Threading.Tasks;
using TinyMessenger;

namespace Ixrerio.MP.Proj.Queue
{
  public class DesktopCrudSyncQueue
  {
    /// <summary>
    /// Cleared while ProcessQueueAsync drains the queue so that SyncDataAsync skips its sync, and
    /// set again in the finally block even when the queue task fails.
    /// </summary>
    static bool _shouldPerformSync = true;

    // this will allow Xm8Desktop to subscribe to sync behavior when the crud queue is trying to sync
    public static Func<Task<bool>> SyncHandler { get; set; }

    public static async Task ProcessQueueAsync()
    {
      try
      {
        // set this to false because the queue is going to kick off a sync when the queue gets empty
          _shouldPerformSync = false;
          var queue = GetCrudQueueManager();
          queue?.StartQueueIfNeeded();

        if (queue?.QueueTask != null)
          await queue.QueueTask;
      }
      finally
      {
        // Restored in finally so a thrown queue task never leaves automatic sync switched off.
        _shouldPerformSync = true;
      }
    }

    public static void RegisterCrudQueueObjects()
    {
      DesktopSyncQueueInitializer.QueueInitializer.SetupCrudQueue(SyncDataAsync, null);
    }

    private static IQueueManager<ICRUDQueueTask> GetCrudQueueManager()
    {
      // Registers the CRUD queue objects the first time, so the second Resolve finds the manager.
      if(IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>() == null)
        RegisterCrudQueueObjects();

      return IoCContainer.Instance.Resolve<IQueueManager<ICRUDQueueTask>>();
    }

    private static async Task SyncDataAsync(bool didProcessItem)
    {
      // Syncs only after an item was processed, a handler is attached, no sync is already running
      // and no ProcessQueueAsync call is in progress.
      if (!didProcessItem || SyncHandler == null || Shared.SyncData.SyncDataModel.IsSyncDataInProgress || !_shouldPerformSync) return;

      var result = await SyncHandler();

      // A false result from the handler means no refresh message is published.
      if (!result) return;

      // if we synced let the  app know that the sync is complete
      PublishRefreshMessage();
    }
      
    private static void PublishRefreshMessage()
    {
      var hub = IoCContainer.Instance.Resolve<ITinyMessengerHub>();
      
      // Fire-and-forget publish; with no hub registered nothing is announced.
      hub?.PublishAsync(new RefreshUserDataMessage(hub));
    }
  }

  public class RefreshUserDataMessage : GenericTinyMessage<bool>
  {
    public RefreshUserDataMessage(object sender) : base(sender, true)
    { 
    }
  }
}
