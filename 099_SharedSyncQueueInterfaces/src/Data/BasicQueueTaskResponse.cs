/*
 * Carries a basic task's outcome with an optional error message and exception.
 */
using System;

namespace Shared.SyncQueue.Interfaces.Data
{
    public class BasicQueueTaskResponse
    {
        public BasicQueueResponse Response { get; set; }
        public string ErrorMessage { get; set; }
        public Exception Exception { get; set; }
    }
}
