/*
 * Read-only view of a single note from its model: the note text, whether it is internal, and
 * whether the internal flag is available.
 */
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class PVNotePresenter : Presenter<PVNoteModel>
  {
    public PVNotePresenter([NotNull] PVNoteModel model)
      : base(model)
    {
    }

    [NotNull]
    public string Note
    {
      get { return _model.Note; }
    }

    public bool InternalNote
    {
      get { return _model.InternalNote; }
    }

    public bool InternalNoteAvailable
    {
      get { return _model.InternalNoteAvailable; }
    }

    public override void Initialized()
    { }
  }
}
