/*
 * Outcomes a basic queue task can report: success, retry, delete or postpone.
 */
namespace Shared.SyncQueue.Interfaces.Data
{
  public enum BasicQueueResponse
  {
    Success,
    Retry,
    Delete,
    Postpone
  }
}
