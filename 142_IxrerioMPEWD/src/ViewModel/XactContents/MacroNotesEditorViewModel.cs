/*
 * Edits the notes of a macro row in a list shown beside a rich text editor, and hands the list
 * back to the row when closed. Add appends a placeholder note marked IsAddNote; writing text
 * through RtfText turns it into a real note. Selecting a note enables Delete and refreshes the
 * shown text.
 */
using System.Linq;

using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;

using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.EWD.ViewModel.XactContents
{
	public class MacroNotesEditorViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		#region Attributes

		private readonly ContentsMacroRow _row;

		private ContentsMacroNote _selectedNote;

		#endregion


		#region Constructor

		public MacroNotesEditorViewModel(IXm8State state, ContentsMacroRow row)
		{
			_row = row;

			NoteCollection = new Core.Sys.BatchObservableCollection<ContentsMacroNote>(row.NotesCollection);

			RtfEditorPresenter = new RtfEditorPresenter(new RtfEditorModel(state));

			AddCommand =		new RelayCommand(OnAdd);
			DeleteCommand =		new RelayCommand(OnDelete);
			CloseCommand =		new RelayCommand(OnClose);
		}

		#endregion


		#region Public Properties

		public RelayCommand AddCommand				{get; private set;}
		public RelayCommand DeleteCommand			{get; private set;}
		public RelayCommand CloseCommand			{get; private set;}

		public RtfEditorPresenter RtfEditorPresenter	{get; private set;}

		public Core.Sys.BatchObservableCollection<ContentsMacroNote> NoteCollection {get; private set;}

		public ContentsMacroNote SelectedNote
		{
			get {return _selectedNote;}
			set
			{
				_selectedNote = value;
				DeleteCommand.IsEnabled = _selectedNote != null;
				OnChange(() => SelectedNote);
				OnChange(() => RtfText);
			}
		}

		public string RtfText
		{
			// A placeholder shows empty text rather than its stored default string.
			get {return SelectedNote != null  &&  !SelectedNote.IsAddNote ? SelectedNote.NoteRtfText : "";}
			set
			{
				if (SelectedNote != null)
				{
					SelectedNote.NoteRtfText = value;
					SelectedNote.IsAddNote = false;
				}
				OnChange(() => SelectedNote);
				OnChange(() => RtfText);
			}
		}

		#endregion


		#region Private Methods

		private void OnAdd()
		{
			var current = NoteCollection.LastOrDefault();
			// Only one placeholder may wait at the end of the list, so a second Add does nothing
			// and leaves the selection as it is.
			if (current != null  &&  current.IsAddNote)
				return;

			var add = new ContentsMacroNote{IsAddNote = true, NoteRtfText = RS.NOTE_EMPTY_NOTE};
			NoteCollection.Add(add);

			SelectedNote = add;
		}

		private void OnDelete()
		{
			// The selection is not cleared after the removal.
			if (SelectedNote != null)
				NoteCollection.Remove(SelectedNote);
		}

		private void OnClose()
		{
			// The edited list is passed to the row before the editor finishes.
			_row.UpdateNotes(NoteCollection);

			ForceFinish(null);
		}

		#endregion
	}
}
