/*
 * Drives a proxy login dialog over a ProxyAuthenticationModel. Username is edited directly, while
 * Password is read-only to the view. The password is pulled through the GetPassword callback only
 * when OK is pressed.
 */
using System;
using System.Windows.Input;
using Core.MP.Model;
using Core.MP.Model.UI;
using Core.Sys;

namespace Core.MP.Presenter.UI
{
  public class ProxyAuthenticationPresenter : PresenterDialog<ProxyAuthenticationModel>
  {
    #region Constructor

    public ProxyAuthenticationPresenter(ProxyAuthenticationModel model)
      : base(model)
    {
      OkCommand = new RelayCommand(OnOk);
      CancelCommand = new RelayCommand(OnCancel);
    }

    #endregion Constructor

    #region ProxyAuthenticationPresenter Setup

    public override void Initialized()
    {
    }

    public Func<string> GetPassword
    {
      get; set;
    }

    #endregion ProxyAuthenticationPresenter Setup

    #region Navigation

    private void OnCancel()
    {
      // Leaves DialogResult as the model already holds it, so only OnOk marks the result as OK.
      CloseWindow();
    }

    private void OnOk()
    {
      // If no callback is assigned, the model's existing password is kept.
      if (GetPassword != null)
      {
        _model.Password = GetPassword();
      }
      _model.DialogResult = Result.OK;
      CloseWindow();
    }

    #endregion Navigation

    #region ProxyAuthenticationPresenter Interface to expose to view

    public String Username
    {
      get
      {
        return _model.Username;
      }
      set
      {
        _model.Username = value;
      }
    }

    public String Password
    {
      get
      {
        return _model.Password;
      }
    }

    public ICommand OkCommand { get; set; }
    public ICommand CancelCommand { get; set; }

    #endregion ProxyAuthenticationPresenter Interface to expose to view
  }
}
