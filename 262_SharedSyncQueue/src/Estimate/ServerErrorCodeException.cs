// Written from its callers; no part of the tree holds it. 181's check-in, complete and sync tasks throw it with the
// error code and message the server answered, and 181's EstimateQueueErrorBridge sorts the task's result by that code.
using System;
using Ixrerio.Data.NetworkingModels;

namespace Shared.SyncQueue.Estimate
{
    /// <summary>The server answered a queue task with an error code the queue handles on its own.</summary>
    public class ServerErrorCodeException : Exception
    {
        public ServerErrorCodeException(ErrorCode responseErrorCode, string message) : base(message)
        {
            ResponseErrorCode = responseErrorCode;
        }

        /// <summary>The error code of the server's reply.</summary>
        public ErrorCode ResponseErrorCode { get; }
    }
}
