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
    FormActionQueueTask,
    // Named by 181 (its EstimateSyncQueue's task order and EstimateQueueProcessor's locked-project check), which no
    // version of the enum held; added at the end, no number moved.
    CreateEstimate,
    StructureType,
    StructureDeletion,
    CadData,
    Worksheet,
    Other,
    RemoveAttachmentFromCloudStorage,
    AssignedItems,
    ItemDeletion,
    MoveItem,
    // Named by 041, which no version of the enum held; added at the end, no number moved.
    Download,
  }
  
}
