/*
 * Keeps the text and voice notes attached to one transfer item and records which of them must be
 * written back. Each note list is loaded lazily from the transfer-item helper on first access and
 * then edited in memory. AddNote only marks a note as pending, and SaveNotes later hands pending
 * notes to the add-item model, while RemoveNote deletes the attachment from the estimate and saves
 * at once. Voice-note audio is copied under the attachment path and queued for upload when
 * created. It can be read back from bytes held on the sound document or from the attachment cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Shared.Caching;
using Shared.Interfaces;
using Shared.Logging;
using Shared.Managers;
using Shared.SyncQueue.Interfaces.Estimate;
using Shared.SyncQueue.Interfaces.Shared;
using Core.Data;
using Core.Sys;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    public class ItemNotesModel
    {
        /// <summary>
        /// Stays null until first read through VoiceNoteDocs; after that the loaded list is edited
        /// in place.
        /// </summary>
        private List<TransferItemDoc> _voiceNoteDocs;
        private List<TransferItemDoc> _textNoteDocs;
        private TransferItemHelper _transferItemHelper;

        private int _transferItemId;
        /// <summary>
        /// Holds notes that were added or marked updated but not yet written. SaveNotes clears only
        /// the entries it finds in NoteDocs.
        /// </summary>
        private List<TransferItemDoc> _attachmentsToSave;
        private AttachmentCache _attachments;
        private AddItemModel _addItemModel;
        private IXm8ItemEntryOperations _xm8ItemEntryOps;
        private IFileSystem _fileSystem;
        private IPreferences _preferences;
        private string _attachmentPath;

        private EstimateKeyPlus _estKey;

        public List<TransferItemDoc> NoteDocs
        {
            // Built fresh on each read, so callers can change the attachment lists while iterating
            // it. OrderBy is stable, so notes with equal timestamps keep text notes before voice
            // notes. Reading it can also rewrite future timestamps through UpdateTimeForItem.
            get { return TextNoteDocs.Concat(VoiceNoteDocs).OrderBy(UpdateTimeForItem).ToList(); }
        }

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
            AttachmentCache attachments, IFileSystem fileSystem, string attachmentPath,
            EstimateKeyPlus estKey, TransferItemHelper transferItemHelper, IPreferences preferences = null)
        {
            // Falls back to a preferences object from the factory manager when none is passed.
            // Only GetTempPath reads it.
            _preferences = preferences ?? FactoryManager
                .PreferenceFactory
                .Create();

            _addItemModel = addItemModel;
            _transferItemId = transferItemId;
            _transferItemHelper = transferItemHelper;
            _xm8ItemEntryOps = xm8ItemEntryOps;
            _attachments = attachments;
            _fileSystem = fileSystem;
            _attachmentPath = attachmentPath;
            _estKey = estKey;
            _attachmentsToSave = new List<TransferItemDoc>();
        }

        public TransferItemDoc CreateTextNote(string textNote)
        {
            var noteDoc = TransferItemDoc.Create();
            noteDoc.Type = TransferItemType.Note;
            noteDoc.ItemNote.Text = textNote;
            noteDoc.Attached = true;
            noteDoc.DateTimeStamp = new XWDateTime(true);
            noteDoc.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;
            return noteDoc;
        }

        public TransferItemDoc CreateVoiceNote(DateTime date, string description, string filePath)
        {
            TransferItemDoc noteDoc = TransferItemDoc.Create();
            noteDoc.Type = TransferItemType.Sound;
            noteDoc.Attached = true;
            noteDoc.ItemAutoCreated = Ixrerio.Data.ProjDoc.ItemAutoCreatedType.User;
            noteDoc.DateTimeStamp = new XWDateTime(date, SaveFormat.DateTime);
            noteDoc.ItemSound = CreateSoundDoc(date, description, filePath);

            return noteDoc;
        }

        public ItemSoundDoc CreateSoundDoc(DateTime date, string description, string filePath)
        {
            var soundDoc = new ItemSoundDoc
            {
                DateTaken = new XWDateTime(date),
                Desc = description
            };

            // The file name taken from the sound document decides where the copy goes under the
            // attachment path, and the same name is queued for upload.
            string soundFile = soundDoc.GetSoundFile(true);
            string noteFilePath = _fileSystem.Path.Combine(_attachmentPath, soundFile);

            // With a null or missing source path the sound document is still returned, but nothing
            // is copied and no upload is queued.
            if (filePath != null && _fileSystem.File.Exists(filePath))
            {
                CreateParentDirectoryIfNeeded(noteFilePath, _fileSystem);

                byte[] bytes = _fileSystem.File.ReadAllBytes(filePath);
                _fileSystem.File.WriteAllBytes(noteFilePath, bytes);

                QueueVoiceNoteUpload(soundFile);
            }

            return soundDoc;
        }

        public void AddNote(TransferItemDoc noteDoc)
        {
            // Types other than Note and Sound are added to neither list but are still marked for
            // saving below.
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

            MarkAttachmentUpdated(noteDoc);
        }

        public void RemoveNote(TransferItemDoc noteDoc)
        {
            // The attachment is deleted from the estimate and the estimate saved before the
            // in-memory lists change, so removal takes effect at once instead of waiting for
            // SaveNotes.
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

        public void MarkAttachmentUpdated(TransferItemDoc note)
        {
            _attachmentsToSave.Add(note);
        }

        public void SaveNotes(int[] parentIds)
        {
            // NoteDocs returns a new list, so removing from _attachmentsToSave inside this loop
            // does not disturb the iteration.
            foreach (TransferItemDoc noteDoc in NoteDocs)
            {
                if (_attachmentsToSave.Contains(noteDoc))
                {
                    // A voice note is saved only when its file under the attachment path exists
                    // and is non-empty. Either way, the note is dropped from the pending list
                    // below.
                    if (IsValidVoiceNote(noteDoc))
                    {
                        _addItemModel.SaveAttachment(parentIds, noteDoc);
                    }
                    else if (noteDoc.Type == TransferItemType.Note)
                    {
                        _addItemModel.SaveAttachment(parentIds, noteDoc);
                    }

                    _attachmentsToSave.Remove(noteDoc);
                }
            }
        }

        public string GetTempPath(string fileName)
        {
            // Temp files go under the preferences' volatile storage directory, and that folder is
            // created if missing before the path is returned.
            string noteFilePath = _fileSystem.Path.Combine(_preferences.VolatileStorageDir, fileName);
            CreateParentDirectoryIfNeeded(noteFilePath, _fileSystem);

            return noteFilePath;
        }

        public bool WriteSoundToDisk(ItemSoundDoc soundDoc, string outputPath)
        {
            return WriteSoundToDisk(soundDoc, outputPath, _attachments, _fileSystem);
        }

        public static bool WriteSoundToDisk(ItemSoundDoc soundDoc, string outputPath, AttachmentCache attachmentCache, IFileSystem fileSystem)
        {
            // The parent folder is created even when nothing is written afterward, for example
            // when soundDoc is null.
            CreateParentDirectoryIfNeeded(outputPath, fileSystem);

            if (soundDoc != null)
            {
                // Bytes held on the sound document take priority, and the cached server copy is
                // used only when they are absent.
                if (soundDoc.Sound != null)
                {
                    File.WriteAllBytes(outputPath, soundDoc.Sound);
                    return true;
                }

                return CopyFromXSSPath(soundDoc, outputPath, attachmentCache, fileSystem);
            }

            return false;
        }

        private static bool CopyFromXSSPath(ItemSoundDoc soundDoc, string outputPath, AttachmentCache attachmentCache, IFileSystem fileSystem)
        {
            // Returns false when the file is not in the attachment cache or when the cached copy
            // is missing or empty.
            string fileName = soundDoc.GetSoundFile(false);
            if (!attachmentCache.IsCached(fileName))
            {
                return false;
            }

            string inputPath = attachmentCache.PathFor(fileName);
            if (IsValidFile(inputPath))
            {
                File.WriteAllBytes(outputPath, fileSystem.File.ReadAllBytes(inputPath));
                return true;
            }

            return false;
        }

        public string GetVoiceNoteXssPath(TransferItemDoc voiceNote)
        {
            // Returns the cache path only when the cache holds a non-empty copy of the file, and
            // null otherwise.
            string xssFileName = voiceNote.ItemSound.GetSoundFile(false);
            if (_attachments.IsCached(xssFileName))
            {
                var pathToFile = _attachments.PathFor(xssFileName);
                if (IsValidFile(pathToFile))
                {
                    return pathToFile;
                }
            }

            return null;
        }
        
        private void RemoveNoteAttachment(TransferItemDoc attachment)
        {
            _xm8ItemEntryOps.DeleteItem(attachment.RefItemID);
            _xm8ItemEntryOps.SaveEstimate();
        }

        private DateTime UpdateTimeForItem(TransferItemDoc transferItem)
        {
            // Only timestamps later than the current time are touched. Such a timestamp is
            // converted with ToLocalTime and stored back on the note, so the change persists and
            // the note sorts by the adjusted time.
            if (transferItem.DateTimeStamp.DateTime > DateTime.Now)
            {
                transferItem.DateTimeStamp = new XWDateTime(transferItem.DateTimeStamp.DateTime.ToLocalTime(), SaveFormat.DateTime);
            }

            return transferItem.DateTimeStamp.DateTime;
        }

        private void ClearVoiceNoteFromFilesystem(TransferItemDoc note)
        {
            string noteFilePath = PathForVoiceNote(note);
            // Deletes only the local copy under the attachment path, and a file that is already
            // missing is ignored.
            if (_fileSystem.File.Exists(noteFilePath))
            {
                _fileSystem.File.Delete(noteFilePath);
            }
        }

        private bool IsValidVoiceNote(TransferItemDoc noteDoc)
        {
            return noteDoc.Type == TransferItemType.Sound && IsValidFile(PathForVoiceNote(noteDoc));
        }

        /// <summary>
        /// A zero-length file returns false just like a missing one.
        /// </summary>
        public static bool IsValidFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            if (new FileInfo(filePath).Length <= 0)
            {
                return false;
            }

            return true;
        }

        private string PathForVoiceNote(TransferItemDoc note)
        {
            return _fileSystem.Path.Combine(_attachmentPath,
                note.ItemSound.GetSoundFile(false));
        }

        private static void CreateParentDirectoryIfNeeded(string filePath, IFileSystem fileSystem)
        {
            var directoryFactory = fileSystem.Directory;
            // Takes the parent of the given file path rather than the path itself, so callers pass
            // the full file path.
            var parentDirectoryInfo = directoryFactory.GetParent(filePath);

            if (!directoryFactory.Exists(parentDirectoryInfo.FullName))
            {
                directoryFactory.CreateDirectory(parentDirectoryInfo.FullName);
            }
        }

        /// <summary>
        /// Supplies this model's estimate key as the source of the project GUID.
        /// </summary>
        private void QueueVoiceNoteUpload(string xssFileName) => QueueVoiceNoteUpload(xssFileName, _estKey);

        /// <summary>
        /// Queues an upload of the file as a sound attachment for the given estimate. The builder
        /// and the queue manager are resolved from the IoC container on each call.
        /// </summary>
        public static void QueueVoiceNoteUpload(string xssFileName, EstimateKeyPlus estKey)
        {
            var queueTaskBuilder = IoC.IoCContainer.Instance.Resolve<IEstimateQueueTaskBuilder>();
            var queueManager = IoC.IoCContainer.Instance.Resolve<IQueueManager<IEstimateQueueItem>>();

            // A null key leaves the project GUID null instead of throwing.
            queueTaskBuilder.ProjectGUID = estKey?.ProjectID;
            queueTaskBuilder.AddAttachmentTask(xssFileName, AttachmentTypeEnum.Sound);

            queueManager.Enqueue(queueTaskBuilder.Build());
        }
    }
}
