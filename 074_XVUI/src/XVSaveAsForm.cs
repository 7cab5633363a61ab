/*
 * Asks for a project code and a project type to save under. Initialize must be called before the
 * form is shown: it stores the estimate table, the starting code and whether FEMA flood is
 * available, and it hides the flood radio button. On load, and whenever the Valuation button
 * toggles, the code editor's mask is rebuilt while the code already typed is kept. OK starts an
 * asynchronous check of that code. The dialog closes with an OK result only when the check
 * succeeds. Callers then read ProjectType and SaveAsCode.
 */
using System;
using System.Windows.Forms;
using Core.Data;
using Core.Interface.ITables;
using Core.UI;
using Ixrerio.Busi;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.UI.Global;
using Ixrerio.UI.Low;

namespace XV.UI {
	public class XVSaveAsForm : Xm8Form {
		private string _estCode;
		private IEstimate _estTbl;
		private bool _hasFemaFlood;

		private RadioButton _rbValuation;
		private RadioButton _rbEstimate;
		private Button _buttonOK;
		private Button _buttonCancel;
		private Label _lblSaveAs;
		private Panel _panelAlwaysShow;
		private ColumnEditor _projCodeCed;
		private RadioButton _rbFemaFlood;
		private System.ComponentModel.IContainer components;

		public XVSaveAsForm() {
			InitializeComponent();
			LanguageReplacer.Replace(this);
		}

		public void Initialize(IXm8State xm8State, string estCode, bool valuation) {
			Initialize(xm8State);
			_estTbl = xm8State.Xm8Tables.Estimate;
			_estCode = estCode;
			_hasFemaFlood = xm8State.IsAvailable(AvailableEnum.FEMAFlood);

			_rbFemaFlood.Visible = false;
		}


		private void XVSaveAsForm_Load(object sender, EventArgs e) {
			_projCodeCed.Text = _estCode;
			SetProjCodeMask();
		}

		/// <summary>
		/// Reads the unmasked text before the mask changes, then puts it back. If it is longer than
		/// the new MaxLength, it is cut to MaxEnterableChars first.
		/// </summary>
		private void SetProjCodeMask() {
			string text = _projCodeCed.UnmaskedText;
			bool isValuation = _rbValuation.Checked;
			_projCodeCed.Mask = ProjectUtils.GetProjCodeMask(isValuation, Xm8State.IsAvailable(AvailableEnum.FEMA_PROJ_CODE));
			if (text.Length > _projCodeCed.MaxLength) {
				text = text.Substring(0, _projCodeCed.MaxEnterableChars);
			}
			_projCodeCed.Text = text;
		}

		private void _projCodeCed_TextChanged(object sender, EventArgs e) {
			// TrimEnd with no characters trims whitespace, so an entry made only of spaces keeps
			// OK disabled.
			_buttonOK.Enabled = (_projCodeCed.UnmaskedText.TrimEnd(new char[0]).Length > 0);
		}

		/// <summary>
		/// A null callback returns without validating. Each branch below calls onComplete exactly
		/// once.
		/// </summary>
		private void ValidateFields(Action<bool> onComplete) {
			if (onComplete == null) {
				return;
			}
			NewProjectPresenter.ValidateProjectName(true, _projCodeCed.UnmaskedText, _projCodeCed.Text,
				_projCodeCed.MaxEnterableChars, Xm8State.ProfileCode, Xm8State, (success, projCode, reason) => {
				if (!success) {
					MessageBoxOld.Warning(this, reason);
					_projCodeCed.Focus();
					onComplete(false);
				} else if (_estTbl.IsLocked(Xm8State.ProfileCode, projCode, LockTypeEnum.ESTIMATE)) {
					MessageBoxOld.Warning(this, RS.IDS_ERR_PROJ_NEW_NOT_INCLUDED(projCode));
					onComplete(false);
				} else {
					onComplete(true);
				}
			});
		}

		private void _rbValuation_CheckedChanged(object sender, EventArgs e) {
			SetProjCodeMask();
		}

		private void _buttonOK_Click(object sender, EventArgs e) {
			// Only a successful check closes the dialog, and a failure leaves it open for another
			// try.
			ValidateFields(success => {
				if (success) {
					DialogResult = DialogResult.OK;
					Close();
				}
			});
		}

		/// <summary>
		/// Valuation wins first. FEMA flood counts only when it is both available and checked.
		/// Anything else is Standard.
		/// </summary>
		public ProjectType ProjectType {
			get {
				if (_rbValuation.Checked) {
					return ProjectType.Valuation;
				}
				if (_hasFemaFlood && _rbFemaFlood.Checked) {
					return ProjectType.FemaFlood;
				}
				return ProjectType.Standard;
			}
		}

