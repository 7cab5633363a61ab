/*
 * Lets the user edit an OptData instance in a fixed dialog. The caller constructs the form, calls
 * Initialize to copy the instance's values onto the controls, and then shows it. OK writes the
 * controls back into that same instance before closing, while Cancel closes without writing. The
 * caller's object therefore changes only on OK. The disk-files checkbox is hidden and disabled, so
 * SaveToDisk is neither shown nor changed here. A backup interval of 0 means automatic backup is
 * off.
 */
#region using

using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrerio.Data;
using Ixrerio.UI.PLControls;
using Core.UI;
using Core.UI.Extended;
using Ixrerio.UI.Global;
using Ixrerio.UI.PLWriter2;
using Ixrerio.Busi.PLData;

#endregion

namespace Ixrerio.UI.PLWriter2
{
	/// <summary>
	/// The Pricelist Options Dialog.
	/// </summary>
	public class Options : FormBase
	{
		/// <summary>
		/// This is the caller's own instance, and SaveValues writes into it directly.
		/// </summary>
		private OptData _optData;
		private CheckBox _useFiles;
		private CheckBox _backup;
		private Label _minutesLbl;
		private NoFlickerGroupBox _keepPriceGrp;
		private RadioButton _keepPrices;
		private RadioButton _chgUnitPrices;
		private RadioButton _promptPrices;
		private NoFlickerGroupBox _pasteDuplicate;
		private RadioButton _promptDuplicates;
		private RadioButton _cloneDuplicates;
		private RadioButton _replaceDuplicates;
		private RadioButton _skipDuplicates;
		private Button _cancel;
		private Button _ok;
		/// <summary>
		/// Backup interval in whole minutes, bounded by MinValue 1 and MaxValue 60.
		/// </summary>
		private CalcBox _backupTime;

		public Options()
		{
			InitializeComponent();
			
			ReplaceLanguage();
		}

		#region Public methods

