using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ixrerio.UI.ProjCalcFormula
{
	public partial class FormulaSTNUI
	{
		private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label17;
		private Core.UI.FeetInchesSpinner _inputStudLength;
		private System.Windows.Forms.ComboBox _inputStudCenter;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputWallLength;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label3;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputTopPlateCount;
		private System.Windows.Forms.ComboBox _inputStudWidth;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCornerCount;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;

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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaSTNUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this._inputStudLength = new Core.UI.FeetInchesSpinner();
			this._inputTopPlateCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputStudWidth = new System.Windows.Forms.ComboBox();
			this._inputStudCenter = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this._inputWallLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label8 = new System.Windows.Forms.Label();
			this._inputCornerCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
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
			this._lowerPanel.Controls.Add(this.label16);
			this._lowerPanel.Controls.Add(this.label15);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Controls.Add(this.label3);
			this._lowerPanel.Controls.Add(this._inputCornerCount);
			this._lowerPanel.Controls.Add(this.label8);
			this._lowerPanel.Controls.Add(this._inputWallLength);
			this._lowerPanel.Controls.Add(this.label17);
			this._lowerPanel.Controls.Add(this._inputStudLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this.label7);
			this._lowerPanel.Controls.Add(this._inputStudCenter);
			this._lowerPanel.Controls.Add(this._inputStudWidth);
			this._lowerPanel.Controls.Add(this._inputTopPlateCount);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 134);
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
			this._statusBar.Location = new System.Drawing.Point(12, 408);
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
			this._inputName.Location = new System.Drawing.Point(191, 8);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(128, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// _inputStudLength
			// 
			this._inputStudLength.InchesOnly = false;
			this._inputStudLength.Location = new System.Drawing.Point(127, 68);
			this._inputStudLength.MaxLength = 10;
			this._inputStudLength.MaxValue = 8.333333333333334;
			this._inputStudLength.MinValue = 0;
			this._inputStudLength.Name = "_inputStudLength";
			this._inputStudLength.ResolveToInchesIfTextIsAmbiguous = false;
			this._inputStudLength.Size = new System.Drawing.Size(72, 23);
			this._inputStudLength.TabIndex = 2;
			this._inputStudLength.Value = 0.25;
			this._inputStudLength.ZeroAllowed = false;
			this._inputStudLength.Enter += new System.EventHandler(this._inputStudLength_Enter);
			this._inputStudLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputTopPlateCount
			// 
			this._inputTopPlateCount.Increment = 1;
			this._inputTopPlateCount.Location = new System.Drawing.Point(311, 68);
			this._inputTopPlateCount.Name = "_inputTopPlateCount";
			this._inputTopPlateCount.ShowZero = true;
			this._inputTopPlateCount.Size = new System.Drawing.Size(72, 23);
			this._inputTopPlateCount.TabIndex = 5;
			this._inputTopPlateCount.ZeroAllowed = false;
			this._inputTopPlateCount.Enter += new System.EventHandler(this._inputTopPlateCount_Enter);
			this._inputTopPlateCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputStudWidth
			// 
			this._inputStudWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputStudWidth.Location = new System.Drawing.Point(127, 100);
			this._inputStudWidth.Name = "_inputStudWidth";
			this._inputStudWidth.Size = new System.Drawing.Size(72, 21);
			this._inputStudWidth.TabIndex = 3;
			this._inputStudWidth.Leave += new System.EventHandler(this._input_Leave);
			this._inputStudWidth.Enter += new System.EventHandler(this._inputStudWidth_Enter);
			// 
			// _inputStudCenter
			// 
			this._inputStudCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputStudCenter.Location = new System.Drawing.Point(311, 38);
			this._inputStudCenter.Name = "_inputStudCenter";
			this._inputStudCenter.Size = new System.Drawing.Size(72, 21);
			this._inputStudCenter.TabIndex = 4;
			this._inputStudCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputStudCenter.Enter += new System.EventHandler(this._inputStudCenter_Enter);
			// 
			// label7
			// 
			this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label7.Location = new System.Drawing.Point(144, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(44, 20);
			this.label7.TabIndex = 14;
			this.label7.Text = "Name:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label17
			// 
			this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label17.Location = new System.Drawing.Point(204, 69);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(104, 20);
			this.label17.TabIndex = 31;
			this.label17.Text = "Top Plates:";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputWallLength
			// 
			this._inputWallLength.Expression = "";
			this._inputWallLength.Location = new System.Drawing.Point(127, 38);
			this._inputWallLength.MaxValue = 1.7976931348623157E+308;
			this._inputWallLength.MinValue = 0;
			this._inputWallLength.Name = "_inputWallLength";
			this._inputWallLength.Size = new System.Drawing.Size(72, 20);
			this._inputWallLength.TabIndex = 1;
			this._inputWallLength.ZeroAllowed = false;
			this._inputWallLength.Enter += new System.EventHandler(this._inputWallLength_Enter);
			this._inputWallLength.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(204, 38);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(104, 20);
			this.label8.TabIndex = 38;
			this.label8.Text = "Stud Centers:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCornerCount
			// 
			this._inputCornerCount.Increment = 1;
			this._inputCornerCount.Location = new System.Drawing.Point(311, 100);
			this._inputCornerCount.Name = "_inputCornerCount";
			this._inputCornerCount.ShowZero = true;
			this._inputCornerCount.Size = new System.Drawing.Size(72, 23);
			this._inputCornerCount.TabIndex = 6;
			this._inputCornerCount.ZeroAllowed = false;
			this._inputCornerCount.Enter += new System.EventHandler(this._inputCornerCount_Enter);
			this._inputCornerCount.Leave += new System.EventHandler(this._input_Leave);
			// 
			// label3
			// 
			this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label3.Location = new System.Drawing.Point(18, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(106, 20);
			this.label3.TabIndex = 40;
			this.label3.Text = "Stud Width:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(18, 38);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(106, 20);
			this.label1.TabIndex = 54;
			this.label1.Text = "Wall Length:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label15
			// 
			this.label15.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label15.Location = new System.Drawing.Point(208, 98);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(100, 26);
			this.label15.TabIndex = 55;
			this.label15.Text = "Corners, Openings, and/or Intersections:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label16
			// 
			this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label16.Location = new System.Drawing.Point(18, 69);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(106, 20);
			this.label16.TabIndex = 56;
			this.label16.Text = "Stud Length:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaSTNUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 455);
			this.Name = "FormulaSTNUI";
			this.Text = "Board Feet in a Non-Bearing Stud Wall";
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
