/*
 * Outcome of a cloud deletion. ErrorType is read from Exception only when it is a
 * NetworkTaskException, else null.
 */
using Shared.Networking.Errors;

namespace Shared.Data
{
    public class CloudDeletionResult
    {
        public string ErrorMessage { get; set; }
        public NetworkTaskException.ErrorType? ErrorType => (Exception as NetworkTaskException)?.Error;
        public System.Exception Exception { get; set; }
        public bool Successful { get; set; }
    }
}
