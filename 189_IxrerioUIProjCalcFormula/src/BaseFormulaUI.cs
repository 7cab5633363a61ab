/*
 * Provides the base dialog for entering and calculating a formula: a picture area with OK, Cancel
 * and a hidden Info button, a lower panel that subclasses fill with inputs, and a status label. A
 * subclass calls Initialize with its formula, then overrides ValidateXpert and SaveFormulaVars.
 * Pressing OK validates, copies the inputs into the formula, calculates, stores the variables and
 * closes with DialogResult.OK, after which Answer gives the result. The Validate helpers return a
 * bool, optionally show a notice, move focus to the bad control and sometimes reset it to a limit.
 */
using System;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.UI.ProjCalcFormulaBase;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class BaseFormulaUI : Core.UI.FormBase
	{
		#region Variables

		/// <summary>
		/// Shared with subclasses; it stays null until Initialize runs, so Answer and ValidateName
		/// must not be used before then.
		/// </summary>
		protected BaseFormula _formula;

		protected System.Windows.Forms.Panel _upperPanel;
		protected System.Windows.Forms.Panel _lowerPanel;
		protected CustomLinePictureBox _pictureBox;
		protected System.Windows.Forms.Button _okButton;
		protected System.Windows.Forms.Button _cancelButton;
		public System.Windows.Forms.Label _statusBar;
		protected System.Windows.Forms.Button _infoButton;

		#endregion Variables

		/// <summary>
		/// Holds a fresh result only after OK, since Calculate runs only in ProcessXpert.
		/// </summary>
		public double Answer { get { return _formula.Answer; } }

		#region Constructors

		/// <summary>
		/// Only subclasses construct this form, and each must also call Initialize to supply the
		/// formula.
		/// </summary>
		protected BaseFormulaUI()
		{
			InitializeComponent();
		}

		protected void Initialize(BaseFormula formula)
		{
			_formula = formula;
		}

		#endregion Constructors

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseFormulaUI));
			this._upperPanel = new System.Windows.Forms.Panel();
			this._infoButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._okButton = new System.Windows.Forms.Button();
			this._pictureBox = new CustomLinePictureBox();
			this._lowerPanel = new System.Windows.Forms.Panel();
			this._statusBar = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// _upperPanel
			// 
			this._upperPanel.Controls.Add(this._infoButton);
			this._upperPanel.Controls.Add(this._cancelButton);
			this._upperPanel.Controls.Add(this._okButton);
			this._upperPanel.Controls.Add(this._pictureBox);
			this._upperPanel.Location = new System.Drawing.Point(8, 8);
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.Size = new System.Drawing.Size(512, 240);
			this._upperPanel.TabIndex = 0;
			// 
			// _infoButton
			// 
			this._infoButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._infoButton.Location = new System.Drawing.Point(426, 160);
			this._infoButton.Name = "_infoButton";
			this._infoButton.Size = new System.Drawing.Size(75, 23);
			this._infoButton.TabIndex = 4;
			this._infoButton.Text = "Info";
			this._infoButton.Visible = false;
			// 
			// _cancelButton
			// 
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cancelButton.Location = new System.Drawing.Point(426, 40);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(75, 23);
			this._cancelButton.TabIndex = 2;
			this._cancelButton.Text = "Cancel";
			this._cancelButton.Click += new System.EventHandler(this._cancelButton_Click);
			// 
			// _okButton
			// 
			this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._okButton.Location = new System.Drawing.Point(426, 8);
			this._okButton.Name = "_okButton";
			this._okButton.Size = new System.Drawing.Size(75, 23);
			this._okButton.TabIndex = 1;
			this._okButton.Text = "OK";
			this._okButton.Click += new System.EventHandler(this._okButton_Click);
			// 
			// _pictureBox
			// 
			this._pictureBox.Location = new System.Drawing.Point(8, 8);
			this._pictureBox.Name = "_pictureBox";
			this._pictureBox.Size = new System.Drawing.Size(404, 223);
			this._pictureBox.TabIndex = 0;
			this._pictureBox.TabStop = false;
			// 
			// _lowerPanel
			// 
			this._lowerPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lowerPanel.Location = new System.Drawing.Point(8, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 72);
			this._lowerPanel.TabIndex = 1;
			// 
			// _statusBar
			// 
			this._statusBar.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._statusBar.Location = new System.Drawing.Point(8, 352);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(512, 40);
			this._statusBar.TabIndex = 3;
			// 
			// BaseFormulaUI
			// 
			this.AcceptButton = this._okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(536, 398);
			this.Controls.Add(this._statusBar);
			this.Controls.Add(this._lowerPanel);
			this.Controls.Add(this._upperPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BaseFormulaUI";
			this.Text = "BaseFormulaUI";
			this._upperPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this._pictureBox)).EndInit();
			this.ResumeLayout(false);

		}

		private void _okButton_Click(object sender, System.EventArgs e)
		{
			ProcessXpert();
		}

		private void _cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// The order matters: inputs are saved into the formula before Calculate uses them, and
		/// SetAllVars follows the calculation. If any check fails, the dialog stays open and the
		/// formula is left unchanged.
		/// </summary>
		private void ProcessXpert()
		{
			if(ValidateXpert())
			{
				SaveFormulaVars();
				_formula.Calculate();
				_formula.SetAllVars();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		protected virtual void SaveFormulaVars()
		{
		}

		/// <summary>
		/// The default rejects every submission with a warning, so a subclass must override this
		/// before OK can ever close the dialog.
		/// </summary>
		protected virtual bool ValidateXpert()
		{
			MessageBoxOld.Warning(this, RS.PROJCALCFORMULA_UI_NEVER_REACHED);
			return false;
		}

		#region Validate Functions

		protected static void ShowNoticeMessageBox(string message)
		{
			MessageBoxOld.WarningNoParent(message);
		}

		protected bool IsEmpty(string input)
		{
			if(input.Length == 0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// An empty name is replaced with the formula's default name, so pressing OK again passes
		/// this check.
		/// </summary>
		protected bool ValidateName(TextBox nameBox, bool showMessageBox)
		{
			if(IsEmpty(nameBox.Text))
			{
				if(showMessageBox)
				{
					ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_NAME);
				}
				nameBox.Text = _formula.DfltName;
				nameBox.Focus();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Empty text is treated like zero. The checks run in order: zero, below MinValue, above
		/// MaxValue. An out-of-range value is replaced with the bound's text and Expression is
		/// cleared; for example, with MinValue 1 and text that parses to 0.5, the text becomes the
		/// string for 1 and the method returns false. Text that StringToFeet cannot parse shows a
		/// conversion notice.
		/// </summary>
		protected bool ValidateCalc(CalcPopUp calc, bool showMessageBox)
		{
			if(IsEmpty(calc.Text))
			{
				if(!calc.ZeroAllowed)
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
					}
					calc.Focus();
					return false;
				}
				return true;
			}
			try
			{
				double input = SysConvert.StringToFeet(calc.Text);
				if(SysMath.CompareDoubles(input, 0d) == 0)
				{
					if(!calc.ZeroAllowed)
					{
						if(showMessageBox)
						{
							ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
						}
						calc.Focus();
						return false;
					}
					return true;
				}
				if(input < calc.MinValue)
				{
					if (showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_MIN);
					}
					calc.Text = SysConvert.FeetToString(calc.MinValue);
					calc.Expression = "";
					calc.Focus();
					return false;
				}
				if(input > calc.MaxValue)
				{
					if (showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_MAX);
					}
					calc.Text = SysConvert.FeetToString(calc.MaxValue);
					calc.Expression = "";
					calc.Focus();
					return false;
				}
			}
			catch
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_CONVERT_ERROR(calc.Text));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rejects only a selected item that parses to zero; there is no range check and no
		/// ZeroAllowed option here.
		/// </summary>
		protected bool ValidateDropDown(ComboBox input, bool showMessageBox)
		{
			try
			{
				double value = SysConvert.StringToFeet(input.SelectedItem.ToString());
				if(SysMath.CompareDoubles(value, 0d) == 0)
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
					}
					input.Focus();
					return false;
				}
			}
			catch
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_CONVERT_ERROR(input.SelectedItem.ToString()));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Rejects zero only when ZeroAllowed is false; MinValue and MaxValue are not checked here.
		/// </summary>
		protected bool ValidateSpinner(FeetInchesSpinner spinner, bool showMessageBox)
		{
			try
			{
				double value = SysConvert.StringToFeet(spinner.Text);
				if((SysMath.CompareDoubles(value, 0d) == 0) && (!spinner.ZeroAllowed))
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
					}
					spinner.Focus();
					return false;
				}
			}
			catch
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_CONVERT_ERROR(spinner.Text));
				return false;
			}
			return true;
		}

		/// <summary>
		/// The same order as ValidateCalc, but an out-of-range Value is clamped directly to
		/// MinValue or MaxValue.
		/// </summary>
		protected bool ValidateCount(CountSpinner upDown, bool showMessageBox)
		{
			if(IsEmpty(upDown.Value.ToString()))
			{
				if(!upDown.ZeroAllowed)
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
					}
					upDown.Focus();
					return false;
				}
				return true;
			}

			try
			{
				double value = upDown.Value;
				if(value == 0)
				{
					if(!upDown.ZeroAllowed)
					{
						if(showMessageBox)
						{
							ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_ZERO);
						}
						upDown.Focus();
						return false;
					}
					return true;
				}
				if(value < upDown.MinValue)
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_MIN);
					}
					upDown.Value = upDown.MinValue;
					upDown.Focus();
					return false;
				}
				if(value > upDown.MaxValue)
				{
					if(showMessageBox)
					{
						ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_ERROR_MAX);
					}
					upDown.Value = upDown.MaxValue;
					upDown.Focus();
					return false;
				}
			}
			catch
			{
				ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_CONVERT_ERROR(upDown.Value.ToString()));
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the first item whose parsed feet value equals input under CompareDoubles. If no
		/// item matches, it falls back to items[0].
		/// </summary>
		protected static string GetStringFromDouble(double input, [NotNull] string[] items)
		{
			for(int i = 0; i < items.Length; i++)
			{
				if(SysMath.CompareDoubles(input, SysConvert.StringToFeet(items[i])) == 0)
				{
					return items[i];
				}
			}
			return items[0];
		}

		#endregion Validate Functions
	}
}
