/*
 * Exposes one note editor's model to the view. The note text and the internal flag are read and
 * written straight through to NoteEditorModel, while ReadOnly and InternalNoteAvailable are
 * get-only.
 */
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class NoteEditorPresenter : Presenter<NoteEditorModel>
    {
        public NoteEditorPresenter([NotNull] NoteEditorModel model)
            : base(model)
        {
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return _model.Xm8State; }
        }

        [NotNull]
        public string NoteText
        {
            get { return _model.NoteText; }
            // Writes straight to the model; this setter raises no change notification itself.
            set
            {
                _model.NoteText = value;
            }
        }

        public bool InternalNote
        {
            get { return _model.InternalNote; }
            set
            {
                _model.InternalNote = value;
            }
        }

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public bool InternalNoteAvailable
        {
            get { return _model.InternalNoteAvailable; }
        }

        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            // Each call builds a fresh RtfEditorModel and presenter over the same state, so a
            // caller that needs one shared editor must keep the returned instance. The explicit
            // cast to ICoreState throws InvalidCastException if the state object does not
            // implement it.
            return new RtfEditorPresenter(new Core.MP.Model.UI.Extended.RtfEditorModel((Core.Interface.ITables.ICoreState)_model.Xm8State));
        }

        public override void Initialized()
        {
        }
    }
}
