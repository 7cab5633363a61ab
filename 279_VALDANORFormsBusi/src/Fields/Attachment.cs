/*
 * One attachment inside an attachment field. It is built either from a saved response DTO or from
 * a newly added local file, and ToDTO turns it back into a DTO. Internal callers fill in the
 * thumbnail, file bytes and upload status later, and each change is reported through
 * PropertyChanged. Storage ids and download requests reach the rest of the form as raised form
 * element events, not as direct service calls. The display Type and the response type both come
 * from the lower-case extension through one shared mapping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using VALDANOR.Forms.Busi.Events;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.Utils;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.Fields
{
    public class Attachment : FormElement, INotifyPropertyChanged
    {
        /// <summary>
        /// Rebuilds a stored attachment. The extension is taken as given, so it must already be
        /// lower-case and without a dot for the type mapping to match; "JPG", for example, would
        /// map to GenericFile.
        /// </summary>
        public Attachment(AttachmentField parent, AttachmentResponseDTO responseDto)
        {
            Field = parent;
            ThumbnailLoaded = false;

            _addedDate = responseDto.AddedDate;
            _addedBy = responseDto.AddedBy;
            _responseAttachmentType = responseDto.AttachmentType;

            AttachmentId = responseDto.AttachmentId;
            Filename = responseDto.FileName;
            Extension = responseDto.Extension;

            _name = responseDto.Name;
            _description = responseDto.Description;

            AlternateStorageFileId = responseDto.ImageId;
            AlternateStorageThumbnailId = responseDto.ThumbnailId;

            TakenBy = responseDto.TakenBy;
            DateTaken = responseDto.DateTaken;
            Uploaded = responseDto.Uploaded;
            OriginalUploadId = responseDto.OriginalUploadId;

            // Type is set only in the two constructors. HasError is still false at this point, so
            // the result is the extension's raw type, and later changes to HasError leave it as it
            // is.
            Type = GetAttachmentType();
        }

        /// <summary>
        /// Creates a new attachment from a file. The extension is normalised, so "photo.JPG" gives
        /// "jpg", and AttachmentId becomes a new GUID followed by ".jpg".
        /// </summary>
        public Attachment(AttachmentField parent, FileInfo fileinfo, string name, string altStorageFileId, string altStorageThumbnailId, string description)
        {
            Field = parent;
            ThumbnailLoaded = false;

            Uploaded = false;

            Filename = fileinfo.Name;
            Extension = fileinfo.Extension.Replace(".", "").ToLower();
            AttachmentId = $"{Guid.NewGuid()}.{Extension}";

            // Only the local calendar date is kept, with the time cut to midnight.
            _addedDate = DateTime.Now.Date;
            // Without a root the adder falls back to 0.
            _addedBy = Root?.XIdOfUser ?? 0;
            _responseAttachmentType = GetResponseAttachmentType(Extension);

            // A null or empty name falls back to the file's name, extension included.
            _name = string.IsNullOrEmpty(name) ? fileinfo.Name : name;
            _description = description;

            AlternateStorageFileId = altStorageFileId;
            AlternateStorageThumbnailId = altStorageThumbnailId;

            Type = GetAttachmentType();

            OriginalUploadId = Root.FormId.ToString();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region Public Properties

        public AttachmentType Type { get; private set; }
        public string OriginalUploadId { get; private set; }
        public string AttachmentId { get; private set; }
        public string AlternateStorageThumbnailId { get; set; }
        public string AlternateStorageFileId { get; set; }
        public string Filename { get; private set; }
        public string Extension { get; private set; }

        private string _name = null;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // The root check runs before the comparison, so even assigning the unchanged name
                // goes through it. Only a real change raises PropertyChanged.
                Root?.EnsureValuesCanBeAlteredByUserInput("Attachment", AttachmentId);

                if (value != _name)
                {
                    _name = value;
                    RaisePropertyChanged(nameof(Name));
                }
            }
        }
        private string _description = null;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // Same pattern as Name: the check comes first, and an event is raised only on a
                // real change.
                Root?.EnsureValuesCanBeAlteredByUserInput("Attachment", AttachmentId);

                if (value != _description)
                {
                    _description = value;
                    RaisePropertyChanged(nameof(Description));
                }
            }
        }
        public DateTime? DateTaken { get; }
        public byte[] Thumbnail { get; set; }
        public byte[] AttachmentBytes { get; set; }
        public bool IsUploading { get; set; }
        public bool Uploaded { get; set; }
        public bool HasError { get; set; }
        public bool ThumbnailLoaded { get; set; }

        #endregion

        #region FormBuilderElement

        public override FormElement Parent => Field;
        public FormField Field { get; private set; }
        /// <summary>
        /// Attachments report no validation errors of their own, and every read returns a new empty
        /// list.
        /// </summary>
        public override List<ValidationError> ValidationErrors => new List<ValidationError>();

        public void RaisePropertyChanged(string memberName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(memberName));
        }

        public void NotifyOfInformationChanges()
        {
            NotifyFormElementChanged(new FormAttachmentInformationChanged(this));
        }

        #endregion

        /// <summary>
        /// Only stored data is copied: Type, HasError, IsUploading, Thumbnail and AttachmentBytes
        /// are left out. The added date, adder and response type kept from construction are passed
        /// back unchanged.
        /// </summary>
        public AttachmentResponseDTO ToDTO()
        {
            return new AttachmentResponseDTO()
            {
                AttachmentId = AttachmentId,
                FileName = Filename,
                Name = Name,
                Description = Description,
                ImageId = AlternateStorageFileId,
                ThumbnailId = AlternateStorageThumbnailId,
                TakenBy = TakenBy,
                DateTaken = DateTaken,
                AttachmentType = _responseAttachmentType,
                Extension = Extension,
                AddedBy = _addedBy,
                AddedDate = _addedDate,
                Uploaded = Uploaded,
                OriginalUploadId = OriginalUploadId
            };
        }

        internal void SetThumbnail(byte[] bytes)
        {
            // Null or empty data is ignored without any event, so ThumbnailLoaded keeps its old
            // value.
            if (bytes != null && bytes.Length > 0)
            {
                Thumbnail = bytes;
                ThumbnailLoaded = true;

                // An empty property name tells binding listeners that every property may have
                // changed.
                RaisePropertyChanged("");
            }
        }

        internal void SetThumbnail(IWebClientWrapper webClient, Dictionary<string, string> attachmentThumbnailResponses)
        {
            // An attachment with no entry under its AttachmentId is left untouched and raises
            // nothing.
            if (attachmentThumbnailResponses.TryGetValue(AttachmentId, out string thumbnailUrl))
            {
                try
                {
                    Thumbnail = webClient.DownloadData(thumbnailUrl);
                    // A successful download also marks the attachment as uploaded.
                    Uploaded = true;
                }
                catch
                {
                    // Any download failure is swallowed. The thumbnail is cleared and Uploaded is
                    // left unchanged, but ThumbnailLoaded is still set below.
                    Thumbnail = null;
                }
                ThumbnailLoaded = true;

                RaisePropertyChanged("");
            }
        }

        internal void AttachmentUploaded(bool success)
        {
            IsUploading = false;
            // Uploaded becomes true even on failure, and the outcome is kept only in HasError.
            // ThumbnailLoaded is set either way.
            Uploaded = true;
            HasError = !success;
            ThumbnailLoaded = true;

            RaisePropertyChanged("");
        }

        public void GetAttachmentDownloadResponse()
        {
            // Nothing is downloaded here; the action is handed to listeners through a form element
            // event.
            var action = new GetAttachmentDownloadAPIFormAction(Root.FormId, AttachmentId);
            NotifyFormElementChanged(new FormGetAttachmentDownloadAction(this, action));
        }

        /// <summary>
        /// Only images and videos have their own response type; sound, documents and the rest are
        /// saved as Document.
        /// </summary>
        public static VALDANOR.Forms.Responses.Data.AttachmentType GetResponseAttachmentType(string extension)
        {
            // GetRawAttachmentType compares exact strings, so the extension must be lower-case and
            // dot-free. For example, "mp3" gives Sound and therefore Document.
            var type = GetRawAttachmentType(extension);
            switch (type)
            {
                case Fields.AttachmentType.Image:
                    return VALDANOR.Forms.Responses.Data.AttachmentType.Image;

                case Fields.AttachmentType.Video:
                    return VALDANOR.Forms.Responses.Data.AttachmentType.Video;

                default:
                    return VALDANOR.Forms.Responses.Data.AttachmentType.Document;
            }
        }

        private AttachmentType GetAttachmentType()
        {
            if (HasError)
            {
                return Fields.AttachmentType.Error;
            }
            else
            {
                return GetRawAttachmentType(Extension);
            }
        }

        private static AttachmentType GetRawAttachmentType(string extension)
        {
            // Matching is exact and case-sensitive. Anything unlisted, including a null or empty
            // extension, falls to GenericFile.
            switch (extension)
            {
                case "jpg":
                case "jpeg":
                case "png":
                case "bmp":
                    return Fields.AttachmentType.Image;

                case "mp3":
                case "wav":
                case "aac":
                    return Fields.AttachmentType.Sound;

                case "mp4":
                case "mov":
                case "wmv":
                case "avi":
                    return Fields.AttachmentType.Video;

                case "xlsx":
                case "xlsm":
                case "xls":
                case "csv":
                case "xltx":
                case "xltm":
                case "xlt":
                case "ods":
                    return Fields.AttachmentType.Spreadsheet;

                case "doc":
                case "docx":
                case "docm":
                case "dot":
                case "dotx":
                case "dotm":
                case "rtf":
                case "txt":
                    return Fields.AttachmentType.Text;

                case "pdf":
                    return Fields.AttachmentType.Pdf;

                default:
                    return Fields.AttachmentType.GenericFile;
            }
        }

        internal void SetAlternateStorageIds(string alternateStorageFileId, string alternateStorageThumbnailId)
        {
            // Both ids are replaced together, and the two property events are raised before the
            // form element event.
            AlternateStorageFileId = alternateStorageFileId;
            AlternateStorageThumbnailId = alternateStorageThumbnailId;
            RaisePropertyChanged(nameof(AlternateStorageFileId));
            RaisePropertyChanged(nameof(AlternateStorageThumbnailId));
            NotifyFormElementChanged(new FormAttachmentAlternateStorageIdsRecorded(this));
        }

        internal void SetAttachment(AttachmentDownloadResponse response)
        {
            // A null response is ignored and raises no event.
            if (response == null)
            {
                return;
            }
            // Each call creates its own client, which is disposed once the download ends.
            using (var webClient = new WebClientWrapper())
            {
                try
                {
                    AttachmentBytes = webClient.DownloadData(response.SourceUrl);
                }
                catch
                {
                    // Any failure clears the bytes. PropertyChanged is raised in both cases, so
                    // listeners see either outcome.
                    AttachmentBytes = null;
                }
                RaisePropertyChanged(nameof(AttachmentBytes));
            }
        }
        #region Private Fields
        /// <summary>
        /// These three values are set in the constructors and only read again by ToDTO.
        /// </summary>
        private readonly DateTime? _addedDate;
        private readonly long _addedBy;
        private readonly VALDANOR.Forms.Responses.Data.AttachmentType _responseAttachmentType;
        /// <summary>
        /// Only the DTO constructor sets TakenBy; attachments made from a file leave it null.
        /// </summary>
        public readonly string TakenBy;
        #endregion
    }
}
