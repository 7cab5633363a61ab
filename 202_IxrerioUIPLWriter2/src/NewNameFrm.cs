/*
 * Shows a small fixed dialog that asks for a price list name, prefilled with the given name and
 * with an explanation that depends on whether that name is empty. The caller constructs the form,
 * calls Initialize, and then shows it. Keystrokes rejected by the character check are dropped as
 * they are typed. OK closes the dialog with DialogResult.OK only when the whole name passes
 * ValidData.IsValidPLName, and PLName then returns that text.
 */
#region using

using System;
using System.Windows.Forms;
using System.Drawing;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.UI.PLControls;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.UI.Global;
using Ixrerio.UI.PLWriter2;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi;
using Ixrerio.Busi.PL;

#endregion


namespace Ixrerio.UI.PLWriter2
{
	/// <summary>
	/// A "tiny" form for getting the name of a Price List, when saving it
	/// with Save As.
	/// </summary>
	public class NewNameFrm : FormBase
	{
		private string _newName;
		private TextBox _plName;
		private Button _ok;
		private Button _cancel;
		private Label _explanation;

		public NewNameFrm()
		{
			InitializeComponent();
			
			ReplaceLanguage();
		}

		#region Public methods

		public void Initialize(string name)
		{
			// The name must not be null, because its Length is read here.
			_explanation.Text = name.Length > 0 ? RS.PLWRITER2_PLNAME_IN_USE(name) : RS.PLWRITER2_PLNAME_BLANK;
			_newName = name;
			_plName.MaxLength = 20;
			_plName.Text = name;
			_plName.Focus();
			_plName.SelectAll();
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._plName = new TextBox();
			this._ok = new Button();
			this._cancel = new Button();
			this._explanation = new Label();
			this.SuspendLayout();
			// 
			// _plName
			// 
			this._plName.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._plName.CharacterCasing = CharacterCasing.Upper;
			this._plName.Location = new Point(10, 64);
			this._plName.Name = "_plName";
			this._plName.Size = new Size(190, 20);
			this._plName.TabIndex = 0;
			this._plName.KeyPress += new KeyPressEventHandler(this._plName_KeyPress);
			// 
			// _ok
			// 
			this._ok.Anchor = AnchorStyles.Bottom;
			this._ok.FlatStyle = FlatStyle.System;
			this._ok.Location = new Point(40, 91);
			this._ok.Name = "_ok";
			this._ok.Size = new Size(75, 23);
			this._ok.TabIndex = 1;
			this._ok.Text = "&OK";
			this._ok.Click += new EventHandler(this._ok_Click);
			// 
			// _cancel
			// 
			this._cancel.Anchor = AnchorStyles.Bottom;
			this._cancel.DialogResult = DialogResult.Cancel;
			this._cancel.FlatStyle = FlatStyle.System;
			this._cancel.Location = new Point(125, 91);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new Size(75, 23);
			this._cancel.TabIndex = 2;
			this._cancel.Text = "&Cancel";
			this._cancel.Click += new EventHandler(this._cancel_Click);
			// 
			// _explanation
			// 
			this._explanation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._explanation.FlatStyle = FlatStyle.System;
			this._explanation.Location = new Point(10, 8);
			this._explanation.Name = "_explanation";
			this._explanation.Size = new Size(190, 56);
			this._explanation.TabIndex = 4;
			// 
			// NewNameFrm
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this._cancel;
			this.ClientSize = new Size(210, 120);
			this.Controls.Add(this._explanation);
			this.Controls.Add(this._plName);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._ok);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NewNameFrm";
			this.Text = "Price List Name";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Private methods

		private void _ok_Click(object sender, System.EventArgs e)
		{
			_newName = _plName.Text;

			// On failure the dialog stays open and focus returns to the box, but _newName already
			// holds the rejected text.
			if (ValidData.IsValidPLName(_newName))
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			else
			{
				MessageBoxOld.Warning(this, RS.INVALID_PL_NAME);
				_plName.Focus();
				return;
			}
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void _plName_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (!ValidData.IsValidCharForPLName(e.KeyChar))
			{
				e.Handled = true;
			}
		}

		#endregion

		#region Public properties

		public string PLName
		{
			get { return _newName; }
		}

		#endregion
	}
}
