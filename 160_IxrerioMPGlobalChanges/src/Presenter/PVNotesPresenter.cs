/*
 * Extends the base dialog presenter with the added notes, read through a typed reference to the
 * notes model.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
  public class PVNotesPresenter : PVBasePresenter
  {
    private readonly PVNotesModel _notesModel;

    public PVNotesPresenter([NotNull] PVNotesModel model)
      : base(model)
    {
      _notesModel = model;
    }

    [NotNull]
    public IEnumerable<PVNoteModel> AddedNotes
    {
      get { return _notesModel.AddedNotes; }
    }
  }
}
