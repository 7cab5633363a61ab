#pragma warning disable 1591

namespace Ixrerio.UI.ProjCalcFormula {

	partial class FormulaHFTRUI {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaHFTRUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label6 = new System.Windows.Forms.Label();
			this._inputRoofLength = new Core.UI.FeetInchesSpinner();
			this._inputRafterLength = new Core.UI.FeetInchesSpinner();
			this.label7 = new System.Windows.Forms.Label();
			this._inputRafterWidth = new System.Windows.Forms.ComboBox();
			this._inputRafterCenter = new System.Windows.Forms.ComboBox();
			this._inputFasciaLength = new Core.UI.FeetInchesSpinner();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _upperPanel
			// 
			this._upperPanel.Location = new System.Drawing.Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this._inputFasciaLength);
			this._lowerPanel.Controls.Add(this._inputRafterCenter);
			this._lowerPanel.Controls.Add(this._inputRafterWidth);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputRafterLength);
			this._lowerPanel.Controls.Add(this._inputRoofLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label6);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 136);
			// 
			// _pictureBox
			// 
			this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			this._pictureBox.Name = "_pictureBox";
			// 
			// _okButton
			// 
			this._okButton.Name = "_okButton";
			// 
			// _cancelButton
			// 
			this._cancelButton.Name = "_cancelButton";
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(12, 416);
			this._statusBar.Name = "_statusBar";
			// 
			// _infoButton
			// 
			this._infoButton.Name = "_infoButton";
			// 
			// _inputName
			// 
			this._inputName.Location = new System.Drawing.Point(175, 12);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(160, 20);
			this._inputName.TabIndex = 1;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(126, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(10, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(106, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "Roof Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(206, 74);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(102, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Fascia Length:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(10, 72);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(106, 20);
			this.label4.TabIndex = 7;
			this.label4.Text = "Rafter Length:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(10, 100);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(106, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Rafter Width:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			this._inputCount.Location = new System.Drawing.Point(311, 100);
			this._inputCount.Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(79, 23);
			this._inputCount.TabIndex = 7;
			this._inputCount.ZeroAllowed = false;
			this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
			this._inputCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label6
			// 
			this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label6.Location = new System.Drawing.Point(206, 46);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(102, 20);
			this.label6.TabIndex = 10;
			this.label6.Text = "Rafter Centers:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRoofLength
			// 
			this._inputRoofLength.InchesOnly = false;
			this._inputRoofLength.Location = new System.Drawing.Point(119, 44);
			this._inputRoofLength.MaxLength = 10;
			this._inputRoofLength.MaxValue = -1.7895697066666666E+08;
			this._inputRoofLength.MinValue = 0;
			this._inputRoofLength.Name = "_inputRoofLength";
			this._inputRoofLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRoofLength.Size = new System.Drawing.Size(79, 23);
			this._inputRoofLength.TabIndex = 2;
			this._inputRoofLength.Value = 0.25;
			this._inputRoofLength.ZeroAllowed = false;
			this._inputRoofLength.Enter += new System.EventHandler(this._inputRoofLength_Enter);
			this._inputRoofLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputRafterLength
			// 
			this._inputRafterLength.InchesOnly = false;
			this._inputRafterLength.Location = new System.Drawing.Point(119, 72);
			this._inputRafterLength.MaxLength = 10;
			this._inputRafterLength.MaxValue = 100;
			this._inputRafterLength.MinValue = 0;
			this._inputRafterLength.Name = "_inputRafterLength";
			this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputRafterLength.Size = new System.Drawing.Size(79, 23);
			this._inputRafterLength.TabIndex = 3;
			this._inputRafterLength.Value = 2;
			this._inputRafterLength.ZeroAllowed = false;
			this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
			this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(204, 102);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(104, 20);
			this.label7.TabIndex = 11;
			this.label7.Text = "Doubled Rafters:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputRafterWidth
			// 
			this._inputRafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterWidth.Location = new System.Drawing.Point(119, 100);
			this._inputRafterWidth.Name = "_inputRafterWidth";
			this._inputRafterWidth.Size = new System.Drawing.Size(79, 21);
			this._inputRafterWidth.TabIndex = 4;
			this._inputRafterWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputRafterWidth.Enter += new System.EventHandler(this._inputRafterWidth_Enter);
			// 
			// _inputRafterCenter
			// 
			this._inputRafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputRafterCenter.Location = new System.Drawing.Point(311, 44);
			this._inputRafterCenter.Name = "_inputRafterCenter";
			this._inputRafterCenter.Size = new System.Drawing.Size(79, 21);
			this._inputRafterCenter.TabIndex = 5;
			this._inputRafterCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputRafterCenter.Enter += new System.EventHandler(this._inputRafterCenter_Enter);
			// 
			// _inputFasciaLength
			// 
			this._inputFasciaLength.InchesOnly = false;
			this._inputFasciaLength.Location = new System.Drawing.Point(311, 72);
			this._inputFasciaLength.MaxLength = 10;
			this._inputFasciaLength.MaxValue = 100;
			this._inputFasciaLength.MinValue = 0;
			this._inputFasciaLength.Name = "_inputFasciaLength";
			this._inputFasciaLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputFasciaLength.Size = new System.Drawing.Size(79, 23);
			this._inputFasciaLength.TabIndex = 6;
			this._inputFasciaLength.Value = 2;
			this._inputFasciaLength.ZeroAllowed = false;
			this._inputFasciaLength.Enter += new System.EventHandler(this._inputFasciaLength_Enter);
			this._inputFasciaLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// FormulaHFTRUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 463);
			this.Name = "FormulaHFTRUI";
			this.Text = "Board Feet in a Hand Framed Tie-in Roof";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Variables

		//========================================================================================
		// PRIVATE
		//========================================================================================

		//........................................................................................
		// Controls
		//........................................................................................
		#region private Controls

		#endregion

		//........................................................................................
		// Data
		//........................................................................................
		#region private Data

		[Core.Sys.NotNull()]
		private static string[] LIST_ITEMS = { "0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };
		private string[] _rafterWidthList = { LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5] };
		private string[] _rafterCenterList = { LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8] };

		#endregion

		//========================================================================================
		// PUBLIC
		//========================================================================================

		#endregion

		//============================================================================================
		// CONSTRUCTION
		//============================================================================================

		#region Construction

		public FormulaHFTRUI() {
			InitializeComponent();

			ReplaceLanguage();
		}//New

		//********************************************************************************************
		//*
		//********************************************************************************************

		public void Initialize(Core.Sys.ABSymbolTree3Doc storage) {
			//-Setup-------------------------------------------------------------
			base.Initialize(new Ixrerio.Data.ProjCalcFormula.FormulaHFTR(storage));
			_formulaHFTR = (Ixrerio.Data.ProjCalcFormula.FormulaHFTR)_formula;

			//-Set Defaults------------------------------------------------------
			_inputName.Text = _formulaHFTR.Alias;

			_inputRoofLength.Increment = 6;
			_inputRoofLength.Value = _formulaHFTR.RoofLength;
			_inputRoofLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MAX_ROOF_LEN;
			_inputRoofLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MIN_ROOF_LEN;
			
			_inputFasciaLength.Increment = 6;
			_inputFasciaLength.Value = _formulaHFTR.FasciaLength;
			_inputFasciaLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MAX_ROOF_LEN;
			_inputFasciaLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MIN_ROOF_LEN;

			_inputRafterWidth.Items.AddRange(_rafterWidthList);
			_inputRafterWidth.SelectedItem = GetStringFromDouble(_formulaHFTR.RafterWidth, LIST_ITEMS);

			_inputRafterLength.Increment = 6;
			_inputRafterLength.MaxValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MAX_RAFTER_LEN;
			_inputRafterLength.MinValue = Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MIN_RAFTER_LEN;
			_inputRafterLength.Value = _formulaHFTR.RafterLength;

			_inputRafterCenter.Items.AddRange(_rafterCenterList);
			_inputRafterCenter.SelectedItem = GetStringFromDouble(_formulaHFTR.RafterCenter, LIST_ITEMS);

			_inputCount.ZeroAllowed = true;
			_inputCount.Value = (int)_formulaHFTR.Count;
			_inputCount.MinValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MIN_CNT;
			_inputCount.MaxValue = (int)Ixrerio.Data.ProjCalcFormula.FormulaHFTR.MAX_CNT;

			_infoButton.Visible = true;
			_infoButton.Click += new System.EventHandler(this._infoButton_Click);

			//-Resize-------------------------------------------------------------
			#region Resize

			_statusBar.Top = _lowerPanel.Bottom + 8;
			this.Height = _statusBar.Bottom + 40;

			#endregion

			//-Initialize picturebox---------------------------------------------
			_pictureBox.Lines = GetLines();

		}//Initialize

		#endregion


		#region Overrides

		//********************************************************************************************
		//*
		//********************************************************************************************

		protected override void SaveFormulaVars() {
			_formulaHFTR.Alias = _inputName.Text;
			_formulaHFTR.RoofLength = (double)_inputRoofLength.Value;
			_formulaHFTR.FasciaLength = (double)_inputFasciaLength.Value;
			_formulaHFTR.RafterWidth = Core.Sys.SysConvert.StringToFeet(_inputRafterWidth.SelectedItem.ToString());
			_formulaHFTR.RafterLength = (double)_inputRafterLength.Value;
			_formulaHFTR.RafterCenter = Core.Sys.SysConvert.StringToFeet(_inputRafterCenter.SelectedItem.ToString());
			_formulaHFTR.Count = (double)_inputCount.Value;
		}//SaveFormulaVars

		//********************************************************************************************
		//*
		//********************************************************************************************

		protected override bool ValidateXpert() {
			//---
			if (!ValidateName(_inputName, true)) {
				return false;
			}

			//---
			if (!ValidateSpinner(_inputRoofLength, true)) {
				return false;
			}

			//---
			if (!ValidateSpinner(_inputFasciaLength, true)) {
				return false;
			}

			//---
			if (!ValidateDropDown(_inputRafterWidth, true)) {
				return false;
			}

			//---
			if (!ValidateSpinner(_inputRafterLength, true)) {
				return false;
			}

			//---
			if (!ValidateDropDown(_inputRafterCenter, true)) {
				return false;
			}

			//---
			if (!ValidateCount(_inputCount, true)) {
				return false;
			}

			//--- Fascia length must be less
			if (_inputFasciaLength.Value > _inputRoofLength.Value) {
				ShowNoticeMessageBox(Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_LENGTH_ERROR);
				_inputFasciaLength.Focus();
				return false;
			}

			return true;
		}//ValidateXpert

		#endregion

		#region Picturebox

		private Core.UI.LineData[] GetLines() {
			Core.UI.LineData[] list = new Core.UI.LineData[5];
			//"Roof Length (0)
			list[0] = new Core.UI.LineData(
				new System.Drawing.Point(124, 112), 
				new System.Drawing.Point(285, 5), 
				new System.Drawing.Point(286, 1), 
				new System.Drawing.Point(286, 9), 
				new System.Drawing.Point(123, 108), 
				new System.Drawing.Point(123, 118)
			);
			//Rafter Width - 1
			list[1] = new Core.UI.LineData(
				new System.Drawing.Point(230, 24),
				new System.Drawing.Point(227, 30), 
				new System.Drawing.Point(227, 21),
				new System.Drawing.Point(251, 37), 
				new System.Drawing.Point(224, 29),
				new System.Drawing.Point(251, 46)
			);
			//Rafter length - 2
			list[2] = new Core.UI.LineData(new System.Drawing.Point(9, 189), new System.Drawing.Point(122, 113), new System.Drawing.Point(8, 185),
				new System.Drawing.Point(8, 195), new System.Drawing.Point(123, 108), new System.Drawing.Point(123, 118));
			//Rafter Center - 3
			list[3] = new Core.UI.LineData(new System.Drawing.Point(270, 61), new System.Drawing.Point(290, 48), new System.Drawing.Point(291, 45),
				new System.Drawing.Point(291, 61), new System.Drawing.Point(269, 57), new System.Drawing.Point(269, 75));
			//Fascia length - 4
			list[4] = new Core.UI.LineData(new System.Drawing.Point(243, 218), new System.Drawing.Point(355, 142), new System.Drawing.Point(356, 138),
				new System.Drawing.Point(356, 146), new System.Drawing.Point(242, 214), new System.Drawing.Point(242, 222));

			return list;
		}//GetLines

		#endregion
		#region Events

		private void _input_Leave(object sender, System.EventArgs e) {
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}//_input_Leave
		private void _inputName_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_NAME;
		}
		private void _inputRoofLength_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_ROOF_LENGTH;
			_pictureBox.LineIndex = 0;
		}
		private void _inputRafterWidth_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_RAFTER_WIDTH;
			_pictureBox.LineIndex = 1;
		}
		private void _inputRafterLength_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_RAFTER_LENGTH;
			_pictureBox.LineIndex = 2;
		}
		private void _inputRafterCenter_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_RAFTER_CENTER;
			_pictureBox.LineIndex = 3;
		}
		private void _inputCount_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_COUNT;
		}
		private void _inputFasciaLength_Enter(object sender, System.EventArgs e) {
			_statusBar.Text = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_FASCIA_LENGTH;
			_pictureBox.LineIndex = 4;
		}
		private void _infoButton_Click(object sender, System.EventArgs e) {
			using (InfoWindow _window = new InfoWindow()) {
				_window.Initialize(15);
				_window.Message = Ixrerio.Data.Res.RS.PROJCALCFORMULA_UI_HFTR_INFO;
				_window.ShowDialog(this);
			}
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox _inputName;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox _inputRafterWidth;
		private System.Windows.Forms.ComboBox _inputRafterCenter;
		private Core.UI.FeetInchesSpinner _inputRoofLength;
		private Core.UI.FeetInchesSpinner _inputRafterLength;
		private Core.UI.FeetInchesSpinner _inputFasciaLength;

	}//FormulaHFTRUI
}

#pragma warning restore 1591
