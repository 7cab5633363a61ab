/*
 * Holds the list of attachments for one form field, loaded from a response DTO and written back by
 * ToDTO. New files arrive in batches, either from local paths or from Xss requests. Each file gets
 * an Attachment marked as uploading, plus an add action raised as a form element event. Validation
 * and change notification then run once after the whole batch, and removal updates the list and
 * notifies the same way.
 */
using Claims.Services.FormBuilder.Data;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class AttachmentField : FormField
    {
        private List<Attachment> _value;
        #region Public Methods
        public AttachmentField(ControlUnionDTO dto, ControlResponseUnionDTO response) : base(dto, response)
        {
            SetValueFromDTO(response);
        }

        /// <summary>
        /// A null list and an empty list both count as no value.
        /// </summary>
        public override bool HasValue => Value != null && Value.Count != 0;

        public List<Attachment> Value
        {
            get
            {
                return _value;
            }
            set
            {
                Root?.EnsureValuesCanBeAlteredByUserInput(nameof(AttachmentField), Id);
                // Only a different list instance counts as a change, so editing the current list
                // in place raises nothing.
                if (value != _value)
                {
                    _value = value;
                    ValidateAndRaiseValueChanges();
                }
            }
        }

        public void AddAttachments(List<string> fullFileNames)
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(AttachmentField), Id);
            // The root check runs here and again for each file. The notifications below fire once
            // for the batch, not once per file.
            fullFileNames.ForEach(AddAttachment);
            ValidateAndRaiseValueChanges();
        }

        public void AddAttachmentsFromXss(List<AddAttachmentFromXssRequest> requests)
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(AttachmentField), Id);
            requests.ForEach(AddAttachmentFromXss);
            ValidateAndRaiseValueChanges();
        }

        public void RemoveAttachment(Attachment attachment)
        {
            // Value must be non-null here. The events are raised even when the attachment was not
            // in the list.
            Value.Remove(attachment);
            NotifyFormElementChanged(new FormAttachmentRemoved(attachment));
            ValidateAndRaiseValueChanges();
        }

        public void RemoveXssAttachment(Attachment attachment)
        {
            // Unlike RemoveAttachment, this raises no FormAttachmentRemoved event.
            Value.Remove(attachment);
            ValidateAndRaiseValueChanges();
        }

        internal void AssignAttachmentThumbnails(Dictionary<string, string> attachmentThumbnailResponses)
        {
            // One client is shared by every thumbnail download and disposed afterwards. A null
            // list does nothing.
            using (var webClient = new WebClientWrapper())
            {
                Value?.ForEach(attachment =>
                {
                    attachment.SetThumbnail(webClient, attachmentThumbnailResponses);
                });
            }
        }

        #endregion Public Methods

        #region Overrides

        public override ControlResponseUnionDTO ToDTO()
        {
            ControlResponseUnionDTO dto = base.ToDTO();
            // A null list stays null in the DTO rather than becoming empty.
            dto.AttachmentsValue = Value?.Select(x => x.ToDTO()).ToList();
            return dto;
        }

        public override T AcceptVisitor<T>(IFieldVisitor<T> visitor)
        {
            return visitor.VisitAttachmentField(this);
        }

        protected override void SetValueFromDTO(ControlResponseUnionDTO newData)
        {
            // The field is written directly, bypassing the root check and change events. A null
            // response or list leaves the value null.
            _value = newData?.AttachmentsValue?.Select(attachmentResponseDTO => new Attachment(this, attachmentResponseDTO))
                                                .ToList();

            Validate();
        }

        #endregion Overrides

        #region Private Methods

        private void ValidateAndRaiseValueChanges()
        {
            // Validation runs first so that listeners see the updated errors.
            Validate();
            NotifyFormElementChanged(new FormFieldChanged(this));
            RaisePropertyChanged("Value");
            RaisePropertyChanged("HasValue");
        }

        private void AddAttachment(string fullFileName)
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(AttachmentField), Id);
            if (_value == null)
            {
                _value = new List<Attachment>();
            }
            var fileinfo = new FileInfo(fullFileName);
            // A null name makes the attachment use the file name. The add action carries the full
            // local path for the upload.
            var attachment = new Attachment(this, fileinfo, null, null, null, null);
            attachment.IsUploading = true;
            _value.Add(attachment);
            var action = new AddAttachmentAPIFormAction(Root.FormId, attachment.AttachmentId)
            {
                FullFilename = fullFileName
            };
            NotifyFormElementChanged(new FormAddAttachmentAction(this, action));
        }

        private void AddAttachmentFromXss(AddAttachmentFromXssRequest request)
        {
            Root?.EnsureValuesCanBeAlteredByUserInput(nameof(AttachmentField), Id);
            if (_value == null)
            {
                _value = new List<Attachment>();
            }
            // Only the short name is used here, for the file name and extension. The action points
            // at alternate storage by file id rather than at a local path.
            var fileinfo = new FileInfo(request.ShortFileName);
            var attachment = new Attachment(this, fileinfo, request.Name, request.FileId, request.ThumbnailId, request.Description);
            attachment.IsUploading = true;
            _value.Add(attachment);
            var action = new AddAttachmentAPIFormAction(Root.FormId, attachment.AttachmentId)
            {
                AlternateStorageId = attachment.AlternateStorageFileId,
                AlternateStorage = AlternateStorageType.Xss
            };
            NotifyFormElementChanged(new FormAddAttachmentAction(this, action));
        }

        #endregion Private Methods
    }
}
