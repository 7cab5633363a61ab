namespace Shared.Project.ItemEntry
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Abstractions;
    using System.Linq;
    using Core.Data;
    using Core.Sys;
    using Core.Sys.XactDocs;
    using Interfaces;
    using Logging;
    using Managers;
    using Shared.Data;
    using Shared.IoC;
    using Shared.SyncQueue.Interfaces.Estimate;
    using Shared.SyncQueue.Interfaces.Shared;
    using Jalterel.Core.Project;
    using Ixrerio.Busi.Transfer;
    using Ixrerio.Data.ProjDoc;
    using ItemAutoCreatedType = Ixrerio.Data.ProjDoc.ItemAutoCreatedType;
    using global::Xm8Operations;
    using Caching;

    /// <summary>
    /// Manages notes for an item.
    /// </summary>
    public class ItemNotesModel
    {
        private List<TransferItemDoc> _voiceNoteDocs;
        private List<TransferItemDoc> _textNoteDocs;
        private TransferItemHelper _transferItemHelper;
        private int _transferItemId;
        private List<TransferItemDoc> _attachmentsToSave;
        private AttachmentCache _attachments;
        private AddItemModel _addItemModel;
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private readonly IFileSystem _fileSystem;
        private readonly IPreferences _preferences;
        private string _attachmentPath;
        private readonly string _projectGuid;

        /// <summary>
        /// Built new on every read, sorted by timestamp, so adding to the returned list does not
        /// change the model.
        /// </summary>
        public List<TransferItemDoc> NoteDocs
        {
            get
            {
                return TextNoteDocs
                    .Concat(VoiceNoteDocs)
                    .OrderBy(UpdateTimeForItem)
                    .ToList();
            }
        }

        /// <summary>
        /// Loaded lazily on first access and cached; later changes go only through AddNote and
        /// RemoveNote.
        /// </summary>
        private List<TransferItemDoc> VoiceNoteDocs
        {
            get
            {
                if (_voiceNoteDocs == null)
                {
                    _voiceNoteDocs = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Sound, _transferItemId);
                }

                return _voiceNoteDocs;
            }
        }

        private List<TransferItemDoc> TextNoteDocs
        {
            get
            {
                if (_textNoteDocs == null)
                {
                    _textNoteDocs = _transferItemHelper.FindAttachmentsOfType(TransferItemType.Note, _transferItemId);
                }

                return _textNoteDocs;
            }
        }

        public ItemNotesModel(AddItemModel addItemModel, int transferItemId, IXm8ItemEntryOperations xm8ItemEntryOps,
            AttachmentCache attachments, IFileSystem fileSystem, string attachmentPath, string projectGuid, IPreferences preferences = null)
        {
            _preferences = preferences ?? FactoryManager.PreferenceFactory.Create();
            _addItemModel = addItemModel;
            _transferItemId = transferItemId;
            _transferItemHelper = new TransferItemHelper(xm8ItemEntryOps);
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _attachments = attachments;
            _fileSystem = fileSystem;
            _attachmentPath = attachmentPath;
            _projectGuid = projectGuid;
            _attachmentsToSave = new List<TransferItemDoc>();
        }

        /// <summary>
        /// Given the text create a doc.
        /// </summary>
        /// <param name="textNote">The text in the note.</param>
        /// <returns>The transferable document.</returns>
        public TransferItemDoc CreateTextNote(string textNote)
        {
            var noteDoc = TransferItemDoc.Create();
            noteDoc.Type = TransferItemType.Note;
            noteDoc.ItemNote.Text = textNote;
            noteDoc.Attached = true;
            noteDoc.DateTimeStamp = new XWDateTime(true);
            noteDoc.ItemAutoCreated = ItemAutoCreatedType.User;
            return noteDoc;
        }

        /// <summary>
        /// Given the date, description, and path to a wav, create a voice note transferable document.
        /// </summary>
        /// <param name="date">The date the voice note is associated with.</param>
        /// <param name="description">The description given by the user.</param>
        /// <param name="filePath">The path to the file.</param>
        /// <returns>The voice note document created.</returns>
        public TransferItemDoc CreateVoiceNote(DateTime date, string description, string filePath)
        {
            var voiceNote = TransferItemDoc.Create();
            voiceNote.Type = TransferItemType.Sound;
            voiceNote.Attached = true;
            voiceNote.ItemAutoCreated = ItemAutoCreatedType.User;
            voiceNote.DateTimeStamp = new XWDateTime(date, SaveFormat.DateTime);
            var soundDoc = CreateSoundDoc(date, description, filePath);
            voiceNote.ItemSound = soundDoc;

            return voiceNote;
        }

        /// <summary>
        /// Creates the sound doc.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <param name="description">The description.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>A sound doc.</returns>
        public ItemSoundDoc CreateSoundDoc(DateTime date, string description, string filePath)
        {
            var soundDoc = new ItemSoundDoc
            {
                DateTaken = new XWDateTime(date, SaveFormat.DateTime),
                Desc = description
            };

            // The project GUID is part of the naming options here, unlike the lookups elsewhere,
            // which use CreateAttachmentOptions.None.
            var xsvPath = soundDoc.GetSoundFile(new CreateAttachmentOptions(_projectGuid), null);
            var outputPath = _fileSystem.Path.Combine(_attachmentPath, xsvPath);
            // If the recording is missing, the sound doc is still returned, but nothing is copied
            // or queued.
            if (filePath != null && _fileSystem.File.Exists(filePath))
            {
                CreateParentDirectoryIfNeeded(outputPath, _fileSystem);
                var bytesWav = _fileSystem.File.ReadAllBytes(filePath);
                _fileSystem.File.WriteAllBytes(outputPath, bytesWav);
                // Queued only after the file is written, so the upload task never refers to a file
                // that is not there yet.
                QueueVoiceNoteUpload(xsvPath);
            }

            return soundDoc;
        }

        /// <summary>
        /// Adds the note.
        /// </summary>
        /// <param name="noteDoc">The note to be added.</param>
        public void AddNote(TransferItemDoc noteDoc)
        {
            switch (noteDoc.Type)
            {
                case TransferItemType.Note:
                    TextNoteDocs?.Add(noteDoc);
                    ItemsLogger.TextNoteAdded();
                    break;
                case TransferItemType.Sound:
                    VoiceNoteDocs?.Add(noteDoc);
                    ItemsLogger.VoiceNoteAdded();
                    break;
            }

            // Only notes marked here, or through MarkAttachmentUpdated, are written by SaveNotes.
            MarkAttachmentUpdated(noteDoc);
        }

        /// <summary>
        /// Removes a note.
        /// </summary>
        /// <param name="noteDoc">The note to be removed.</param>
        public void RemoveNote(TransferItemDoc noteDoc)
        {
            // The attachment is deleted from the estimate and saved before the local lists change.
            // If that step throws, the note stays in the list.
            RemoveNoteAttachment(noteDoc);
            switch (noteDoc.Type)
            {
                case TransferItemType.Note:
                    TextNoteDocs?.Remove(noteDoc);
                    ItemsLogger.TextNoteDeleted();
                    break;
                case TransferItemType.Sound:
                    VoiceNoteDocs?.Remove(noteDoc);
                    ClearVoiceNoteFromFilesystem(noteDoc);
                    ItemsLogger.VoiceNoteDeleted();
                    break;
            }
        }

        /// <summary>
        /// Marks the attachment updated.
        /// </summary>
        /// <param name="note">The note.</param>
        public void MarkAttachmentUpdated(TransferItemDoc note)
        {
            _attachmentsToSave.Add(note);
        }

        /// <summary>
        /// Commits notes to the project doc.
        /// </summary>
        public void SaveNotes(int[] parentIds)
        {
            // Enumerates a fresh copy, so removing from _attachmentsToSave inside the loop is
            // allowed.
            foreach (var noteDoc in NoteDocs)
            {
                if (_attachmentsToSave.Contains(noteDoc))
                {
                    // A voice note is saved only when its file exists under the attachment path
                    // and is not empty. Otherwise it is dropped from the pending set without being
                    // saved.
                    if (IsValidVoiceNote(noteDoc))
                    {
                        _addItemModel.SaveAttachment(parentIds, noteDoc);
                    }
                    else if (noteDoc.Type == TransferItemType.Note)
                    {
                        _addItemModel.SaveAttachment(parentIds, noteDoc);
                    }

                    // Removed whether or not it was saved, so an invalid voice note is not retried
                    // on the next save.
                    _attachmentsToSave.Remove(noteDoc);
                }
            }
        }

        /// <summary>
        /// Gets the full path for a temp file.
        /// </summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>The full path of the file in Volatile Storage.</returns>
        public string GetTempPath(string fileName)
        {
            var path = _fileSystem.Path.Combine(_preferences.VolatileStorageDir, fileName);
            CreateParentDirectoryIfNeeded(path, _fileSystem);
            return path;
        }

        /// <summary>
        /// Writes the specified sound doc to disk. If the specified sound doc
        /// has data, that data will be written to disk. However, if the sound doc
        /// does not have any data, this doc is instructed to check if its
        /// referenced file is available in the AttchmentCache. 
        /// </summary>
        /// <param name="soundDoc">the sound doc to save.</param>
        /// <param name="outputPath">the output path.</param>
        /// <returns>True if a valid file was saved. False otherwise.</returns>
        public bool WriteSoundToDisk(ItemSoundDoc soundDoc, string outputPath)
        {
            return WriteSoundToDisk(soundDoc, outputPath, _attachments, _fileSystem);
        }

        /// <summary>
        /// Writes the specified sound doc to disk. If the specified sound doc
        /// has data, that data will be written to disk. However, if the sound
        /// does not have any data, this doc is instructed to check if its
        /// referenced file is available in the AttchmentCache.
        /// </summary>
        /// <param name="soundDoc">the sound doc to save.</param>
        /// <param name="outputPath">the output path.</param>
        /// <param name="attachmentCache">the attachment cache to use.</param>
        /// <param name="fileSystem">the reference to the file system we're working with.</param>
        /// <returns>True if a valid file was saved. False otherwise.</returns>
        public static bool WriteSoundToDisk(ItemSoundDoc soundDoc, string outputPath, AttachmentCache attachmentCache, IFileSystem fileSystem)
        {
            // The directory is created before the null check, so a null sound doc still creates
            // the folder.
            CreateParentDirectoryIfNeeded(outputPath, fileSystem);
            if (soundDoc == null)
            {
                return false;
            }

            // Sound bytes held in memory take priority over any cached file.
            if (soundDoc.Sound != null)
            {
                // Writes through System.IO.File, not the passed file system.
                File.WriteAllBytes(outputPath, soundDoc.Sound);
                return true;
            }

            return CopyFromXSSPath(soundDoc, outputPath, attachmentCache, fileSystem);
        }

        private static bool CopyFromXSSPath(ItemSoundDoc soundDoc, string outputPath, AttachmentCache attachmentCache,
            IFileSystem fileSystem)
        {
            var xssFileName = soundDoc.GetSoundFile(CreateAttachmentOptions.None, null);
            // Returns false while the cache has no copy yet; the caller may need
            // ItemNoteDownloadModel to fetch it first.
            if (!attachmentCache.IsAttachmentAvailable(xssFileName))
            {
                return false;
            }

            var xssPath = attachmentCache.GetAttachmentPath(xssFileName);
            if (IsValidFile(xssPath))
            {
                File.WriteAllBytes(outputPath, fileSystem.File.ReadAllBytes(xssPath));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the voice note from xss.
        /// </summary>
        /// <param name="voiceNote">The voice note.</param>
        /// <returns>The path to the WAV file.</returns>
        public string GetVoiceNoteXssPath(TransferItemDoc voiceNote)
        {
            var xssFileName = voiceNote.ItemSound.GetSoundFile(CreateAttachmentOptions.None, null);
            if (_attachments.IsAttachmentAvailable(xssFileName))
            {
                var xssPath = _attachments.GetAttachmentPath(xssFileName);
                if (IsValidFile(xssPath))
                {
                    return xssPath;
                }
            }

            return null;
        }

        private void RemoveNoteAttachment(TransferItemDoc attachment)
        {
            _xm8ItemEntryOps.DeleteItem(attachment.RefItemID);
            _xm8ItemEntryOps.SaveEstimate();
        }

        /// <summary>
        /// A timestamp in the future is treated as UTC and converted to local time. The converted
        /// value is written back to the doc, so sorting changes it.
        /// </summary>
        private DateTime UpdateTimeForItem(TransferItemDoc transferItem)
        {
            if (transferItem.DateTimeStamp.DateTime > DateTime.Now)
            {
                transferItem.DateTimeStamp = new XWDateTime(transferItem.DateTimeStamp.DateTime.ToLocalTime(), SaveFormat.DateTime);
            }

            return transferItem.DateTimeStamp.DateTime;
        }

        private void ClearVoiceNoteFromFilesystem(TransferItemDoc note)
        {
            var pathForVoiceNote = PathForVoiceNote(note);
            if (_fileSystem.File.Exists(pathForVoiceNote))
            {
                _fileSystem.File.Delete(pathForVoiceNote);
            }
        }

        private bool IsValidVoiceNote(TransferItemDoc noteDoc)
        {
            return noteDoc.Type == TransferItemType.Sound &&
                   IsValidFile(PathForVoiceNote(noteDoc));
        }

        /// <summary>
        /// Determines whether or not the specified file is valid or not
        /// </summary>
        /// <param name="filePath">the file to check</param>
        /// <returns>True if the file exists and is valid. False otherwise.</returns>
        public static bool IsValidFile(string filePath)
        {
            // Uses System.IO directly, so it checks the real disk rather than the injected file
            // system.
            if (!File.Exists(filePath))
            {
                return false;
            }

            var fileInfo = new FileInfo(filePath);
            // An empty file counts as invalid, such as a recording that failed part way.
            if (fileInfo.Length <= 0)
            {
                return false;
            }

            return true;
        }

        private string PathForVoiceNote(TransferItemDoc note)
        {
            return _fileSystem.Path.Combine(_attachmentPath, note.ItemSound.GetSoundFile(CreateAttachmentOptions.None, null));
        }

        private static void CreateParentDirectoryIfNeeded(string filePath, IFileSystem fileSystem)
        {
            var directory = fileSystem.Directory;
            // Expects a path with a parent folder; a root path gives null here and fails on
            // FullName.
            var parentFolder = directory.GetParent(filePath);
            if (!directory.Exists(parentFolder.FullName))
            {
                directory.CreateDirectory(parentFolder.FullName);
            }
        }

        private void QueueVoiceNoteUpload(string xssFileName)
        {
            QueueVoiceNoteUpload(xssFileName, _projectGuid);
        }

        /// <summary>
        /// Queues a voice note to upload
        /// </summary>
        /// <param name="xssFileName">File Name to upload</param>
        /// <param name="projectGuid">Project to queue upload for</param>
        public static void QueueVoiceNoteUpload(string xssFileName, string projectGuid)
        {
            var builder = IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            var queue = IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();

            builder.ProjectGUID = projectGuid;
            // Queued as a voice attachment for the given project; the false flag is passed as it
            // stands.
            builder.AddAttachmentTask(xssFileName, AttachmentTypeEnum.Sound, false);
            queue.Enqueue(builder.Build());
        }
    }
}
