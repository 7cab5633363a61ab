/*
 * Dialog that edits the protection of a PL document: a read-only flag, duplicate and delete
 * permissions, and a password. Initialize copies the stored flags into the checkboxes and picks
 * one of three modes: view only, locked behind an existing password, or open for setting
 * protection. In the locked mode, typing the stored password unlocks editing. OK checks that
 * password and confirmation match, then writes all four values through the PL_Context from GetPL.
 * Initialize must run before the form is shown, since both handlers read _plDataMod.
 */
using Ixrerio.Busi.PLData;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ixrerio.UI.Global
{
	public class Protection : Core.UI.FormBase
	{
		private System.Windows.Forms.CheckBox _cbReadOnly;
		private System.Windows.Forms.CheckBox _cbAllowDuplicate;
		private System.Windows.Forms.CheckBox _cbAllowDelete;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.TextBox _password;
		private System.Windows.Forms.Label _passwordLbl;
		private System.Windows.Forms.TextBox _confirm;
		private System.Windows.Forms.Label _confirmLbl;
		private System.Windows.Forms.Label _protectLbl;
		private PL_Data2 _plDataMod;
		/// <summary>
		/// True while an existing password still has to be typed; cleared on the first match, so
		/// unlocking happens once.
		/// </summary>
		private bool _pwRequired;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//--------------------------------
		public Protection()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			base.ReplaceLanguage();

			this._password.MaxLength = 100;
			this._confirm.MaxLength = 100;
		}

		public void Initialize(PL_Data2 pl, bool readOnly)
		{
			this._plDataMod = pl;

			PLInfoDoc plInfo = this._plDataMod.PL.PLDoc.PLInfo;

			this._cbReadOnly.Checked = plInfo.ProtectModify;
			// The document stores prohibitions but these two checkboxes show permissions, so both
			// are inverted here and again when saving; read-only maps directly.
			this._cbAllowDuplicate.Checked = !plInfo.ProtectDuplicate;
			this._cbAllowDelete.Checked = !plInfo.ProtectDelete;

			// The readOnly argument wins over any stored password: the flags are shown but only
			// Close is offered.
			if (readOnly)
			{
				this.MakeFormModifiable(false);

				this.SetCloseButton();
				this._protectLbl.Text = "";
			}
			else if (plInfo.Password.Length > 0)
			{
				// A non-empty stored password locks the dialog until _password_TextChanged sees it
				// typed exactly.
				this._pwRequired = true;
				this._protectLbl.Text = RS.PL_UI_PROT_PL_PROTECTED;
				this._confirm.Hide();
				this._confirmLbl.Hide();

				this.EnableCheckBoxes(false);
				this.SetCloseButton();
			}
			else
				this._protectLbl.Text = RS.PL_UI_PROT_TO_PROTECT;
		}

		private void SetCloseButton()
		{
			this._btnOK.Hide();
			this._btnCancel.Enabled = true;
			this._btnCancel.Text = RS.CLOSE;
		}
		private void SetOKButton()
		{
			this._btnOK.Show();
			this._btnOK.Enabled = true;
			this._btnCancel.Enabled = true;
			this._btnCancel.Text = RS.CANCEL;
		}
		private void EnableCheckBoxes(bool enabledState)
		{
			this._cbReadOnly.Enabled = enabledState;
			this._cbAllowDuplicate.Enabled = enabledState;
			this._cbAllowDelete.Enabled = enabledState;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._cbReadOnly = new System.Windows.Forms.CheckBox();
			this._cbAllowDuplicate = new System.Windows.Forms.CheckBox();
			this._cbAllowDelete = new System.Windows.Forms.CheckBox();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._password = new System.Windows.Forms.TextBox();
			this._passwordLbl = new System.Windows.Forms.Label();
			this._confirm = new System.Windows.Forms.TextBox();
			this._confirmLbl = new System.Windows.Forms.Label();
			this._protectLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _cbReadOnly
			// 
			this._cbReadOnly.AutoSize = true;
			this._cbReadOnly.Location = new System.Drawing.Point(125, 137);
			this._cbReadOnly.Name = "_cbReadOnly";
			this._cbReadOnly.Size = new System.Drawing.Size(76, 17);
			this._cbReadOnly.TabIndex = 5;
			this._cbReadOnly.Text = "Read Only";
			this._cbReadOnly.UseVisualStyleBackColor = true;
			// 
			// _cbAllowDuplicate
			// 
			this._cbAllowDuplicate.AutoSize = true;
			this._cbAllowDuplicate.Location = new System.Drawing.Point(125, 160);
			this._cbAllowDuplicate.Name = "_cbAllowDuplicate";
			this._cbAllowDuplicate.Size = new System.Drawing.Size(99, 17);
			this._cbAllowDuplicate.TabIndex = 6;
			this._cbAllowDuplicate.Text = "Allow Duplicate";
			this._cbAllowDuplicate.UseVisualStyleBackColor = true;
			// 
			// _cbAllowDelete
			// 
			this._cbAllowDelete.AutoSize = true;
			this._cbAllowDelete.Location = new System.Drawing.Point(125, 183);
			this._cbAllowDelete.Name = "_cbAllowDelete";
			this._cbAllowDelete.Size = new System.Drawing.Size(85, 17);
			this._cbAllowDelete.TabIndex = 7;
			this._cbAllowDelete.Text = "Allow Delete";
			this._cbAllowDelete.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Location = new System.Drawing.Point(187, 216);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 23);
			this._btnOK.TabIndex = 8;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			this._btnOK.Click += new System.EventHandler(this._btnOK_Click);
			// 
			// _btnCancel
			// 
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(275, 216);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(75, 23);
			this._btnCancel.TabIndex = 9;
			this._btnCancel.Text = "Cancel";
			this._btnCancel.UseVisualStyleBackColor = true;
			this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
			// 
			// _password
			// 
			this._password.Location = new System.Drawing.Point(125, 75);
			this._password.MaxLength = 100;
			this._password.Name = "_password";
			this._password.PasswordChar = '*';
			this._password.Size = new System.Drawing.Size(136, 20);
			this._password.TabIndex = 2;
			this._password.TextChanged += new System.EventHandler(this._password_TextChanged);
			// 
			// _passwordLbl
			// 
			this._passwordLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._passwordLbl.Location = new System.Drawing.Point(53, 77);
			this._passwordLbl.Name = "_passwordLbl";
			this._passwordLbl.Size = new System.Drawing.Size(64, 16);
			this._passwordLbl.TabIndex = 1;
			this._passwordLbl.Text = "Password:";
			this._passwordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _confirm
			// 
			this._confirm.Location = new System.Drawing.Point(125, 101);
			this._confirm.MaxLength = 100;
			this._confirm.Name = "_confirm";
			this._confirm.PasswordChar = '*';
			this._confirm.Size = new System.Drawing.Size(136, 20);
			this._confirm.TabIndex = 4;
			// 
			// _confirmLbl
			// 
			this._confirmLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._confirmLbl.Location = new System.Drawing.Point(53, 103);
			this._confirmLbl.Name = "_confirmLbl";
			this._confirmLbl.Size = new System.Drawing.Size(64, 16);
			this._confirmLbl.TabIndex = 3;
			this._confirmLbl.Text = "Confirm:";
			this._confirmLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _protectLbl
			// 
			this._protectLbl.Location = new System.Drawing.Point(22, 9);
			this._protectLbl.Name = "_protectLbl";
			this._protectLbl.Size = new System.Drawing.Size(315, 44);
			this._protectLbl.TabIndex = 0;
			this._protectLbl.Text = "_____";
			// 
			// Protection
			// 
			this.AcceptButton = this._btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(362, 247);
			this.Controls.Add(this._protectLbl);
			this.Controls.Add(this._confirm);
			this.Controls.Add(this._confirmLbl);
			this.Controls.Add(this._password);
			this.Controls.Add(this._passwordLbl);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._cbAllowDelete);
			this.Controls.Add(this._cbAllowDuplicate);
			this.Controls.Add(this._cbReadOnly);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Protection";
			this.Text = "Protection";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void _btnOK_Click(object sender, EventArgs e)
		{
			// Both boxes empty also match, and the empty string is then saved as the password,
			// which Initialize treats as unprotected.
			if (this._password.Text != this._confirm.Text)
			{
				Core.UI.MessageBoxOld.Warning(this, Core.Data.Res.RS.PASSWORDS_DONT_MATCH);
				return;
			}
			PL_Context plCtx = this._plDataMod.GetPL();

			plCtx.SetProtectModify(this._cbReadOnly.Checked);
			plCtx.SetProtectDuplicate(!this._cbAllowDuplicate.Checked);
			plCtx.SetProtectDelete(!this._cbAllowDelete.Checked);
			plCtx.SetPassword(this._password.Text);

			this.DialogResult = DialogResult.OK;
			Core.Data.UsageCounts.Current.IncrementUsage(Core.Data.UsageCounts.Xm8Features.PLProtection);
			this.Close();
		}

		private void _password_TextChanged(object sender, EventArgs e)
		{
			if (this._pwRequired)
			{
				// Checked on each keystroke. With a stored "ab", typing "a" keeps the lock and
				// "ab" unlocks it. The text is copied into the hidden confirm box so the match
				// check in OK passes.
				if (this._password.Text == this._plDataMod.PL.PLDoc.PLInfo.Password)
				{
					this._pwRequired = false;
					this._confirm.Show();
					this._confirmLbl.Show();
					this._confirm.Text = this._password.Text;

					this.EnableCheckBoxes(true);
					this._protectLbl.Text = RS.PL_UI_PROT_CORRECT_PW;
					this.SetOKButton();
				}
			}
		}
	}
}
