/*
 * Drives a save dialog for a macro code and description held by MacroSaveModel. The constructor
 * builds a horizontal OK/Cancel button row. OK hands the save to the model and closes the dialog
 * only when the model's callback reports success, while Cancel closes it at once. Initialized
 * copies ShowWarning into the model, so ShowWarning has to be assigned before Initialized runs.
 */
using System;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data.Res;
using Core.MP.ViewModel;
using System.Windows.Controls;
using static Core.MP.Model.MessageBoxModel;

namespace Ixrerio.MP.EWD.Presenter.Macro {
  public class MacroSavePresenter : PresenterDialog<Ixrerio.MP.EWD.Model.Macro.MacroSaveModel> {
    /// <summary>
    /// Regex character class for one word character or hyphen; the explicit underscore is already
    /// covered by \w.
    /// </summary>
    private const string CODE_CHAR_MASK = "[\\w_-]";
    public ButtonListModel ButtonListModel { get; set; }
    public Action<string, MessageBoxDialogClosed> ShowWarning;

    public MacroSavePresenter(Ixrerio.MP.EWD.Model.Macro.MacroSaveModel model)
      : base(model) {
      ButtonListModel = new ButtonListModel() { ListOrientation = Orientation.Horizontal };
      ButtonController okButton = new ButtonController(true, RS.OK, OkClicked) { IsDefault = true };
      ButtonController cancelButton = new ButtonController(true, RS.CANCEL, CancelClicked) { IsCancel = true };
      ButtonListModel.CreateButton(okButton);
      ButtonListModel.CreateButton(cancelButton);
    }
    public override void Initialized() {
      _model.AskYesNoQuestion += AskYesNoQuestion;
      _model.ShowWarning = ShowWarning;
    }
    private void CancelClicked() {
      Close(false);
    }
    private void OkClicked() {
      _model.OkClicked((success) => {
        if (success) {
          Close(true);
        }
      });
    }
    /// <summary>
    /// DialogAccepted is set before the window closes, so the outcome is already on the model when
    /// closing happens.
    /// </summary>
    private void Close(bool accepted) {
      _model.DialogAccepted = accepted;
      CloseWindow();
    }
    public string Code {
      get {
        return _model.Code;
      }
      set {
        _model.Code = value;
      }
    }
    public string Description {
      get {
        return _model.Description;
      }
      set {
        _model.Description = value;
      }
    }
    public string CodeCharMask {
      get {
        return CODE_CHAR_MASK;
      }
    }
  }
}