		public void Initialize(OptData optData)
		{
			_optData = optData;

			SetFields();
		}

		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._useFiles = new CheckBox();
			this._cancel = new Button();
			this._backup = new CheckBox();
			this._minutesLbl = new Label();
			this._keepPriceGrp = new NoFlickerGroupBox();
			this._promptPrices = new RadioButton();
			this._keepPrices = new RadioButton();
			this._chgUnitPrices = new RadioButton();
			this._pasteDuplicate = new NoFlickerGroupBox();
			this._skipDuplicates = new RadioButton();
			this._promptDuplicates = new RadioButton();
			this._replaceDuplicates = new RadioButton();
			this._cloneDuplicates = new RadioButton();
			this._ok = new Button();
			this._backupTime = new CalcBox();
			this._keepPriceGrp.SuspendLayout();
			this._pasteDuplicate.SuspendLayout();
			this.SuspendLayout();
			// 
			// _useFiles
			// 
			this._useFiles.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this._useFiles.FlatStyle = FlatStyle.System;
			this._useFiles.Location = new Point(8, 270);
			this._useFiles.Name = "_useFiles";
			this._useFiles.Size = new Size(392, 24);
			this._useFiles.TabIndex = 12;
			this._useFiles.Text = "Use files on disk for save and open";
			// 
			// _cancel
			// 
			this._cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._cancel.DialogResult = DialogResult.Cancel;
			this._cancel.FlatStyle = FlatStyle.System;
			this._cancel.Location = new Point(333, 304);
			this._cancel.Name = "_cancel";
			this._cancel.Size = new Size(75, 23);
			this._cancel.TabIndex = 14;
			this._cancel.Text = "Cancel";
			this._cancel.Click += new EventHandler(this._cancel_Click);
			// 
			// _backup
			// 
			this._backup.AutoSize = true;
			this._backup.FlatStyle = FlatStyle.System;
			this._backup.Location = new Point(8, 8);
			this._backup.Name = "_backup";
			this._backup.Size = new Size(214, 18);
			this._backup.TabIndex = 0;
			this._backup.Text = "Automatically &Backup Price Lists every";
			this._backup.CheckedChanged += new EventHandler(this._backup_CheckedChanged);
			// 
			// _minutesLbl
			// 
			this._minutesLbl.AutoSize = true;
			this._minutesLbl.FlatStyle = FlatStyle.System;
			this._minutesLbl.Location = new Point(256, 12);
			this._minutesLbl.Name = "_minutesLbl";
			this._minutesLbl.Size = new Size(46, 13);
			this._minutesLbl.TabIndex = 2;
			this._minutesLbl.Text = "minutes.";
			// 
			// _keepPriceGrp
			// 
			this._keepPriceGrp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._keepPriceGrp.Controls.Add(this._promptPrices);
			this._keepPriceGrp.Controls.Add(this._keepPrices);
			this._keepPriceGrp.Controls.Add(this._chgUnitPrices);
			this._keepPriceGrp.FlatStyle = FlatStyle.System;
			this._keepPriceGrp.Location = new Point(6, 40);
			this._keepPriceGrp.Name = "_keepPriceGrp";
			this._keepPriceGrp.Size = new Size(402, 96);
			this._keepPriceGrp.TabIndex = 3;
			this._keepPriceGrp.TabStop = false;
			this._keepPriceGrp.Text = "Component && Supporting Event Modifications";
			// 
			// _promptPrices
			// 
			this._promptPrices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._promptPrices.FlatStyle = FlatStyle.System;
			this._promptPrices.Location = new Point(13, 17);
			this._promptPrices.Name = "_promptPrices";
			this._promptPrices.Size = new Size(379, 24);
			this._promptPrices.TabIndex = 4;
			this._promptPrices.Text = "&Prompt each time";
			// 
			// _keepPrices
			// 
			this._keepPrices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._keepPrices.FlatStyle = FlatStyle.System;
			this._keepPrices.Location = new Point(13, 65);
			this._keepPrices.Name = "_keepPrices";
			this._keepPrices.Size = new Size(379, 24);
			this._keepPrices.TabIndex = 6;
			this._keepPrices.Text = "&Adjust the Market Conditions to keep the Unit Prices constant";
			// 
			// _chgUnitPrices
			// 
			this._chgUnitPrices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._chgUnitPrices.FlatStyle = FlatStyle.System;
			this._chgUnitPrices.Location = new Point(13, 41);
			this._chgUnitPrices.Name = "_chgUnitPrices";
			this._chgUnitPrices.Size = new Size(379, 24);
			this._chgUnitPrices.TabIndex = 5;
			this._chgUnitPrices.Text = "&Change the Unit Prices";
			// 
			// _pasteDuplicate
			// 
			this._pasteDuplicate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._pasteDuplicate.Controls.Add(this._skipDuplicates);
			this._pasteDuplicate.Controls.Add(this._promptDuplicates);
			this._pasteDuplicate.Controls.Add(this._replaceDuplicates);
			this._pasteDuplicate.Controls.Add(this._cloneDuplicates);
			this._pasteDuplicate.FlatStyle = FlatStyle.System;
			this._pasteDuplicate.Location = new Point(6, 144);
			this._pasteDuplicate.Name = "_pasteDuplicate";
			this._pasteDuplicate.Size = new Size(402, 120);
			this._pasteDuplicate.TabIndex = 7;
			this._pasteDuplicate.TabStop = false;
			this._pasteDuplicate.Text = "Paste Duplicates";
			// 
			// _skipDuplicates
			// 
			this._skipDuplicates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._skipDuplicates.FlatStyle = FlatStyle.System;
			this._skipDuplicates.Location = new Point(13, 89);
			this._skipDuplicates.Name = "_skipDuplicates";
			this._skipDuplicates.Size = new Size(377, 24);
			this._skipDuplicates.TabIndex = 11;
			this._skipDuplicates.Text = "Leave the existing item";
			// 
			// _promptDuplicates
			// 
			this._promptDuplicates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._promptDuplicates.FlatStyle = FlatStyle.System;
			this._promptDuplicates.Location = new Point(13, 17);
			this._promptDuplicates.Name = "_promptDuplicates";
			this._promptDuplicates.Size = new Size(377, 24);
			this._promptDuplicates.TabIndex = 8;
			this._promptDuplicates.Text = "&Prompt each time";
			// 
			// _replaceDuplicates
			// 
			this._replaceDuplicates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._replaceDuplicates.FlatStyle = FlatStyle.System;
			this._replaceDuplicates.Location = new Point(13, 65);
			this._replaceDuplicates.Name = "_replaceDuplicates";
			this._replaceDuplicates.Size = new Size(377, 24);
			this._replaceDuplicates.TabIndex = 10;
			this._replaceDuplicates.Text = "Replace the existing item with the new item";
			// 
			// _cloneDuplicates
			// 
			this._cloneDuplicates.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._cloneDuplicates.FlatStyle = FlatStyle.System;
			this._cloneDuplicates.Location = new Point(13, 41);
			this._cloneDuplicates.Name = "_cloneDuplicates";
			this._cloneDuplicates.Size = new Size(377, 24);
			this._cloneDuplicates.TabIndex = 9;
			this._cloneDuplicates.Text = "Create a new item with an altenative name";
			// 
			// _ok
			// 
			this._ok.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this._ok.DialogResult = DialogResult.OK;
			this._ok.FlatStyle = FlatStyle.System;
			this._ok.Location = new Point(245, 304);
			this._ok.Name = "_ok";
			this._ok.Size = new Size(75, 23);
			this._ok.TabIndex = 13;
			this._ok.Text = "OK";
			this._ok.Click += new EventHandler(this._ok_Click);
			// 
			// _backupTime
			// 
			this._backupTime.Format = Core.MP.Model.CalcBoxFormat.Number;
			this._backupTime.Location = new Point(217, 6);
			this._backupTime.MaxLength = 32767;
			this._backupTime.MaxValue = 60m;
			this._backupTime.MinValue = 1m;
			this._backupTime.Name = "_backupTime";
			this._backupTime.NumDecPlaces = 0;
			this._backupTime.NumDigits = 10;
			this._backupTime.ShowCalcButton = false;
			this._backupTime.Size = new Size(31, 24);
			this._backupTime.TabIndex = 1;
			this._backupTime.TextAlign = HorizontalAlignment.Right;
			this._backupTime.KeyDown += new KeyEventHandler(this._backupTime_KeyDown);
			// 
			// Options
			// 
			this.AcceptButton = this._ok;
			this.AutoScaleBaseSize = new Size(5, 13);
			this.CancelButton = this._cancel;
			this.ClientSize = new Size(414, 336);
			this.Controls.Add(this._backupTime);
			this.Controls.Add(this._ok);
			this.Controls.Add(this._pasteDuplicate);
			this.Controls.Add(this._keepPriceGrp);
			this.Controls.Add(this._minutesLbl);
			this.Controls.Add(this._backup);
			this.Controls.Add(this._cancel);
			this.Controls.Add(this._useFiles);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.Text = "Price List Options";
			this._keepPriceGrp.ResumeLayout(false);
			this._pasteDuplicate.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region Private methods

