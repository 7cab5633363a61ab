/*
 * Backs the save-snapshot dialog. Three relay commands route the view's buttons to the save,
 * cancel and view-smart-list handlers, and each of these ends through CloseForm. The name and
 * quick-copy properties read and write the model directly. Initialized must run after the view has
 * set EventShowWarning and EventSetChanged, because it hooks the model's events to methods that
 * forward to those delegates.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Presenter {
  public class SaveSnapshotPresenter: PresenterDialog<SaveSnapshotModel> {
    #region Constructor (1)
    public SaveSnapshotPresenter (SaveSnapshotModel model) : base (model) {
      ViewSnaphotSLCommand = new RelayCommand (ViewSmartListLinkPressed);
      SaveCommand = new RelayCommand (SaveButtonPressed);
      CancelCommand = new RelayCommand (CancelButtonPressed);
    }
    #endregion

    #region Event (2)
    public DelegateShowWarning EventShowWarning { get; set; }
    public VoidDelegate EventSetChanged { get; set; }
    #endregion

    #region Public Members (9)
    public RelayCommandBase ViewSnaphotSLCommand { get; private set; }
    public RelayCommandBase SaveCommand { get; private set; }
    public RelayCommandBase CancelCommand { get; private set; }

    public override void Initialized () {
      TestEventList (EventShowWarning, EventSetChanged);
      _model.EventShowWarning += ShowWarningEvent;
      _model.EventSetChanged += SetChanged;
    }
    public string WindowTitle {
      get { return RS.SAVE_SNAPSHOT; }
    }
    public string SnapshotName {
      get { return _model.SnapshotName; }
      set { _model.SnapshotName = value; }
    }

    public bool FromSmartList {
      get { return _model.FromSmartList; }
    }
    public bool QuickCopyChecked {
      get { return _model.QuickCopyChecked; }
      set { _model.QuickCopyChecked = value; }
    }

    public void SaveButtonPressed () {
      // The model reports the outcome through this callback. Only a successful save closes the
      // dialog as accepted, so a failed save leaves it open for correction.
      _model.HandleSaveBtnClicked (delegate (bool saved) {
                                     if (saved) CloseForm (true);
                                   });
    }
    public void CancelButtonPressed () {
      CloseForm (false);
    }
    public void ViewSmartListLinkPressed () {
      _model.ViewSmartList = true;
      CloseForm (false);
    }
    #endregion

    #region Private Members (3)
    private void CloseForm(bool accept) {
      // Set before CloseWindow so that handlers of the window-closed event, such as the snapshot
      // list's, already see whether the dialog was accepted.
      _model.DialogAccepted = accept;
      CloseWindow ();
    }
    private void ShowWarningEvent (string msg) {
      EventShowWarning (msg);
    }

    private void SetChanged () {
      // Copied to a local so the null check and the call use the same delegate.
      var eventHandler = EventSetChanged;
      if (eventHandler != null) eventHandler ();
    }

    #endregion
    #region Nested Classes (1)
    public delegate void DelegateShowWarning (string msg);
    #endregion
  }
}
