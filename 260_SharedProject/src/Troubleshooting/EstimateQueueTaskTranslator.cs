/*
 * Turns a queue task kind into a localized display label from the RS resource strings. For upload
 * and form-action tasks it also uses an attachment type or form action type to pick a more
 * specific label. The core overload does the switching. The two other overloads pull the same
 * three values from a stored task result or from a live queue task and delegate to it. Unmapped
 * values fall back to a generic label rather than throwing.
 */
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.Res;
using Shared.Extensions;
using Core.Data;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.Project.Troubleshooting
{
    public class EstimateQueueTaskTranslator
    {
        public static string TranslateTaskType(EstimateQueueTaskType taskType, AttachmentTypeEnum? attachmentType, APIFormActionType? formActionType)
        {
            switch (taskType)
            {
                case EstimateQueueTaskType.Save:
                    return RS.SAVE;
                case EstimateQueueTaskType.UploadAttachment:
                case EstimateQueueTaskType.UploadPendingAttachment:
                    // When attachmentType is null or is not image, voice memo or video, control
                    // falls out of the inner switch to the generic upload-attachment label.
                    if(attachmentType != null)
                        switch (attachmentType)
                        {
                            case AttachmentTypeEnum.Image:
                                return RS.UPLOAD_IMAGE;
                            case AttachmentTypeEnum.VoiceMemo:
                                return RS.UPLOAD_VOICE_NOTE;
                            case AttachmentTypeEnum.Video:
                                return RS.UPLOAD_VIDEO;
                        }
                    return RS.UPLOAD_ATTACHMENT;
                case EstimateQueueTaskType.Upload:
                    return RS.UPLOAD;
                case EstimateQueueTaskType.Sync:
                    return RS.SYNC_PROJECT;
                case EstimateQueueTaskType.CompleteSend:
                    // Only this label is passed through UpperFirstOnly; every other label is
                    // returned as stored.
                    return RS.COMPLETE_AND_SEND.UpperFirstOnly();
                case EstimateQueueTaskType.UploadOrAttachUnlinkedPhotos:
                    return RS.UPLOAD_OR_ATTACH_UNLINKED_PHOTOS;
                case EstimateQueueTaskType.UploadOrAttachUnlinkedVideos:
                    return RS.UPLOAD_OR_ATTACH_UNLINKED_VIDEOS;
                case EstimateQueueTaskType.VerifyImagesUploadCompletely:
                    return RS.VERIFY_IMAGES_UPLOADED_COMPLETELY;
                case EstimateQueueTaskType.VerifyVideosUploadCompletely:
                    return RS.VERIFY_VIDEOS_UPLOADED_COMPLETELY;
                case EstimateQueueTaskType.CompleteSendFieldAssigment:
                    return RS.COMPLETE_AND_SEND_FIELD_ASSIGNMENT;
                case EstimateQueueTaskType.FormActionTask:
                    // A null formActionType, or any action not listed, lands in default and gives
                    // the general form-action label.
                    switch (formActionType)
                    {
                        case APIFormActionType.UploadFormAttachment:
                            return RS.UPLOAD_FORM_ATTACHMENT;
                        case APIFormActionType.CreateForm:
                            return RS.CREATE_FORM;
                        case APIFormActionType.DownloadFormAttachment:
                            return RS.DOWNLOAD_FORM_ATTACHMENT;
                        case APIFormActionType.DownloadFormAttachmentThumbnail:
                            return RS.DOWNLOAD_FORM_ATTACHMENT_THUMBNAIL;
                        case APIFormActionType.DownloadForm:
                            return RS.DOWNLOAD_FORM;
                        case APIFormActionType.UpdateForm:
                            return RS.UPDATE_FORM;
                        default:
                            return RS.GENERAL_FORM_ACTION;
                    }
                // Any task type not listed above is shown as unknown.
                default:
                    return RS.UNKNOWN;
            }
        }
        public static string TranslateTaskType(IEstimateQueueTaskResultModel model)
        {
            return TranslateTaskType(model.Type, model.AttachmentType, model.FormActionType);
        }
        public static string TranslateTaskType(IEstimateQueueTask task)
        {
            // The as-casts yield null for tasks that don't implement the attachment or form-action
            // interfaces, and the core overload treats those nulls as unspecified.
            return TranslateTaskType(task.Type, (task as IEstimateQueueTaskAttachmentData)?.AttachmentType, (task as IEstimateFormActionTaskData)?.FormAction?.ActionType);
        }
    }
}