		private void SetFields()
		{
			_useFiles.Visible = false;
			_useFiles.Enabled = false;

			// Setting Checked can fire _backup_CheckedChanged, which may put 10 into an empty box.
			// For a nonzero interval, the IntVal assignment below then overwrites that value, so
			// for example 25 shows as 25.
			if (_optData.BackupInterval == 0)
			{
				_backup.Checked = false;
				_backupTime.Enabled = false;
			}
			else
			{
				_backup.Checked = true;
				_backupTime.Enabled = true;
				_backupTime.IntVal = _optData.BackupInterval;
			}

			// Any value outside these three cases leaves no price radio button checked.
			switch (_optData.KeepPrices)
			{
				case KeepUnitPrices.NotSet:
					_promptPrices.Checked = true;
					break;

				case KeepUnitPrices.ChangePrices:
					_chgUnitPrices.Checked = true;
					break;

				case KeepUnitPrices.KeepPrices:
					_keepPrices.Checked = true;
					break;
			}

			switch (_optData.Duplicates)
			{
				case PasteDuplicates.Clone:
					_cloneDuplicates.Checked = true;
					break;

				case PasteDuplicates.Replace:
					_replaceDuplicates.Checked = true;
					break;

				case PasteDuplicates.Skip:
					_skipDuplicates.Checked = true;
					break;

				case PasteDuplicates.Prompt:
				// Prompt and any unlisted value both select the prompt radio button.
				default:
					_promptDuplicates.Checked = true;
					break;
			}

			// Places the number box just after the auto-sized checkbox text, and the label 8
			// pixels after the box, so the row follows the checkbox's actual width.
			_backupTime.Left = _backup.Right - 5;
			_minutesLbl.Left = _backupTime.Right + 8;
		}

