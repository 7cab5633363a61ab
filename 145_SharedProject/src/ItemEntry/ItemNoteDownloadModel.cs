namespace Shared.Project.ItemEntry
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Cryptography;
    using Core.Sys.XactDocs;
    using Ixrerio.Busi.Transfer;
    using global::Xm8Operations;
    using Caching;
    using Networking.Errors;
    using Ixrerio.Data.ProjDoc;

    /// <summary>
    /// Downloads voice notes.
    /// </summary>
    public class ItemNoteDownloadModel
    {
        /// <summary>
        /// Holds the file names of downloads in progress so a note isn't fetched twice. It is a
        /// plain List, so it assumes calls come from one thread.
        /// </summary>
        private List<string> _currentlyDownloadingVoiceNotes;
        private AttachmentCache _attachments;
        private IXm8ItemEntryOperations _itemEntryOps;

        public ItemNoteDownloadModel(AttachmentCache attachments, IXm8ItemEntryOperations itemEntryOps)
        {
            _attachments = attachments;
            _itemEntryOps = itemEntryOps;
            _currentlyDownloadingVoiceNotes = new List<string>();
        }

        /// <summary>
        /// Determines whether [is voice note download needed] [the specified voice note document].
        /// </summary>
        /// <param name="voiceNoteDoc">The voice note document.</param>
        /// <returns>
        ///   <c>true</c> if [is voice note download needed] [the specified voice note document]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsVoiceNoteDownloadNeeded(TransferItemDoc voiceNoteDoc)
        {
            // Returns false while a download is running or once the cache already has the file.
            var fileName = GetXSSFileName(voiceNoteDoc);
            return !_currentlyDownloadingVoiceNotes.Contains(fileName) &&
                   !_attachments.IsAttachmentAvailable(fileName);
        }

        /// <summary>
        /// Determines whether [is downloading voice note] [the specified voice note document].
        /// </summary>
        /// <param name="voiceNoteDoc">The voice note document.</param>
        /// <returns>
        ///   <c>true</c> if [is downloading voice note] [the specified voice note document]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDownloadingVoiceNote(TransferItemDoc voiceNoteDoc)
        {
            // Once the file reaches the cache this returns false, even if the name is still in the
            // list.
            var fileName = GetXSSFileName(voiceNoteDoc);
            return _currentlyDownloadingVoiceNotes.Contains(fileName) &&
                   !_attachments.IsAttachmentAvailable(fileName);
        }

        /// <summary>
        /// Downloads the voice note.
        /// </summary>
        /// <param name="voiceNote">The voice note.</param>
        /// <returns>Returns true if a download was successful</returns>
        public async Task<bool> DownloadVoiceNote(TransferItemDoc voiceNote)
        {
            // The name is marked as downloading before the await, so a second call made during the
            // download sees it as in progress.
            var xssFileName = GetXSSFileName(voiceNote);
            _currentlyDownloadingVoiceNotes.Add(xssFileName);

            try
            {
                // Downloads into a copy of the cache, keyed by the project GUID of the estimate
                // currently open.
                return await _attachments.AttachmentCacheCopy().Download(_itemEntryOps.EDPL.ED.EstimateDoc.Info.ProjectGUID, xssFileName);
            }
            catch (NetworkTaskException) { }
            finally
            {
                // Always removed, even on failure, so a failed note can be retried.
                _currentlyDownloadingVoiceNotes.Remove(xssFileName);
            }

            // Reached only when a NetworkTaskException was swallowed; any other exception still
            // propagates.
            return false;
        }

        private string GetXSSFileName(TransferItemDoc voiceNoteDoc)
        {
            return voiceNoteDoc.ItemSound.GetSoundFile(CreateAttachmentOptions.None, null);
        }
    }
}
