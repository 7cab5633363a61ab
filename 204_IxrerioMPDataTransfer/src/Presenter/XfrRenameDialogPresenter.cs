/*
 * Runs a rename dialog with OK, Skip and Cancel buttons, which end with DialogResult true, null
 * and false. OK validates the new name first: an empty name fails at once, project and
 * archived-project types go through async project name validation, and every other type passes. On
 * failure the dialog stays open, focus goes back to the name field through FocusOnNewName if it is
 * set, and a warning shows the reason.
 */
using System;
using System.Windows.Controls;
using Core.Busi;
using Core.Data.Res;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi;
using Ixrerio.Data;
using DRes = Ixrerio.Data.Res.RS;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.DataTransfer.Model;

namespace Ixrerio.MP.DataTransfer.Presenter
{
  public class XfrRenameDialogPresenter : PresenterDialog<XfrRenameDialogModel>
  {
    #region Fields
    /// <summary>
    /// Set by the view so a failed validation can move focus back to the new-name input; it may be
    /// left null.
    /// </summary>
    [CanBeNull]
    public Action FocusOnNewName;
    [NotNull]
    private ButtonListModel _buttonList;
    #endregion Fields

    #region Properties
    [NotNull]
    public ButtonListModel ButtonList
    {
      get {return _buttonList;}
      [UsedImplicitly]
      [param: NotNull]
      set
      {
        _buttonList = value;
        OnChange("ButtonList");
      }
    }
    [NotNull]
    public string WindowTitle
    {
      get {return _model.WindowTitle;}
      [UsedImplicitly]
      [param: NotNull]
      set
      {
        _model.WindowTitle = value;
        OnChange("WindowTitle");
      }
    }
    [NotNull]
    public string NewNameText
    {
      get {return _model.NewNameText;}
      [UsedImplicitly]
      [param: NotNull]
      set
      {
        _model.NewNameText = value;
        OnChange("NewNameText");
      }
    }
    [NotNull]
    public string NewNameMask
    {
      get {return _model.NewNameMask;}
      set {_model.NewNameMask = value; OnChange("NewNameMask");}
    }
    [NotNull]
    internal XfrDataType Type
    {
      get {return _model.Type;}
      set {_model.Type = value;}
    }
    [CanBeNull]
    internal string ErrorMessage
    {
      get {return _model.ErrorMessage;}
      set {_model.ErrorMessage = value;}
    }
    [NotNull]
    public string NewName
    {
      get {return _model.NewName;}
    }
    internal bool IsValuation
    {
      get {return _model.IsValuation;}
    }
    [NotNull]
    internal IXm8State Xm8State
    {
      get {return _model.Xm8State;}
    }
    #endregion Properties

    #region Constructor
    public XfrRenameDialogPresenter([NotNull] XfrRenameDialogModel model) : base(model)
    {
      // ButtonList
      _buttonList = new ButtonListModel {ListOrientation = Orientation.Horizontal};
      _buttonList.CreateButton(new ButtonController(true, RS.OK, OKClick) {IsDefault = true});
      _buttonList.CreateButton(new ButtonController(true, RS.SKIP, SkipClick));
      _buttonList.CreateButton(new ButtonController(true, RS.CANCEL, CancelClick) {IsCancel = true});
      OnChange("ButtonList");
    }
    #endregion Constructor

    #region Methods
    public override void Initialized()
    {
      // An error preset on the model is shown once and then cleared, so it is not shown again.
      if (ErrorMessage != null)
      {
        SendWarning(ErrorMessage);
        ErrorMessage = null;
      }
    }
    /// <summary>
    /// The callback gets a success flag and a reason. For projects, success means the validator
    /// returned ProjectNameStatusEnum.Ok, and its reason is passed on unchanged.
    /// </summary>
    internal void ValidateName([NotNull] Action<bool, string> onComplete)
    {
      Action<bool, string> handler = onComplete;

      if (NewName.Length == 0)
      {
        handler(false, DRes.DATA_XFER_REN_EMPTY_NAME);
        return;
      }

      if (Type == XfrDataType.Project || Type == XfrDataType.ArchivedProject)
      {
        ProjectNameValidation.ValidateProjectNameAsync(IsValuation, NewName, Xm8State.ProfileCode, Xm8State, (status, projCode, reason) => handler(status == ProjectNameStatusEnum.Ok, reason));
      }
      else
      {
        handler(true, String.Empty);
      }
    }
    /// <summary>
    /// Closing waits for the validation callback, which may arrive asynchronously for project
    /// names.
    /// </summary>
    internal void OKClick()
    {
      ValidateName((success, reason) => FinishOKClick(success, reason));
    }
    private void FinishOKClick(bool success, string reason)
    {
      if (!success)
      {
        if (FocusOnNewName != null)
        {
          FocusOnNewName();
        }
        SendWarning(reason);
        // The window is not closed here, so the user can correct the name and press OK again.
        DialogResult = null;
      }
      else
      {
        DialogResult = true;
        CloseWindow();
      }
    }
    internal void SkipClick()
    {
      // A null result marks a skip, as opposed to true for OK and false for Cancel.
      DialogResult = null;
      CloseWindow();
    }
    public void CancelClick()
    {
      DialogResult = false;
      CloseWindow();
    }
    #endregion Methods
  }
}
