/*
 * Plain data record holding one recorded outcome of a queue task: the user, project and attachment
 * it touched, the task kind, when it ran, any exception text and network error details. It has no
 * behavior, and the nullable fields stay null when they don't apply.
 */
using System;
using Core.Data;
using Shared.Networking.Errors;
using Shared.SyncQueue.Interfaces.Estimate;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.Project.Troubleshooting.Models
{
    public class EstimateQueueTaskResultModel: IEstimateQueueTaskResultModel
    {
        public long Identifier { get; set; }
        public long UserXid { get; set; }
        public string ProjectGuid { get; set; }
        public string AttachmentGUID { get; set; }
        public EstimateQueueTaskType Type { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionStackTrace { get; set; }
        public DateTime DateTime { get; set; }
        public AttachmentTypeEnum? AttachmentType { get; set; }
        public APIFormActionType? FormActionType { get; set; }
        public NetworkTaskException.ErrorType? NetworkErrorType { get; set; }
        public System.Net.HttpStatusCode? NetworkStatusCode { get; set; }
    }
}
