/*
 * Drives an attachment pad that edits one current note and spreads multi-file imports across
 * several notes. Imported photos or sounds fill the current note with the first item, and each
 * further item goes to AddNoteFromBytes subscribers, which create the extra notes. The visibility
 * of the internal check box and of the coverage controls comes from the core state's availability
 * flags and the current note. Subscribers to RemoveHandlers are told when CleanUp runs so they can
 * detach.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.Presenter
{
	public class AttachmentPadPresenter : Presenter<AttachmentPadModel>
	{
		private readonly ICoreState _state;
		private readonly Dispatcher _dispatcher;
		private bool _isAddingAttachments;
		private bool _showErrorAddingImages;
		private string _attachmentErrorMessage;

		/// <summary>
		/// Raised once for each extra imported item, with its type, bytes, file name, date (null
		/// for sounds) and error flag.
		/// </summary>
		public event Action<AttachmentTypeEnum, byte[], string, XWDateTime, bool> AddNoteFromBytes;
		public event Action<AttachmentPadPresenter> RemoveHandlers;
		private Note _currentNote = Note.EmptyNote; // need to initialize with empty note in order to not flag weird nullReference exceptions on inspection form
		public Action OnRtfTextChanged;

		// C'tor
		public AttachmentPadPresenter(ICoreState state, Dispatcher dispatcher)
			: base(new AttachmentPadModel())
		{
			_state = state;
			_dispatcher = dispatcher;

			AttachmentTypeCollection = new ObservableCollection<string> { RS.EDPL_NOTE, RS.REP_UI_PROP_IMAGE, RS.NOTE_TYPE_SOUND, RS.LINE_BREAK };

			var rtfEditorModel = new RtfEditorModel(state);
			RtfEditorPresenter = new RtfEditorPresenter(rtfEditorModel);
		}

		public RtfEditorPresenter RtfEditorPresenter { get; private set; }

		public bool ShowErrorAddingAttachment
		{
			get { return _showErrorAddingImages; }
			set
			{
				_showErrorAddingImages = value;
				OnChange(() => ShowErrorAddingAttachment);
			}
		}

		public string AttachmentErrorMessage
		{
			get { return _attachmentErrorMessage; }
			set
			{
				_attachmentErrorMessage = value;
				OnChange(() => AttachmentErrorMessage);
			}
		}

		public bool IsAddingAttachments
		{
			get { return _isAddingAttachments; }
			set 
			{ 
				_isAddingAttachments = value;
				OnChange(() => IsAddingAttachments);
			}
		}

		public Note CurrentNote
		{
			// Whenever the field is null, for example after the setter received null, the getter
			// falls back to a freshly configured empty note, so the visibility getters can read
			// NoteType without a null check.
			get { return _currentNote ?? (_currentNote = SetUpEmptyNote()); }
			set 
			{ 
				_currentNote = value;
				// Only a non-null note is given this presenter's dispatcher; a null value is
				// replaced lazily by the getter.
				if (_currentNote != null)
				{
					_currentNote.Dispatcher = _dispatcher;
				}
				OnChange(String.Empty);
			}
		}

		public ObservableCollection<CoverageDataRow> CoverageCollection { get; internal set; }

		public ObservableCollection<String> AttachmentTypeCollection { get; private set; }

		public String AttachedText { get; set; }

		public bool IsInternalCheckBoxVisible
		{
			get
			{
				// Internal notes are offered only when the feature is enabled and the note is a
				// plain text note, not an image or sound.
				if (!_state.IsAvailable(AvailableEnum.EnableInternalNotesOnEstimates))
				{
					return false;
				}
				return CurrentNote.NoteType == AttachmentTypeEnum.Note;
			}
		}
		public bool IsCoverageVisible
		{
			get
			{
				bool isVisible = _state.IsAvailable(AvailableEnum.IsCoverageEnabled) && CurrentNote.NoteType == AttachmentTypeEnum.Note;
				// A note backed by an ItemNoteDoc is decided by its line-break flag alone:
				// coverage shows unless that document is used as a line break.
				if (CurrentNote != null && CurrentNote.ItemNoteDoc != null)
				{
					return !CurrentNote.ItemNoteDoc.IsUsedAsLineBreak;
				}
				return isVisible;
			}
		}
		public override void Initialized()
		{
		}
		public void CleanUp()
		{
			// Lets every subscriber detach its handlers from this presenter.
			SysAction.RunAction(RemoveHandlers, this);
		}
		public void ProcessImages(List<Busi.PhotoObject> photos)
		{
			if (photos == null)
			{
				return;
			}
			// With three photos, for example, the first fills CurrentNote and sets the current
			// user as TakenBy, and the other two each raise AddNoteFromBytes as Image notes.
			bool firstPass = true;

			foreach (var photo in photos)
			{
				if (firstPass)
				{
					CurrentNote.HasError = photo.HasError;
					CurrentNote.ImageData = (photo.ImageBytes);
					CurrentNote.ImageName = photo.FileName;
					CurrentNote.TakenBy = (_state.UserRecord.Name);
					CurrentNote.SelectedDate = photo.Date;
					firstPass = false;
				}
				else
				{
					SysAction.RunAction(AddNoteFromBytes, AttachmentTypeEnum.Image, photo.ImageBytes, photo.FileName, photo.Date, photo.HasError);
				}
			}
		}
		public void ProcessSounds(Dictionary<String, Byte[]> dictOfBytes)
		{
			if (dictOfBytes == null)
				return;

			bool firstPass = true;

			foreach (string fileName in dictOfBytes.Keys)
			{
				// Null keys are skipped and do not use up the first pass, so the first non-null
				// entry goes to CurrentNote.
				if (fileName == null)
					continue;
				if (firstPass)
				{
					CurrentNote.SoundData = dictOfBytes[fileName];
					firstPass = false;
				}
				else
				{
					// All subsequent bytes added with AddNoteFromBytes.
					SysAction.RunAction(AddNoteFromBytes, AttachmentTypeEnum.Sound, dictOfBytes[fileName], fileName, null, false);
				}
			}
		}

		private static Note SetUpEmptyNote()
		{
			// Starts from Note.EmptyNote and resets every editable field, which gives a text note
			// marked attached, not new, not internal and user-created, with no image or sound
			// data.
			Note note = Note.EmptyNote;
			note.IsNewNote = false;
			note.NoteType = AttachmentTypeEnum.Note;
			note.ImageName = String.Empty;
			note.ImageData = null;
			note.TakenBy = string.Empty;
			note.SoundData = null;
			note.RtfDescription = String.Empty;
			note.IsAttached = true;
			note.IsInternal = false;
			note.SelectedDate = new XWDateTime(true);
			note.ItemAutoCreated = ItemAutoCreatedType.User;
			return note;
		}
	}
}
