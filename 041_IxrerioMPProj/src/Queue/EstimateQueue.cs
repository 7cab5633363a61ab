/*
 * Wraps a lazily created estimate queue manager from the sync queue library behind static methods
 * that enqueue per-project task lists. Each Enqueue method runs under one lock: it skips empty or
 * excluded project GUIDs, gets a task builder for the requested instance and user code, adds task
 * types in order, enqueues the built item and raises EstimateAddedToQueue. The first setup copies
 * the global state, registers a DesktopLockedProjects singleton and configures the estimate queue
 * with a migration over the data directory. ResetSingleton undoes this so the next access rebuilds
 * it. Query methods read the manager's snapshot of queued items.
 */
using Core.Interface.ITables;
using Shared;
using Shared.Cryptography;
using Shared.Data;
using Shared.IoC;
using Shared.Project;
using Shared.SyncQueue;
using Shared.SyncQueue.Estimate;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Persistence.Migration;
using Shared.SyncQueue.Interfaces.Shared;
using Shared.SyncQueue.Persistence.Migration;
using Shared.Xm8Operations;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Proj.Model;
using ProjectStatus = Ixrerio.Data.ProjDoc.ProjectStatus;

namespace Ixrerio.MP.Proj.Queue
{
  public class EstimateQueue
  {
    /// <summary>
    /// Project GUIDs for which every Enqueue method returns without queuing; each value equals its
    /// key and only key lookups are used.
    /// </summary>
    private static readonly Dictionary<string, string> ExcludeFromAddingToQueue = new Dictionary<string, string>();
    /// <summary>
    /// Created on first use of Instance or GetBuilder; dropped by ResetSingleton.
    /// </summary>
    private static IQueueManager<IEstimateQueueItem> _instance;
    /// <summary>
    /// Only the Enqueue methods take this lock.
    /// </summary>
    private static object _lock = new object();
    private static IXm8State _xm8State;
    static IXm8State Xm8State
    {
      // Copies the global state once and caches it; if the copy is not an IXm8State, the as-cast
      // gives null, so the copy is attempted again on the next access.
      get { return _xm8State ?? ( _xm8State = ((IBaseState)GlobalXm8StateWrapper.Xm8State).ConstructICopy() as IXm8State); }
    }

    /// <summary>
    /// Invoked with the GUID after each enqueue, while the lock is still held.
    /// </summary>
    public static Action<string> EstimateAddedToQueue { get; set; }

    public static IQueueManager<IEstimateQueueItem> Instance
    {
      get
      {
        InitializeEstimateQueueInstanceIfNecessary();

        return _instance;
      }
    }

    /// <summary>
    /// Clears queued items before dropping the manager and cached state, and unregisters
    /// ILockedProjects so the next setup can register a fresh one built on a new state copy.
    /// </summary>
    public static void ResetSingleton()
    {
      _instance?.ClearQueue();
      _xm8State = null;
      _instance = null;
      IoCContainer.Instance.RemoveRegisteredType<ILockedProjects>();
    }

    private static void InitializeEstimateQueueInstanceIfNecessary()
    {
      if(_instance == null)
        _instance = GetNewSyncQueue(new Xm8EstimateOperations(Xm8State));
    }

    /// <summary>
    /// The locked-projects object is registered as the ILockedProjects singleton and also passed to
    /// SetupEstimateQueue; the manager created by setup is then read back from the container.
    /// </summary>
    private static IQueueManager<IEstimateQueueItem> GetNewSyncQueue(Xm8EstimateOperations operations)
    {
      var lockedProjects = new DesktopLockedProjects(operations);
      IoCContainer.Instance.RegisterAsSingleton<ILockedProjects, DesktopLockedProjects>(lockedProjects);
      DesktopSyncQueueInitializer.QueueInitializer.SetupEstimateQueue(new DesktopEstimateQueueMigrationV4(DeviceSettings.Instance.DataDir, Xm8State.DeviceSettings.UsersDeviceSettingsDoc), lockedProjects, false);

      return IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
    }

    /// <summary>
    /// Uses the same queues.sqlite path that DesktopSyncQueueInitializer.QueueFile builds.
    /// </summary>
    public static EstimateQueuePersistor GetQueuePersistor()
    {
      return new EstimateQueuePersistor(Path.Combine(DeviceSettings.Instance.DataDir, "queues.sqlite"));
    }

    static IEstimateQueueTaskBuilder GetBuilder(int? instance, string userCode)
    {
      // Sets up the queue first, so the builder is resolved only after setup has run.
      InitializeEstimateQueueInstanceIfNecessary();

      var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();

      var builderInstance = builder.Xm8Operations.Xm8State.Instance;
      var builderUserCode = builder.Xm8Operations.Xm8State.UserCode;

      // Reuses the container's builder when no instance is requested, or when its state has the
      // same instance and user code. For example, if the builder's state is instance 3 with user
      // code "A", then (3, "A") reuses it, while (4, "A") or (3, null) build a new one.
      if(!instance.HasValue || ( builderInstance == instance.Value && builderUserCode == userCode))
        return builder;

      // Derives a state for the requested instance and user code from the cached copy and builds a
      // separate builder on it, leaving the registered builder untouched.
      var helper = new Xm8StateInstanceHelper(Xm8State, true);

      var state = helper.GetXm8State(instance, userCode);

      return new EstimateQueueTaskBuilder(new CryptoFileSystem(), new Xm8EstimateOperations(state));
    }

