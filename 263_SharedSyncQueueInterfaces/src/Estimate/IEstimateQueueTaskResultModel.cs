/*
 * One stored outcome of an estimate task: project GUID, task type, exception message and stack
 * trace, and time. The nullable members hold details that apply only to some tasks: attachment
 * type, form action type, network error kind and HTTP status. These members can be set after the
 * model is created.
 */
using System;
using System.Net;
using Core.Data;
using Shared.Networking.Errors;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.SyncQueue.Interfaces.Estimate
{
  public interface IEstimateQueueTaskResultModel
  {
    string ProjectGuid { get; }
    EstimateQueueTaskType Type { get; }
    string ExceptionMessage { get; }
    string ExceptionStackTrace { get; }
    DateTime DateTime { get; }

    string AttachmentGUID { get; }
    AttachmentTypeEnum? AttachmentType { set; get; }
    APIFormActionType? FormActionType { set; get; }
    NetworkTaskException.ErrorType? NetworkErrorType { set; get; }
    HttpStatusCode? NetworkStatusCode { set; get; }
  }
}
