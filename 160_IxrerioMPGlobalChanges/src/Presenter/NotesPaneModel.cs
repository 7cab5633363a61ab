/*
 * Keeps the pane's list of note editors and reports changes through NotesChanged, passing
 * RemovedNoteMouseLeft as its argument. Removing a note or the mouse leaving sets that flag before
 * the report, and every report resets it to false afterwards. AddNote does not set the flag. New
 * editors copy the pane's NoteChanged, ReadOnly and InternalNoteAvailable values at the time they
 * are created.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
	public class NotesPaneModel : IModel
	{
		/// <summary>
		/// Called only for AddNoteButtonText; the other properties raise no notification.
		/// </summary>
		internal Action<string> OnPropertyChange;

        public NotesChangedDelegate NotesChanged;

		public NotesPaneModel([NotNull] IXm8State xm8State)
		{
            _xm8State = xm8State;
			RemovedNoteMouseLeft = false;
            NoteEditors = new ObservableCollection<NoteEditorModel>();
            _addNoteButtonText = RS.GLOBAL_ADD_NOTE;
		}

        [NotNull] public Action NoteChanged { get; set; }

        public void MouseLeft()
        {
            RemovedNoteMouseLeft = true;
            NotesChangedEvent();
        }

        /// <summary>
        /// The flag is reset after every report, so each call reports only what happened since the
        /// previous one.
        /// </summary>
        private void NotesChangedEvent()
        {
            if ( NotesChanged != null )
            {
                NotesChanged( RemovedNoteMouseLeft );
            }

            RemovedNoteMouseLeft = false;
        }

        [NotNull] public ObservableCollection<NoteEditorModel> NoteEditors { get; set; }
        public bool RemovedNoteMouseLeft { get; set; }
        public bool Enabled { get; set; }
        [NotNull] public string AddNoteButtonText { get { return _addNoteButtonText; } set { _addNoteButtonText = value; OnChange( "AddNoteButtonText" ); } }

		public bool ReadOnly { get; internal set; }

		public bool InternalNoteAvailable { get; internal set; }

        private void OnChange( [NotNull] string propName )
        {
            if ( OnPropertyChange != null )
            {
                OnPropertyChange( propName );
            }
        }

        internal void AddNote()
        {
            // The values are copied at creation, so changing the pane's ReadOnly or reassigning
            // NoteChanged later does not affect editors that already exist.
            var noteEditorViewModel = new NoteEditorModel( _xm8State )
                                      {
                                          NoteChanged = NoteChanged,
                                          ReadOnly = ReadOnly,
                                          InternalNoteAvailable = InternalNoteAvailable
                                      };

            NoteEditors.Add( noteEditorViewModel );
            NotesChangedEvent();
        }

        internal void RemoveNoteEditor( [NotNull] NoteEditorModel noteEditor )
        {
            // The report is raised even if the editor was not in the list.
            NoteEditors.Remove( noteEditor );
            RemovedNoteMouseLeft = true;
            NotesChangedEvent();
        }

        #region Members

        private IXm8State _xm8State;
        
        private string _addNoteButtonText;

        #endregion

        public delegate void NotesChangedDelegate(bool remove);
	}
}
