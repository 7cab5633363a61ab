using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.UI.ProjCalcFormula
{
	public class FormulaHFRUI : BaseFormulaUI
	{
		[NotNull] 
		static string[] LIST_ITEMS = new string[] { "0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };
		string[] _rafterWidthList = new string[] { LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5] };
		string[] _rafterCenterList = new string[] { LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8] };

		FormulaHFR _formulaHFR;

		Label label1;
		Label label2;
		Label label3;
		Label label4;
		Label label5;
		TextBox _inputName;
		CountSpinner _inputCount;
		Label label7;
		ComboBox _inputRafterWidth;
		ComboBox _inputRafterCenter;
		CalcPopUp _inputRoofLength;
		FeetInchesSpinner _inputRafterLength;

		// Required designer variable.
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaHFRUI));
            this._inputName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._inputRoofLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this._inputRafterLength = new Core.UI.FeetInchesSpinner();
            this.label7 = new System.Windows.Forms.Label();
            this._inputRafterWidth = new System.Windows.Forms.ComboBox();
            this._inputRafterCenter = new System.Windows.Forms.ComboBox();
            this._upperPanel.SuspendLayout();
            this._lowerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _upperPanel
            // 
            this._upperPanel.Location = new System.Drawing.Point(12, 8);
            this._upperPanel.Name = "_upperPanel";
            this._upperPanel.TabIndex = 1;
            // 
            // _lowerPanel
            // 
            this._lowerPanel.Controls.Add(this._inputRafterCenter);
            this._lowerPanel.Controls.Add(this._inputRafterWidth);
            this._lowerPanel.Controls.Add(this.label7);
            this._lowerPanel.Controls.Add(this._inputRafterLength);
            this._lowerPanel.Controls.Add(this._inputRoofLength);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputCount);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 136);
            this._lowerPanel.TabIndex = 0;
            // 
            // _pictureBox
            // 
            this._pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
            this._pictureBox.Name = "_pictureBox";
            // 
            // _okButton
            // 
            this._okButton.Name = "_okButton";
            this._okButton.TabIndex = 0;
            // 
            // _cancelButton
            // 
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.TabIndex = 1;
            // 
            // _statusBar
            // 
            this._statusBar.Location = new System.Drawing.Point(12, 416);
            this._statusBar.Name = "_statusBar";
            this._statusBar.TabIndex = 2;
            // 
            // _infoButton
            // 
            this._infoButton.Name = "_infoButton";
            this._infoButton.TabIndex = 3;
            // 
            // _inputName
            // 
            this._inputName.Location = new System.Drawing.Point(190, 14);
            this._inputName.Name = "_inputName";
            this._inputName.Size = new System.Drawing.Size(131, 20);
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new System.EventHandler(this._input_Leave);
            this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(142, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(208, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 20);
            this.label2.TabIndex = 3;
            this.label2.Text = "Roof Length:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(10, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 20);
            this.label3.TabIndex = 5;
            this.label3.Text = "Rafter Length:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(208, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(96, 20);
            this.label4.TabIndex = 7;
            this.label4.Text = "Rafter Centers:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(10, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(106, 20);
            this.label5.TabIndex = 8;
            this.label5.Text = "Rafter Width:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputCount
            // 
            this._inputCount.Increment = 1;
            this._inputCount.Location = new System.Drawing.Point(307, 98);
            this._inputCount.Name = "_inputCount";
            this._inputCount.ShowZero = true;
            this._inputCount.Size = new System.Drawing.Size(84, 23);
            this._inputCount.TabIndex = 5;
            this._inputCount.ZeroAllowed = false;
            this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
            this._inputCount.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRoofLength
            // 
            this._inputRoofLength.Expression = "";
            this._inputRoofLength.Location = new System.Drawing.Point(307, 44);
            this._inputRoofLength.MaxValue = 1.7976931348623157E+308;
            this._inputRoofLength.MinValue = 0;
            this._inputRoofLength.Name = "_inputRoofLength";
            this._inputRoofLength.Size = new System.Drawing.Size(84, 20);
            this._inputRoofLength.TabIndex = 3;
            this._inputRoofLength.ZeroAllowed = false;
            this._inputRoofLength.Enter += new System.EventHandler(this._inputRoofLength_Enter);
            this._inputRoofLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRafterLength
            // 
            this._inputRafterLength.InchesOnly = false;
            this._inputRafterLength.Location = new System.Drawing.Point(119, 70);
            this._inputRafterLength.MaxLength = 10;
            this._inputRafterLength.MaxValue = 100;
            this._inputRafterLength.MinValue = 0;
            this._inputRafterLength.Name = "_inputRafterLength";
            this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRafterLength.Size = new System.Drawing.Size(84, 23);
            this._inputRafterLength.TabIndex = 2;
            this._inputRafterLength.Value = 2;
            this._inputRafterLength.ZeroAllowed = false;
            this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
            this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(208, 99);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(96, 20);
            this.label7.TabIndex = 11;
            this.label7.Text = "Doubled Rafters:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRafterWidth
            // 
            this._inputRafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputRafterWidth.Location = new System.Drawing.Point(119, 44);
            this._inputRafterWidth.Name = "_inputRafterWidth";
            this._inputRafterWidth.Size = new System.Drawing.Size(84, 21);
            this._inputRafterWidth.TabIndex = 1;
            this._inputRafterWidth.Leave += new System.EventHandler(this._input_Leave);
            this._inputRafterWidth.Enter += new System.EventHandler(this._inputRafterWidth_Enter);
            // 
            // _inputRafterCenter
            // 
            this._inputRafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputRafterCenter.Location = new System.Drawing.Point(307, 70);
            this._inputRafterCenter.Name = "_inputRafterCenter";
            this._inputRafterCenter.Size = new System.Drawing.Size(84, 21);
            this._inputRafterCenter.TabIndex = 4;
            this._inputRafterCenter.Leave += new System.EventHandler(this._input_Leave);
            this._inputRafterCenter.Enter += new System.EventHandler(this._inputRafterCenter_Enter);
            // 
            // FormulaHFRUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 463);
            this.Name = "FormulaHFRUI";
            this.Text = "Board Feet in a Hand Framed Roof without a Tie-in";
            this.Leave += new System.EventHandler(this._input_Leave);
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


		public FormulaHFRUI() : base()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			base.Initialize(new FormulaHFR(storage));
			_formulaHFR = (FormulaHFR)_formula;

			_inputName.Text = _formulaHFR.Alias;
			_inputRoofLength.Text = SysConvert.FeetToString(_formulaHFR.RoofLength);
			_inputRoofLength.Expression = _formulaHFR.RoofLengthCalc;
			_inputRoofLength.MaxValue = FormulaHFR.MAX_ROOF_LEN;
			_inputRoofLength.MinValue = FormulaHFR.MIN_ROOF_LEN;

			_inputRafterWidth.Items.AddRange(_rafterWidthList);
			_inputRafterWidth.SelectedItem = GetStringFromDouble(_formulaHFR.RafterWidth, LIST_ITEMS);
			_inputRafterLength.Increment = 6;
			_inputRafterLength.MaxValue = FormulaHFR.MAX_RAFTER_LEN;
			_inputRafterLength.MinValue = FormulaHFR.MIN_RAFTER_LEN;
			_inputRafterLength.Value = _formulaHFR.RafterLength;
			_inputRafterCenter.Items.AddRange(_rafterCenterList);
			_inputRafterCenter.SelectedItem = GetStringFromDouble(_formulaHFR.RafterCenter, LIST_ITEMS);


			_inputCount.ZeroAllowed = true;
			_inputCount.Value = (int)_formulaHFR.Count;
			_inputCount.MinValue = (int)FormulaHFR.MIN_CNT;
			_inputCount.MaxValue = (int)FormulaHFR.MAX_CNT;

			_infoButton.Visible = true;
			_infoButton.Click += new EventHandler(_infoButton_Click);

			_statusBar.Top = _lowerPanel.Bottom + 8;
			Height = _statusBar.Bottom + 40;

			_pictureBox.Lines = GetLines();
		}

		protected override void SaveFormulaVars()
		{
			_formulaHFR.Alias = _inputName.Text;	
			_formulaHFR.RoofLength = SysConvert.StringToFeet(_inputRoofLength.Text);
			_formulaHFR.RoofLengthCalc = _inputRoofLength.Expression;
			_formulaHFR.RafterWidth = SysConvert.StringToFeet(_inputRafterWidth.SelectedItem.ToString());
			_formulaHFR.RafterLength = _inputRafterLength.Value;
			_formulaHFR.RafterCenter = SysConvert.StringToFeet(_inputRafterCenter.SelectedItem.ToString());
			_formulaHFR.Count = (double)_inputCount.Value;				
		}

		protected override bool ValidateXpert()
		{
			if (!ValidateName(_inputName, true))
				return false;

			if (!ValidateCalc(_inputRoofLength, true))
				return false;

			if (!ValidateDropDown(_inputRafterWidth, true))
				return false;

			if (!ValidateSpinner(_inputRafterLength, true))
				return false;

			if (!ValidateDropDown(_inputRafterCenter, true))
				return false;

			if (!ValidateCount(_inputCount, true))
				return false;

			return true;
		}

		LineData[] GetLines()
		{
			LineData[] arr = new LineData[4];

			arr[0] = new LineData
			(
				// Line
				new Point(248, 215),
				new Point(382, 125),
				// Arrow lines
				new Point(383, 111),
				new Point(383, 129),
				new Point(247, 201),
				new Point(247, 219)
			);

			arr[1] = new LineData
			(
				// Line
				new Point(249, 16),
				new Point(252, 10),
				// Arrow lines
				new Point(250, 8),
				new Point(264, 17),
				new Point(246, 15),
				new Point(265, 28)
			);

			arr[2] = new LineData
			(
				// Line
				new Point(17, 173),
				new Point(129, 96),
				// Arrow lines
				new Point(130, 92),
				new Point(130, 105),
				new Point(16, 169),
				new Point(16, 182)
			);

			arr[3] = new LineData
			(
				// Line
				new Point(160, 77),
				new Point(203, 48),
				// Arrow lines
				new Point(204, 44),
				new Point(204, 96),
				new Point(159, 73),
				new Point(159, 126)
			);

			return arr;
		}

		#region Events

		void _input_Leave(object sender, EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}



		void _inputName_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		void _inputRoofLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HFR_ROOF_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		void _inputRafterWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HFR_RAFTER_WIDTH;
			_pictureBox.LineIndex = 1;
		}

		void _inputRafterLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HFR_RAFTER_LENGTH;
			_pictureBox.LineIndex = 2;
		}

		void _inputRafterCenter_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HFR_RAFTER_CENTER;
			_pictureBox.LineIndex = 3;
		}

		void _inputCount_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_HFR_COUNT;		
		}

		void _infoButton_Click(object sender, EventArgs e)
		{
			using (InfoWindow win = new InfoWindow())
			{
				win.Initialize(12);
				win.Message = RS.PROJCALCFORMULA_UI_HFR_INFO;
				win.ShowDialog(this);
			}
		}

		#endregion
	}
}
