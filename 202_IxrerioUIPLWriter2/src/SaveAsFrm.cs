/*
 * Dialog that asks for a price-list name and saves the caller's price-list data under it.
 * Initialize must run before OK is clicked, because the OK handler reads the data it stores.
 * Disallowed keystrokes are dropped as they are typed, and the whole name is validated again on
 * OK. Keeping the current name saves in place after a Yes/No/Cancel prompt. A new name that
 * already exists is deleted after confirmation, before SaveAs runs. A failed save writes an
 * emergency dump and reports its path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Core.Interface.ITables;
using Core.Sys;
using Core.UI;
using Ixrerio.Busi.PLData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.Res;
using Ixrerio.Data;

namespace Ixrerio.UI.PLWriter2
{
	public class SaveAsFrm : Core.UI.FormBase
	{
		public SaveAsFrm()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(PL_Data2 plDataMod)
		{
			_plDataMod = plDataMod;
			
			// The current name is preselected, so typing replaces it.
			_plName.MaxLength = 20;
			_plName.Text = _plDataMod.GetPL().Name;
			_plName.Focus();
			_plName.SelectAll();
		}

		private void _ok_Click(object sender, System.EventArgs e)
		{
			using ( WaitIndicator wait = new WaitIndicator() )
			{
				// Validate name.
				string name = _plName.Text.Trim();
				if (! ValidData.IsValidPLName(name))
				{
					MessageBoxOld.Warning(this, RS.INVALID_PL_NAME);
					_plName.Focus();
					return;
				}

				// If same as current name.
				if (name == _plDataMod.GetPL().Name)
				{
					// Ask if really want save.
					DialogResult dr = MessageBoxOld.YesNoCancelQuestion(this, RS.PLWRITER_SAME_PL_NAME);
					// No returns to the edit box with the dialog still open; Cancel only sets
					// DialogResult, and the Close call at the end dismisses the dialog.
					if (dr == System.Windows.Forms.DialogResult.No)
					{
						_plName.Focus();
						return;
					}
					else if (dr == System.Windows.Forms.DialogResult.Cancel)
					{
						DialogResult = System.Windows.Forms.DialogResult.Cancel;
					}
					else
					{
						string errorText = "";
						if (_plDataMod.Save(ref errorText))
						{
							DialogResult = System.Windows.Forms.DialogResult.OK;
						}
						else
						{
							// The document is dumped under the entered name plus .PLX; a null path
							// switches the message to say that no dump could be made.
							string dumpPath = BaseXact.EmergencySave(_plDataMod.PL.PLDoc, name + ".PLX", true);
							MessageBoxOld.SeriousError(this, RS.PLWRITER_ERR_SAVE_PL(name, errorText,  dumpPath == null ?
							                                                           RS.PLWRITER_CANT_DUMP_PL :
							                                                           RS.PLWRITER_DUMP_PL(dumpPath)));
							DialogResult = System.Windows.Forms.DialogResult.Cancel;
						}
					}
				}
				else
				{
					// Delete any existing file.
					if (_plDataMod.Xm8State.Xm8Tables.PriceList.Exists(null, name))
					{
						// Ask if really want delete?
						DialogResult dr = MessageBoxOld.YesNoQuestion(this, RS.PLWRITER_PL_ON_SYSTEM(name));
						if (dr != System.Windows.Forms.DialogResult.Yes)
						{
							_plName.Focus();
							return;
						}
						
						// Any existing lock is released first, then a write lock is taken; the
						// delete happens only if that lock is granted, but SaveAs below runs
						// either way.
						_plDataMod.Xm8State.Xm8Tables.PriceList.Unlock(name);
						if (_plDataMod.Xm8State.Xm8Tables.PriceList.Lock(name, LockTypeEnum.Write))
							_plDataMod.Xm8State.Xm8Tables.PriceList.Delete(name);
					}

					// Save.
					string errorText = "";
					if (_plDataMod.SaveAs(name, ref errorText))
					{
						DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else
					{
						string dumpPath = BaseXact.EmergencySave(_plDataMod.PL.PLDoc, name + ".PLX", true);
						MessageBoxOld.SeriousError(this, RS.PLWRITER_ERR_SAVE_PL(name, errorText, dumpPath == null ?
						                                                           RS.PLWRITER_CANT_DUMP_PL :
						                                                           RS.PLWRITER_DUMP_PL(dumpPath)));
						DialogResult = System.Windows.Forms.DialogResult.Cancel;
					}
				}
			} // using WaitIndicator

			// Reached by every branch that does not return early, so the dialog closes with
			// whatever DialogResult was set.
			Close();
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		#region Data members
		private PL_Data2 _plDataMod;
		#endregion Data members
		
		#region Designer Crap
		private System.Windows.Forms.TextBox		_plName;
		private System.Windows.Forms.Button			_ok;
		private System.Windows.Forms.Button			_cancel;
		private System.Windows.Forms.Label			_plLbl;

		private void InitializeComponent()
		{
			this._plName = new System.Windows.Forms.TextBox();
			this._ok = new System.Windows.Forms.Button();
			this._cancel = new System.Windows.Forms.Button();
			this._plLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _plName
			// 
			this._plName.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this._plName.Location = new System.Drawing.Point(13, 31);
			this._plName.Name = "_plName";
			this._plName.Size = new System.Drawing.Size(261, 20);
			this._plName.TabIndex = 0;
			this._plName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._plName_KeyPress);
			// 
			// _ok
			// 
			this._ok.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._ok.Location = new System.Drawing.Point(57, 64);
			this._ok.Name = "_ok";
			this._ok.Size = new System.Drawing.Size(75, 23);
			this._ok.TabIndex = 1;
			this._ok.Text = "&OK";
			this._ok.Click += new System.EventHandler(this._ok_Click);
			// 
			// _cancel
			// 
			this._cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancel.Location = new System.Drawing.Point(160, 64);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new System.Drawing.Size(75, 23);
			this._cancel.TabIndex = 2;
			this._cancel.Text = "&Cancel";
			this._cancel.Click += new System.EventHandler(this._cancel_Click);
			// 
			// _plLbl
			// 
			this._plLbl.AutoSize = true;
			this._plLbl.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._plLbl.Location = new System.Drawing.Point(16, 8);
			this._plLbl.Name = "_plLbl";
			this._plLbl.Size = new System.Drawing.Size(102, 13);
			this._plLbl.TabIndex = 3;
			this._plLbl.Text = "New price list name:";
			// 
			// SaveAsFrm
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancel;
			this.ClientSize = new System.Drawing.Size(292, 102);
			this.Controls.Add(this._plLbl);
			this.Controls.Add(this._plName);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._ok);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SaveAsFrm";
			this.Text = "Save As";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion Designer Crap

		private void _plName_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Setting Handled swallows the character; pasted text is not filtered here, and the
			// name is checked again in _ok_Click.
			if (! ValidData.IsValidCharForPLName(e.KeyChar))
				e.Handled = true;
		}
	}
}
