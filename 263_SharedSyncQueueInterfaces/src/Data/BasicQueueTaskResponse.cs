/*
 * Holds the result of processing a basic queue task: the outcome, plus an optional error message
 * and exception.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Data
{
  public class BasicQueueTaskResponse
  {
    public BasicQueueResponse Response { get; set; }

    public string ErrorMessage { private get; set; }

    public Exception Exception { get; set; }
  }
}