		private void _cancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// When backup is unchecked, the interval is stored as 0 whatever the box holds. If no
		/// radio button in a group is checked, that setting keeps its previous value.
		/// </summary>
		private void SaveValues()
		{
			if (_backup.Checked)
			{
				_optData.BackupInterval = _backupTime.IntVal;
				_backupTime.Enabled = true;
			}
			else
			{
				_optData.BackupInterval = 0;
				_backupTime.Enabled = false;
			}

			if (_promptPrices.Checked)
			{
				_optData.KeepPrices = KeepUnitPrices.NotSet;
			}
			else if (_chgUnitPrices.Checked)
			{
				_optData.KeepPrices = KeepUnitPrices.ChangePrices;
			}
			else if (_keepPrices.Checked)
			{
				_optData.KeepPrices = KeepUnitPrices.KeepPrices;
			}

			if (_promptDuplicates.Checked)
			{
				_optData.Duplicates = PasteDuplicates.Prompt;
			}
			else if (_cloneDuplicates.Checked)
			{
				_optData.Duplicates = PasteDuplicates.Clone;
			}
			else if (_replaceDuplicates.Checked)
			{
				_optData.Duplicates = PasteDuplicates.Replace;
			}
			else if (_skipDuplicates.Checked)
			{
				_optData.Duplicates = PasteDuplicates.Skip;
			}
		}

		/// <summary>
		/// The designer gives _ok DialogResult.OK, so the form closes with OK after the values are
		/// saved.
		/// </summary>
		private void _ok_Click(object sender, System.EventArgs e)
		{
			SaveValues();
			Close();
		}

		/// <summary>
		/// Up or plus raises the value by one, and Down or minus lowers it by one, within MinValue
		/// and MaxValue. For example, at 60 Up does nothing, and at 1 Down does nothing.
		/// </summary>
		private void _backupTime_KeyDown(object sender, KeyEventArgs e)
		{
			if (!_backupTime.ReadOnly)
			{
				switch (e.KeyCode)
				{
					case Keys.Up:
					case Keys.Add:
						if (_backupTime.DecimalVal < _backupTime.MaxValue)
							_backupTime.IntVal++;
						break;
					case Keys.Down:
					case Keys.Subtract:
						if (_backupTime.DecimalVal > _backupTime.MinValue)
							_backupTime.IntVal--;
						break;
					default:
						break;
				}
			}
		}

		private void _backup_CheckedChanged(object sender, System.EventArgs e)
		{
			_backupTime.Enabled = _backup.Checked;

			// Turning backup on with a value below 1, such as an empty or zero box, resets the
			// value to 10 minutes, so a valid interval is saved.
			if (_backupTime.Enabled && _backupTime.IntVal < 1)
				_backupTime.IntVal = 10;
		}

		#endregion
	}
}