    public static int NumberQueuedItemsForId(string guid)
    {
      // Returns 0 when no item is queued for the GUID or its task list is null; otherwise counts
      // the tasks in that one item.
      return GetItemsQueuedForId(guid)?.Tasks?.Count() ?? 0;
    }

    public static bool HasQueueTaskType(string guid, EstimateQueueTaskType type)
    {
      // Returns false when nothing is queued for the GUID; otherwise true if any task in that item
      // has the given type.
      var estimateQueueItem = GetItemsQueuedForId(guid);

      if(estimateQueueItem == null)
        return false;

      return estimateQueueItem.Tasks.Any(item => item.Type == type);
    }

    private static IEstimateQueueItem GetItemsQueuedForId(string guid)
    {
      // If several items share the GUID, only the first in the snapshot is returned; null when
      // none match.
      return Instance.QueuedItemsSnapshot.FirstOrDefault(item => item.Identifier == guid);
    }

    private static bool AreBaseTaskParamsComplete(string guid)
    {
      return !string.IsNullOrEmpty(guid);
    }

    public static void EnqueueSaveProjectTask(string guid, int? instanceId = null, string userCode = null)
    {
      lock(_lock)
      {
        if(string.IsNullOrEmpty(guid) || ExcludeFromAddingToQueue.ContainsKey(guid))
          return;

        var builder = GetBuilder(instanceId, userCode);

        builder.ProjectGUID = guid;
        builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);

        Instance.Enqueue(builder.Build());

        EstimateAddedToQueue?.Invoke(guid);
      }
    }

    public static void EnqueueSyncProjectTask(string guid, int? instanceId = null, string userCode = null)
    {
      lock(_lock)
      {
        if(string.IsNullOrEmpty(guid) || ExcludeFromAddingToQueue.ContainsKey(guid))
          return;

        var builder = GetBuilder(instanceId, userCode);

        builder.ProjectGUID = guid;
        builder.AddTask(EstimateQueueTaskType.SyncProjectQueueTask, false);

        Instance.Enqueue(builder.Build());

        EstimateAddedToQueue?.Invoke(guid);
      }
    }

    public static void EnqueueCompleteProjectTask(string guid, int? instanceId = null, string userCode = null)
    {
      lock(_lock)
      {
        if(string.IsNullOrEmpty(guid) || ExcludeFromAddingToQueue.ContainsKey(guid))
          return;

        var builder = GetBuilder(instanceId, userCode);

        builder.ProjectGUID = guid;
        // Save is added before complete, so the queued item holds both tasks in that order.
        builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);
        builder.AddTask(EstimateQueueTaskType.CompleteProjectQueueTask, false);

        Instance.Enqueue(builder.Build());

        EstimateAddedToQueue?.Invoke(guid);
      }
    }

    public static void EnqueueSendToCloudTask(string guid, ProjectStatus projectStatus, int? instanceId = null, string userCode = null)
    {
      lock (_lock)
      {
        if (string.IsNullOrEmpty(guid) || ExcludeFromAddingToQueue.ContainsKey(guid))
          return;

        var builder = GetBuilder(instanceId, userCode);

        builder.ProjectGUID = guid;
        builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);
        // The checkin flag is true only for Completed or CloudCorrection status; for example,
        // Completed gives true and any other status gives false.
        builder.AddCheckinTask(projectStatus == ProjectStatus.Completed || projectStatus == ProjectStatus.CloudCorrection, false);

        Instance.Enqueue(builder.Build());

        EstimateAddedToQueue?.Invoke(guid);
      }
    }

    /// <summary>
    /// Takes the GUID and status from the estimate document and leaves instance and user code
    /// unset, so the container's builder is reused.
    /// </summary>
    public static void EnqueueSendToCloudTask(EstData estData)
    {
      EnqueueSendToCloudTask(estData.EstimateDoc.Info.ProjectGUID, estData.EstimateDoc.Info.Status);
    }

    public static void EnqueueFieldAssignment(string guid, int? instanceId = null, string userCode = null)
    {
      lock(_lock)
      {
        if(string.IsNullOrEmpty(guid) || ExcludeFromAddingToQueue.ContainsKey(guid))
          return;

        var builder = GetBuilder(instanceId, userCode);

        builder.ProjectGUID = guid;
        builder.AddTask(EstimateQueueTaskType.SaveProjectQueueTask, false);
        // Save first, then field-assignment creation, in one queued item.
        builder.AddTask(EstimateQueueTaskType.CompleteProjectCreateFieldAssignmentTask, false);

        Instance.Enqueue(builder.Build());

        EstimateAddedToQueue?.Invoke(guid);
      }
    }

    public static void AddProjectToExcludeList(string guid)
    {
      // Runs outside _lock; adding a GUID already present does nothing.
      if(!ExcludeFromAddingToQueue.ContainsKey(guid))
        ExcludeFromAddingToQueue.Add(guid, guid);
    }

    public static void RemoveProjectFromExcludeList(string guid)
    {
      // Removing a GUID that is not present does nothing.
      if(ExcludeFromAddingToQueue.ContainsKey(guid))
        ExcludeFromAddingToQueue.Remove(guid);
    }

    public static int GetTaskCountWithType(EstimateQueueTaskType type)
    {
      // Counts queued items, not tasks. An item with two matching tasks counts once, and items
      // whose task list is null are skipped by the == true comparison.
      return Instance
        .QueuedItemsSnapshot
        .Where(item => item.Tasks?.Any(estTask => estTask.Type == type) == true)
        .Count();
    }
  }
}
