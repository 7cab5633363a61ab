/*
 * Wraps the notes model, relays its change notices and builds the presenter for its add-notes
 * pane.
 */
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class NotesPresenter : Presenter<NotesModel>
  {
    private NotesPanePresenter _addNotesPanePresenter;

    public NotesPresenter([NotNull] NotesModel model)
      : base(model)
    {
      _model.OnPropertyChange += OnChange;
      _addNotesPanePresenter = new NotesPanePresenter(_model.AddNotesPaneModel);
      // Adds a first note at construction so the pane opens with one entry.
      _addNotesPanePresenter.AddFirstNote();
    }

    public override void Initialized()
    { }

    [NotNull]
    public NotesPanePresenter AddNotesPanePresenter
    {
      get { return _addNotesPanePresenter; }
    }

    public bool IsVisible
    {
      get { return _model.IsVisible; }
      set { _model.IsVisible = value; }
    }
  }
}
