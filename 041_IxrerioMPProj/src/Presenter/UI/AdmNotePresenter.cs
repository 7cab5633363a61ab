/*
 * Edits an estimate's notes in a dialog. The constructor decides read-only mode and the cancel
 * button text from the estimate's state, and Initialized loads the current notes into NotesText.
 * OK writes the text back, and Print renders a copy carrying the edited text through PrintAction.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model.UI;

namespace Ixrerio.MP.Proj.Presenter.UI {
  public class AdmNotePresenter : PresenterDialog<AdmNoteModel> {

    public Action<EstData, string> PrintAction;

    private bool _showBusy;


    #region Public Command Objects (3)

    public ICommand OkCommand { get; set; }
    public ICommand CancelCommand { get; set; }
    public ICommand PrintCommand { get; set; }

    #endregion

    #region Constructor (1)
    public AdmNotePresenter(AdmNoteModel model) : base (model) {
      OkCommand = new RelayCommand (OkClicked);
      CancelCommand = new RelayCommand (CancelClicked);
      PrintCommand = new RelayCommand (PrintClicked);
      _model = model;

      EstData data = model.EstimateData;
      var info = data.Info;

      // The dialog is read-only when the estimate's status is read-only, when it is an aggregate
      // project, or when it is assigned and the state lacks EDITASSIGNEDESTIMATE availability. In
      // that mode ShowOKButton is false and the cancel button reads as close.
      IsReadOnly = data.IsReadOnlyStatus () || info.ProjType == ProjectType.AGGREGATE ||
        (data.Info.IsAsgn && !data.Xm8State.IsAvailable (AvailableEnum.EDITASSIGNEDESTIMATE));

      CancelButtonText = IsReadOnly ? RS.CLOSE : Core.Data.Res.RS.CANCEL;
    }
    #endregion

    #region Properties (2)

    public string NotesText {
      get { return _model.NotesText; }
      set { _model.NotesText = value; OnChange ("NotesText"); }
    }

    public string CancelButtonText { get; private set; }
    
    public bool IsReadOnly { get; private set; }

    #endregion

    #region Public Members (3)

    public override void Initialized () {
      // Goes through the setter so the view is notified of the loaded text.
      NotesText = _model.EstimateData.Info.Notes;
    }

    public bool ShowOKButton {
      get { return !IsReadOnly; }
    }

    public bool ShowBusy {
      get { return _showBusy; }
      set { _showBusy = value; OnChange("ShowBusy"); }
    }

    #endregion

    #region Private Members (3)

    private void OkClicked () {
      // Only a non-null text that differs from the stored notes is written back. Confirming
      // without editing therefore leaves Changed unset.
      if (NotesText != null && NotesText != _model.EstimateData.Info.Notes) {
        _model.EstimateData.Info.Notes = NotesText;
        _model.EstimateData.Changed = true;
      }
      CloseWindow ();
    }

    private void CancelClicked () {
      CloseWindow ();
    }

    private void PrintClicked() {
      if (_model.EstimateData == null) {
        return;
      }
      // Falls back to this literal profile code when the state has none, so a report name can
      // still be looked up.
      string profile = _model.EstimateData.Xm8State.ProfileCode ?? "XX";

      // Prints a copy carrying the current, possibly unsaved, notes and leaves the estimate itself
      // untouched until OK.
      EstData toPrint = Ixrerio.MP.Global.Model.EstimateInfoDialogModel.GetProjectCopyWithNewNotes (_model.EstimateData, NotesText);
      string reportName = Ixrerio.MP.Global.Model.EstimateInfoDialogModel.GetProjectNotesName (profile);
      Core.Sys.SysAction.RunAction (PrintAction, toPrint, reportName);
    }
    #endregion

  }
}
