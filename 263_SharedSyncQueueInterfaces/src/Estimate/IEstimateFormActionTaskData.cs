/*
 * Gives an estimate queue task access to the form action it carries.
 */
using Shared.SyncQueue.Interfaces.Shared;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateFormActionTaskData
  {
    APIFormAction FormAction { get; }
  }
}
