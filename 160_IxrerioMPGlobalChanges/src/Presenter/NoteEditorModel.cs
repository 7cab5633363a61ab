/*
 * Holds one note's text and flags for the notes pane. Each time NoteText is assigned, NoteChanged
 * is invoked; it starts as a no-op, so it can be called before anyone replaces it.
 */
using System;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
	public class NoteEditorModel : IModel
	{
        public NoteEditorModel([NotNull] IXm8State xm8State)
		{
            Xm8State = xm8State;
		}

        [NotNull] public IXm8State Xm8State { get; private set; }
        [NotNull] public string NoteText { get { return _noteText; } set { _noteText = value; NoteChanged(); } }
        public bool InternalNote { get; set; }
		public bool ReadOnly { get; internal set; }

        public bool InternalNoteAvailable { get; internal set; }

        private string _noteText;

        public Action NoteChanged = () => { };
	}
}
