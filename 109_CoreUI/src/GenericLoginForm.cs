/*
 * Builds a fixed-size login dialog with user name and password boxes and OK and Cancel buttons,
 * and exposes the typed values through properties. When shown with ShowDialog, Enter and Escape
 * trigger the OK and Cancel buttons, which close it with the matching DialogResult.
 */
using System.Windows.Forms;
using System.Drawing;

using Core.Sys;

namespace Core.UI
{
	/// <summary>
	/// This is the form that gets displayed when the login occurs
	/// </summary>
	public class GenericLoginForm : Core.UI.FormBase
	{
		private System.Windows.Forms.TextBox _usernameEdt;
		private System.Windows.Forms.TextBox _passwordEdt;
		private System.Windows.Forms.Button _okBtn;
		private System.Windows.Forms.Button _cancelBtn;
		private System.Windows.Forms.Label _usernameLbl;
		private System.Windows.Forms.Label _passwordLbl;

        #region ctor
		/// <summary>
		/// Creates a new generic login form object
		/// </summary>
		public GenericLoginForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            ReplaceLanguage();
		}
        #endregion

        #region setDesign
		private void InitializeComponent()
		{
            _okBtn = new System.Windows.Forms.Button();
            _cancelBtn = new System.Windows.Forms.Button();
            _usernameLbl = new System.Windows.Forms.Label();
            _passwordLbl = new System.Windows.Forms.Label();
            _usernameEdt = new System.Windows.Forms.TextBox();
            _passwordEdt = new System.Windows.Forms.TextBox();
            SuspendLayout();
            // 
            // _okBtn
            // 
            _okBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
            _okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            _okBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _okBtn.Location = new System.Drawing.Point(80, 60);
            _okBtn.Name = "_okBtn";
            _okBtn.Size = new System.Drawing.Size(64, 23);
            _okBtn.TabIndex = 0;
            _okBtn.Text = "OK";
            // 
            // _cancelBtn
            // 
            _cancelBtn.Anchor = System.Windows.Forms.AnchorStyles.Bottom|System.Windows.Forms.AnchorStyles.Right;
            _cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _cancelBtn.Location = new System.Drawing.Point(152, 60);
            _cancelBtn.Name = "_cancelBtn";
            _cancelBtn.Size = new System.Drawing.Size(64, 23);
            _cancelBtn.TabIndex = 1;
            _cancelBtn.Text = "Cancel";
            // 
            // _usernameLbl
            // 
            _usernameLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _usernameLbl.Location = new System.Drawing.Point(8, 10);
            _usernameLbl.Name = "_usernameLbl";
            _usernameLbl.Size = new System.Drawing.Size(64, 16);
            _usernameLbl.TabIndex = 2;
            _usernameLbl.Text = "User Name:";
            _usernameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _passwordLbl
            // 
            _passwordLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
            _passwordLbl.Location = new System.Drawing.Point(8, 34);
            _passwordLbl.Name = "_passwordLbl";
            _passwordLbl.Size = new System.Drawing.Size(64, 16);
            _passwordLbl.TabIndex = 3;
            _passwordLbl.Text = "Password:";
            _passwordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _usernameEdt
            // 
            _usernameEdt.Location = new System.Drawing.Point(80, 8);
            _usernameEdt.Name = "_usernameEdt";
            _usernameEdt.Size = new System.Drawing.Size(136, 20);
            _usernameEdt.TabIndex = 4;
            _usernameEdt.Text = "";
            // 
            // _passwordEdt
            // 
            _passwordEdt.Location = new System.Drawing.Point(80, 32);
            _passwordEdt.Name = "_passwordEdt";
            _passwordEdt.PasswordChar = '*';
            _passwordEdt.Size = new System.Drawing.Size(136, 20);
            _passwordEdt.TabIndex = 5;
            _passwordEdt.Text = "";
            // 
            // GenericLoginForm
            // 
            AcceptButton = _okBtn;
            AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            CancelButton = _cancelBtn;
            ClientSize = new System.Drawing.Size(226, 88);
            Controls.Add(_passwordEdt);
            Controls.Add(_usernameEdt);
            Controls.Add(_passwordLbl);
            Controls.Add(_usernameLbl);
            Controls.Add(_cancelBtn);
            Controls.Add(_okBtn);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "GenericLoginForm";
            Text = "Login";
            ResumeLayout(false);

        }
        #endregion

        #region prop
		public string UserName
		{
			get { return _usernameEdt.Text; }
			set { _usernameEdt.Text = value; }
		}
		
		public string Password
		{
			// Returns the plain typed text; the asterisk PasswordChar only masks what is
			// displayed.
			get { return _passwordEdt.Text; }
			set { _passwordEdt.Text = value; }
		}

		public bool UserEnabled
		{
			get { return _usernameEdt.Enabled; }
			// Disabling the box keeps a preset UserName from being edited while the password stays
			// editable.
			set { _usernameEdt.Enabled = value; }
		}

        public string Title
		{
			// Reads and writes the form caption, which starts as "Login".
			get { return Text; }
			set { Text = value; }
		}
        #endregion
	}
}
