namespace Shared.SyncQueue.Interfaces.Estimate
{
  /// <summary>
  /// Task kinds within an estimate item. The task results database stores these values in its
  /// records.
  /// </summary>
  public enum EstimateQueueTaskType
  {
    SaveProjectQueueTask,
    AddAttachmentQueueTask,
    CheckInQueueTask,
    CompleteProjectQueueTask,
    SyncProjectQueueTask,
    CompleteProjectCreateFieldAssignmentTask,
    MissingImageCheckQueueTask,
    VerifyImageUploadQueueTask,
    AddAttachmentAWSQueueTask,
    MissingVideoCheckQueueTask,
    VerifyVideoUploadQueueTask,
    ECSCallEndpointQueueTask,
    ECSCheckoutQueueTask,
    FormActionQueueTask
  }
  
}
