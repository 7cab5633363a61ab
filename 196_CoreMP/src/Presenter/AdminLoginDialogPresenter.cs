/*
 * Presents the admin login dialog. OK reads the password through a callback the view supplies, has
 * the model check it, and on failure shows a warning and moves focus back; Cancel just closes.
 * Result tells the caller whether a login succeeded.
 */
using System;
using System.Windows.Controls;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;

namespace Core.MP.Presenter
{
  public class AdminLoginDialogPresenter : PresenterDialog<AdminLoginDialogModel>
  {
    /// <summary>
    /// Counts OK presses; the third press closes the dialog without checking, and Result stays
    /// false from the failed attempts.
    /// </summary>
    Int32 _attempts;

    [NotNull]
    ButtonListModel _buttonList;
    [NotNull]
    string _passwordLabel;
    [NotNull]
    string _windowTitle;

    [CanBeNull]
    public Func<string> GetPassword { get; set; }

    public Boolean Result { get; private set; }

    [NotNull]
    public string WindowTitle
    {
      get { return _windowTitle; }
      set
      {
        _windowTitle = value;
        OnChange("WindowTitle");
      }
    }

    [NotNull]
    public ButtonListModel ButtonList
    {
      get { return _buttonList; }
      set
      {
        _buttonList = value;
        OnChange("ButtonList");
      }
    }

    [NotNull]
    public string PasswordLabel
    {
      get { return _passwordLabel; }
      set
      {
        _passwordLabel = value;
        OnChange("PasswordLabel");
      }

    }
    public Action SetFocus;

    public AdminLoginDialogPresenter([NotNull] AdminLoginDialogModel model)
      : base(model)
    {
      _buttonList = new ButtonListModel { ListOrientation = Orientation.Horizontal };
      ButtonList.CreateButton(new ButtonController(true, RS.OK, DoOK) { IsDefault = true });
      ButtonList.CreateButton(new ButtonController(true, RS.CANCEL, CloseWindow) { IsCancel = true });
      // The list was assigned to the field directly, which bypasses the setter, so the change is
      // raised here.
      OnChange("ButtonList");

      Init();
    }

    public override void Initialized()
    {
    }

    #region Helpers

    internal void Init()
    {
      WindowTitle = RS.ADMIN_LOGIN;
      PasswordLabel = RS.ADMIN_PASSWORD;
    }

    internal void DoOK()
    {
      _attempts += 1;
      if (_attempts < 3)
      {
        // A null password from the callback becomes an empty string before it is checked.
        Result = _model.ValidatePassword(SysFunc.RunFunc(GetPassword, (string)null) ?? string.Empty);

        if (Result == false)
        {
          SendWarning(RS.INVALID_LOGIN);
          // Lets the view move focus after the warning.
          SysAction.RunAction(SetFocus);
          return;
        }
      }

      CloseWindow();
    }

    #endregion Helpers
  }
}
