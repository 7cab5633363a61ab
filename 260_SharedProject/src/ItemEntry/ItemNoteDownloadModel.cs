using System.Collections.Generic;
using Shared.Networking.Errors;
using System.Threading.Tasks;
using Shared.Caching;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Ixrerio.Busi.Transfer;
using Xm8Operations;

namespace Shared.Project.ItemEntry
{
    /// <summary>
    /// Tracks voice note downloads in progress, so the UI can tell apart needing a download,
    /// downloading and cached. The list is not locked, so it assumes calls come from one thread.
    /// </summary>
    public class ItemNoteDownloadModel
    {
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
        /// Returns true if we are not currently downloading this sound file and it is not cached
        /// </summary>
        public bool IsVoiceNoteDownloadNeeded(TransferItemDoc voiceNoteDoc)
        {
            string xssFileName = GetXSSFileName(voiceNoteDoc);
            return !_currentlyDownloadingVoiceNotes.Contains(xssFileName) && !_attachments.IsCached(xssFileName);
        }

        /// <summary>
        /// Returns true if we are currently downloading this sound file, but it is not cached yet
        /// </summary>
        public bool IsDownloadingVoiceNote(TransferItemDoc voiceNoteDoc)
        {
            string xssFileName = GetXSSFileName(voiceNoteDoc);
            return _currentlyDownloadingVoiceNotes.Contains(xssFileName) && !_attachments.IsCached(xssFileName);
        }

        /// <summary>
        /// Download the voice note from the estimate's server into our cache
        ///
        /// Returns false should a <see cref="NetworkTaskException"/> occur
        /// </summary>
        public async Task<bool> DownloadVoiceNote(TransferItemDoc voiceNote)
        {
            // Files are keyed by the sound file name built without attachment options, the same
            // key the cache uses.
            string xssFileName = GetXSSFileName(voiceNote);

            // The name is added before awaiting so that IsDownloadingVoiceNote reports true during
            // the download. The finally block removes it on success, on false and on any
            // exception.
            _currentlyDownloadingVoiceNotes.Add(xssFileName);

            try
            {
                // Downloads through a copy of the cache, by project GUID and file name.
                return await _attachments
                    .AttachmentCacheCopy()
                    .Download(_itemEntryOps.EDPL.ED.EstimateDoc.Info.ProjectGUID, xssFileName);
            }
            catch (NetworkTaskException)
            {
                return false;
            }
            finally
            {
                _currentlyDownloadingVoiceNotes.Remove(xssFileName);
            }
        }

        private string GetXSSFileName(TransferItemDoc voiceNoteDoc)
        {
            return voiceNoteDoc.ItemSound.GetSoundFile(false);
        }
    }
}
