/*
 * A basic queue task that also reports its CRUD operation and the kind of record it acts on.
 */
using System;
using Shared.SyncQueue.Interfaces.Shared;

namespace Shared.SyncQueue.Interfaces.CRUD
{
  public interface ICRUDQueueTask : IBasicQueueTask
  {
    CRUDQueueOperation Op { get; }

    CRUDQueueTaskType Type { get; }
  }
}
