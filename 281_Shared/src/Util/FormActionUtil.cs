/*
 * Queues form actions for an estimate. HandleFormAction first gives add-attachment actions a
 * chance to store a JPEG or PNG image through IAddImageToXss and record the returned image name on
 * the form. It then builds an estimate queue item carrying the action, keyed by the estimate, and
 * enqueues it. The queue manager, task builder and image service are all resolved from the IoC
 * container.
 */
using System.IO;
using Core.Busi;
using Shared.Interfaces;
using Shared.IoC;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Jalterel.Core.Project.Forms;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Forms;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using VALDANOR.Forms.Busi;
using VALDANOR.Forms.Busi.FormActions;

namespace Shared.Util
{
    public static class FormActionUtil
    {
        public static bool HandleFormAction(APIFormAction formAction, EstData estData)
        {
            if(formAction is AddAttachmentAPIFormAction addAttachmentAction)
                AddAttachmentToXssIfNecessary(addAttachmentAction, estData);

            var estimateQueueManager = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();
            var queueTaskBuilder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            // The key must be set on the builder before Build so that the queued item belongs to
            // this estimate.
            queueTaskBuilder.EstKey = estData.ToKeyPlus();
            queueTaskBuilder.AddFormActionTask(formAction, false);
            var queueItem = queueTaskBuilder.Build();
            estimateQueueManager.Enqueue(queueItem);

            // Returns true in every case.
            return true;
        }

        private static void AddAttachmentToXssIfNecessary(AddAttachmentAPIFormAction addAttachmentAction, EstData estData)
        {
            // Skips actions that have no file or already have an alternate storage id.
            if (string.IsNullOrWhiteSpace(addAttachmentAction.FullFilename) ||
                !string.IsNullOrWhiteSpace(addAttachmentAction.AlternateStorageId))
                return;

            // Lower-cased, so "Photo.JPG" passes as ".jpg", while "scan.pdf" returns here.
            var extension = Path.GetExtension(addAttachmentAction.FullFilename).ToLower();
            if (extension != ".jpg" && extension != ".jpeg" && extension != ".png")
                return;
            
            var form = RetrieveForm(estData, addAttachmentAction);
            if (form == null)
                return;

            var addImage = IoCContainer.Instance.Resolve<IAddImageToXss>();
            if (addImage != null)
            {
                string attachmentFilterId = AttachmentUtils.GetFilterIdForAttachment(form, addAttachmentAction.AttachmentId);
                string revisionNumber;
                string imageFileName;
                addImage.AddImage(estData, addAttachmentAction.FullFilename, attachmentFilterId, out revisionNumber, out imageFileName);
                // The stored image's file name becomes the attachment's alternative storage id;
                // this happens before the action is queued.
                form.RecordAttachmentAlternativeStorageIds(addAttachmentAction.AttachmentId, imageFileName, null);
            }
        }

        private static Form RetrieveForm(EstData estData, AddAttachmentAPIFormAction addAttachmentAction)
        {
            var formRecords = estData.FormsData.CompatibleFormRecords;
            // Compatible form records are keyed by the form id as a string. A missing key, or a
            // record whose form is not a Form, yields null.
            string mapKey = addAttachmentAction.FormId.ToString();

            if (!formRecords.ContainsKey(mapKey))
                return null;

            var coreForm = formRecords[mapKey].Form;
            return coreForm as Form;
        }
    }
}
