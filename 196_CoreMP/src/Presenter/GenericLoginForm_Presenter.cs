/*
 * Drives a login dialog: user name, title and enabled state pass straight through to the model,
 * while the password arrives only as the OK command's parameter.
 */
using System;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;

namespace Core.MP.Presenter
{
	public class GenericLoginForm_Presenter : PresenterDialog<GenericLoginForm_Model>
	{
		public Action<string, string> OnDialogAccepted;

		public GenericLoginForm_Presenter(GenericLoginForm_Model model)
			: base(model)
		{
            OkClick = new RelayCommand<string>(OkClick_Handler);
            CancelClick = new RelayCommand(CancelClick_Handler);
		}

		public Result DialogResult { get { return _model.DialogResult; } }

		public bool DialogAccepted { get { return _model.DialogAccepted; } }

        public ICommand OkClick { get; private set; }

        public ICommand CancelClick { get; private set; }

		public override void Initialized()
		{
		}

		public void CancelClick_Handler()
		{
			_model.DialogResult = Result.Cancel;
			_model.DialogAccepted = false;
			CloseWindow();
		}

		public void OkClick_Handler(string pwd)
		{
			// The callback receives the user name and password before the result is recorded and
			// the window closes, so the password reaches the caller without being kept in the
			// model.
			SysAction.RunAction(OnDialogAccepted, UserName, pwd);
			_model.DialogResult = Result.OK;
			_model.DialogAccepted = true;
			CloseWindow();
		}

		[NotNull]
		public string UserName { get { return _model.UserName; } set { _model.UserName = value; } }

		public bool UserEnabled { get { return _model.UserEnabled; } set { _model.UserEnabled = value; } }

		public string Title { get { return _model.Title; } set { _model.Title = value; } }
	}
}
