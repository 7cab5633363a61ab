/*
 * Modal prompt for the current password. The constructor makes OK the default button, sizes the
 * window to its content, sets the label and limits the password to 100 characters. OK and Cancel
 * both close the window and then report a confirmation flag and the typed password through
 * OnClose.
 */
using System;
using System.Windows;
using Core.Sys;
using Core.Sys.MVVM;
using RS = Ixrerio.Data.Res.RS;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.UI.Global
{   
    /// <summary>
    /// Fixes the generic window base to the stub presenter and stub model types.
    /// </summary>
    public class PasswordDialogViewWrapper : Core.UI.WindowBase<PasswordDialogPresenterStub, PasswordDialogModelStub> { }

	/// <summary>
	/// PasswordDialogView.xaml 的交互逻辑
	/// </summary>
	public partial class PasswordDialogView 
	{
        public System.Action<bool, string> OnClose;

		public PasswordDialogView()
		{
			this.InitializeComponent();
            _okBtn.IsDefault = true;
            SizeToContent = System.Windows.SizeToContent.WidthAndHeight;
            _currentPassLbl.Text = RS.CHANGE_PASSWORD_LABEL_CURRENT_PASSWORD;
            _currentPwd.MaxLength = 100;
		}

        internal void OnOK(object sender, EventArgs args)
        {
            Close();
            // The password is read after Close, and OnClose is given true to mark confirmation.
            SysAction.RunAction(OnClose, true, _currentPwd.Password);
        }

        internal void OnCancel(object sender, EventArgs args)
        {
            Close();
            // Cancel also passes the typed password, but with false, so the caller can tell the
            // two outcomes apart.
            SysAction.RunAction(OnClose, false, _currentPwd.Password);
        }

	}
}
