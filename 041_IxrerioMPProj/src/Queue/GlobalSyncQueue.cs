/*
 * Exposes the library's global queue manager through a static facade that sets it up on first
 * access and reads it back from the container. Checkout items are built by a factory resolved once
 * from the container and then enqueued. Queries filter the manager's snapshot by project GUID and
 * task type.
 */
using Shared;
using Shared.IoC;
using Shared.SyncQueue;
using Shared.SyncQueue.Interfaces.Global;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using System.Collections.Generic;
using System.Linq;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj;

namespace Ixrerio.MP.Proj.Queue
{
  public class GlobalSyncQueue
  {
    private static IQueueManager<IGlobalQueueTask> _instance;
    private static IGlobalQueueItemFactory _factory;

    /// <summary>
    /// A private constructor leaves only the static members usable.
    /// </summary>
    GlobalSyncQueue()
    {
    }

    /// <summary>
    /// Resolved from the container once, then cached for later calls.
    /// </summary>
    static IGlobalQueueItemFactory Factory => _factory ?? (_factory = IoCContainer.Instance.Resolve<IGlobalQueueItemFactory>()); 

    public static IQueueManager<IGlobalQueueTask> Instance
    {
      get
      {
        if(_instance == null)
          SetupSyncQueue();

        return _instance;
      }
    }

    public static int NumberQueuedItemsForId(string guid)
    {
      // Counts every queued item with that identifier; each item here is itself one task.
      return GetQueueItemById(guid).Count();
    }

    public static bool HasQueueTaskType(GlobalQueueTaskType taskType, string guid)
    {
      return GetQueueItemById(guid).Any(item => item.Type == taskType);
    }

    public static void ResetSingleton()
    {
      // Goes through Instance, so if no queue exists yet, one is set up before being cleared.
      Instance.ClearQueue();
      _instance = null;
    }

    public static void EnqueueCheckoutTask(string guid, string profileCode)
    {
      Instance.Enqueue(Factory.CreateCheckoutEstimateQueueItem(guid, profileCode));
    }

    public static void EnqueueCheckoutTask(string guid, string profileCode, bool retainProjectStatus, Ixrerio.Data.NetworkingModels.SupplementCorrectionInfo info)
    {
      Instance.Enqueue(Factory.CreateSupplementalCorrectionCheckoutItem(guid, profileCode, retainProjectStatus, info));
    }

    private static IEnumerable<IGlobalQueueTask> GetQueueItemById(string guid)
    {
      return Instance.QueuedItemsSnapshot.Where(item => item.Identifier == guid);
    }

    public static bool IsCheckingOutProject(string guid)
    {
      // True only while a CheckoutProject item for the GUID is still in the snapshot.
      return Instance.QueuedItemsSnapshot.Any(queueItem => queueItem.Identifier == guid && queueItem.Type == GlobalQueueTaskType.CheckoutProject);
    }

    private static void SetupSyncQueue()
    {
      DesktopSyncQueueInitializer.QueueInitializer.SetupGlobalQueue(null);
      _instance = IoCContainer.Instance.Resolve<IQueueManager<IGlobalQueueTask>>();
    }
  }
}
