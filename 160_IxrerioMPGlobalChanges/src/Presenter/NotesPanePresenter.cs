/*
 * Manages a list of note editors. Commands add or remove editors through NotesPaneModel. After
 * each add, each remove and each NoteChanged signal from the model, the presenter announces
 * CanAddNewNote again so the add action is re-evaluated. The constructor also forwards the model's
 * own property changes through OnChange.
 */
using System;
using System.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class NotesPanePresenter : Presenter<NotesPaneModel>
    {
        /// <summary>
        /// A public callback field rather than an event; it is invoked after each AddNote, whether
        /// that was started by AddNoteCommand or by AddFirstNote.
        /// </summary>
        public Action NoteAdded;

        public NotesPanePresenter([NotNull] NotesPaneModel model)
            : base(model)
        {
            model.OnPropertyChange += OnChange;
            model.NoteChanged += NoteChanged;
            AddNoteCommand = new RelayCommand(OnAddNote);
            RemoveNoteCommand = new RemoveCommand(OnRemoveNote);
        }

        void NoteChanged()
        {
            OnChange("CanAddNewNote");
        }

        internal void AddFirstNote()
        {
            // Goes through OnAddNote so that the NoteAdded callback and the CanAddNewNote
            // notification fire just as they do for the command.
            OnAddNote();
        }

        void OnAddNote()
        {
            _model.AddNote();

            if (NoteAdded != null)
                NoteAdded();

            OnChange("CanAddNewNote");
        }

        void OnRemoveNote([NotNull] object parameter)
        {
            var noteEditorModel = (NoteEditorModel)parameter;

            // A null parameter is ignored. A non-null object of another type makes the cast above
            // throw InvalidCastException.
            if (noteEditorModel != null)
            {
                _model.RemoveNoteEditor(noteEditorModel);
                OnChange("CanAddNewNote");
            }
        }

        public void MouseLeft()
        {
            _model.MouseLeft();
        }

        public bool Enabled
        {
            get { return _model.Enabled; }
            set
            {
                _model.Enabled = value;
                OnChange("Enabled");
            }
        }

        [NotNull]
        public string RemoveText
        {
            get { return RS.REMOVE; }
        }

        [NotNull]
        public string AddNoteButtonText
        {
            get { return _model.AddNoteButtonText; }
        }

        public bool CanAddNewNote
        {
            get
            {
                // True only when every editor has non-null text whose RTF, reduced to plain text
                // and trimmed, is non-empty. With no editors the result is true. Example: one
                // editor holding "Roof" and another whose RTF contains only spaces gives false.
                return NoteEditors.All(noteEditor => noteEditor.NoteText != null && !string.IsNullOrEmpty(RtfParser.PlainTextFromRtf(noteEditor.NoteText).Trim()));
            }
        }

        [NotNull]
        public ObservableCollection<NoteEditorModel> NoteEditors
        {
            get { return _model.NoteEditors; }
        }

        [NotNull]
        public ICommand AddNoteCommand { get; private set; }

        [NotNull]
        public ICommand RemoveNoteCommand { get; private set; }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        #region Initializes

        public override void Initialized()
        {
        }

        #endregion

    }

}