		public string SaveAsCode {
			get {
				// Returns the displayed text trimmed, not UnmaskedText.
				return _projCodeCed.Text.Trim();
			}
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XVSaveAsForm));
			this._rbValuation = new System.Windows.Forms.RadioButton();
			this._rbEstimate = new System.Windows.Forms.RadioButton();
			this._buttonOK = new System.Windows.Forms.Button();
			this._buttonCancel = new System.Windows.Forms.Button();
			this._lblSaveAs = new System.Windows.Forms.Label();
			this._panelAlwaysShow = new System.Windows.Forms.Panel();
			this._projCodeCed = new Core.UI.ColumnEditor();
			this._rbFemaFlood = new System.Windows.Forms.RadioButton();
			this._panelAlwaysShow.SuspendLayout();
			this.SuspendLayout();
			// 
			// _rbValuation
			// 
			this._rbValuation.AutoSize = true;
			this._rbValuation.Checked = true;
			this._rbValuation.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbValuation.Location = new System.Drawing.Point(15, 12);
			this._rbValuation.Name = "_rbValuation";
			this._rbValuation.Size = new System.Drawing.Size(75, 18);
			this._rbValuation.TabIndex = 0;
			this._rbValuation.TabStop = true;
			this._rbValuation.Text = "&Valuation";
			this._rbValuation.UseVisualStyleBackColor = true;
			this._rbValuation.CheckedChanged += new System.EventHandler(this._rbValuation_CheckedChanged);
			// 
			// _rbEstimate
			// 
			this._rbEstimate.AutoSize = true;
			this._rbEstimate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbEstimate.Location = new System.Drawing.Point(15, 35);
			this._rbEstimate.Name = "_rbEstimate";
			this._rbEstimate.Size = new System.Drawing.Size(71, 18);
			this._rbEstimate.TabIndex = 1;
			this._rbEstimate.Text = "&Estimate";
			this._rbEstimate.UseVisualStyleBackColor = true;
			// 
			// _buttonOK
			// 
			this._buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonOK.Location = new System.Drawing.Point(123, 37);
			this._buttonOK.Name = "_buttonOK";
			this._buttonOK.Size = new System.Drawing.Size(75, 23);
			this._buttonOK.TabIndex = 4;
			this._buttonOK.Text = "OK";
			this._buttonOK.UseVisualStyleBackColor = true;
			this._buttonOK.Click += new System.EventHandler(this._buttonOK_Click);
			// 
			// _buttonCancel
			// 
			this._buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._buttonCancel.Location = new System.Drawing.Point(204, 37);
			this._buttonCancel.Name = "_buttonCancel";
			this._buttonCancel.Size = new System.Drawing.Size(75, 23);
			this._buttonCancel.TabIndex = 5;
			this._buttonCancel.Text = "Cancel";
			this._buttonCancel.UseVisualStyleBackColor = true;
			// 
			// _lblSaveAs
			// 
			this._lblSaveAs.AutoSize = true;
			this._lblSaveAs.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lblSaveAs.Location = new System.Drawing.Point(8, 3);
			this._lblSaveAs.Name = "_lblSaveAs";
			this._lblSaveAs.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
			this._lblSaveAs.Size = new System.Drawing.Size(50, 17);
			this._lblSaveAs.TabIndex = 2;
			this._lblSaveAs.Text = "&Save As:";
			// 
			// _panelAlwaysShow
			// 
			this._panelAlwaysShow.Controls.Add(this._projCodeCed);
			this._panelAlwaysShow.Controls.Add(this._buttonOK);
			this._panelAlwaysShow.Controls.Add(this._lblSaveAs);
			this._panelAlwaysShow.Controls.Add(this._buttonCancel);
			this._panelAlwaysShow.Location = new System.Drawing.Point(6, 88);
			this._panelAlwaysShow.Name = "_panelAlwaysShow";
			this._panelAlwaysShow.Size = new System.Drawing.Size(292, 67);
			this._panelAlwaysShow.TabIndex = 7;
			// 
			// _projCodeCed
			// 
			this._projCodeCed.BackGroundImageBegin = null;
			this._projCodeCed.BackGroundImageEnd = null;
			this._projCodeCed.BorderAdjustX = 1;
			this._projCodeCed.BorderAdjustY = 1;
			this._projCodeCed.Location = new System.Drawing.Point(94, 0);
			this._projCodeCed.MaskType = Core.Data.MaskType.Default;
			this._projCodeCed.Name = "_projCodeCed";
			this._projCodeCed.Size = new System.Drawing.Size(187, 20);
			this._projCodeCed.TabIndex = 3;
			this._projCodeCed.TextChanged += new System.EventHandler(this._projCodeCed_TextChanged);
			// 
			// _rbFemaFlood
			// 
			this._rbFemaFlood.AutoSize = true;
			this._rbFemaFlood.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._rbFemaFlood.Location = new System.Drawing.Point(15, 59);
			this._rbFemaFlood.Name = "_rbFemaFlood";
			this._rbFemaFlood.Size = new System.Drawing.Size(89, 18);
			this._rbFemaFlood.TabIndex = 8;
			this._rbFemaFlood.Text = "&FEMA Flood";
			this._rbFemaFlood.UseVisualStyleBackColor = true;
			// 
			// XVSaveAsForm
			// 
			this.AcceptButton = this._buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._buttonCancel;
			this.ClientSize = new System.Drawing.Size(299, 158);
			this.Controls.Add(this._rbFemaFlood);
			this.Controls.Add(this._panelAlwaysShow);
			this.Controls.Add(this._rbEstimate);
			this.Controls.Add(this._rbValuation);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "XVSaveAsForm";
			this.Text = "Save As";
			this.Load += new System.EventHandler(this.XVSaveAsForm_Load);
			this._panelAlwaysShow.ResumeLayout(false);
			this._panelAlwaysShow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
