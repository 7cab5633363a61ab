/*
 * Publishes an item's notes to observers as live data and passes voice-note download queries to an
 * ItemNoteDownloadModel. UpdateItemModel must run before the other members, because it sets the
 * notes model and creates the download model. The download model is created only once, so later
 * item updates keep the same one. Every change to the notes list is published through PostNotes.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared;
using EldeRex.AndroidShared.LiveData;
using Ixrerio.Busi.Transfer;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class ItemNotesViewModel
    {
        #region Properties
        public ItemNoteDownloadModel NoteDownloadModel { get; private set; }

        private ItemNotesModel _notesModel;

        private readonly MutableLiveData<List<TransferItemDoc>> _noteDocs = new MutableLiveData<List<TransferItemDoc>>();
        public ILiveData<List<TransferItemDoc>> NoteDocs => _noteDocs;

        private readonly SingleLiveEvent<bool> _onDownloadFinished = new SingleLiveEvent<bool>();
        public ILiveData<bool> OnDownloadFinished => _onDownloadFinished;
        #endregion //Properties

        public void UpdateItemModel(ItemDetailModel itemModel)
        {
            if (itemModel == null)
            {
                return;
            }

            _notesModel = itemModel.ItemNotesModel;
            NoteDownloadModel = NoteDownloadModel ?? ModelManager.CurrentProjectModel.ItemModelFactory.CreateItemNoteDownloadModel();
            PostNotes();
        }

        #region Event Handlers
        public void DownloadVoiceNote(TransferItemDoc voiceNote)
        {
            // Runs the download off the calling thread and posts the true or false result. If the
            // download throws, no result is posted.
            Task.Run(async () =>
            {
                bool voiceNoteDownloaded = await NoteDownloadModel.DownloadVoiceNote(voiceNote);
                _onDownloadFinished.PostValue(voiceNoteDownloaded);
            });
        }

        public void DeleteNote(TransferItemDoc noteItem)
        {
            _notesModel.RemoveNote(noteItem);
            PostNotes();
        }

        public void RefreshNotes()
        {
            PostNotes();
        }
        #endregion //Event Handlers

        public bool IsVoiceNoteDownloadNeeded(TransferItemDoc voiceNote)
        {
            return NoteDownloadModel.IsVoiceNoteDownloadNeeded(voiceNote);
        }

        public bool IsDownloadingVoiceNote(TransferItemDoc voiceNote)
        {
            return NoteDownloadModel.IsDownloadingVoiceNote(voiceNote);
        }

        public TransferItemDoc NoteAt(int position)
        {
            // Returns null for a negative or out-of-range position; for example, with 3 notes,
            // position 3 gives null.
            if (_notesModel.NoteDocs.Count > position && position >= 0)
            {
                return _notesModel.NoteDocs[position];
            }
            return null;
        }

        public string FilePathForNote(TransferItemDoc voiceNote)
        {
            return _notesModel.GetVoiceNoteXssPath(voiceNote);
        }
        
        private void PostNotes()
        {
            // Posts null while no notes model has been set.
            _noteDocs.PostValue(_notesModel?.NoteDocs);
        }
    }
}
