/*
 * Carries the outcome of a cloud deletion; ErrorType is null unless Exception holds a
 * NetworkTaskException.
 */
using System;
using Shared.Networking.Errors;

namespace Shared.Data
{
    public class CloudDeletionResult
    {
        public string ErrorMessage { get; set; }

        public NetworkTaskException.ErrorType? ErrorType => (Exception as NetworkTaskException)?.Error;

        public Exception Exception { get; set; }

        public bool Successful { get; set; }
    }
}
