/*
 * Reports which kind of global task a queued item is.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Global
{
  public interface IGlobalQueueTaskData
  {
    GlobalQueueTaskType Type { get; }
  }
}
