/*
 * Shows a dialog for entering the sizes of a hand framed gable dormer and copies them to and from
 * a FormulaDRM. Initialize builds the formula from the given storage, fills the drop-downs from
 * fixed inch lists, sets each spinner's range and value, and sizes the form. SaveFormulaVars later
 * writes the control values back, turning drop-down text into feet. Entering a field shows its
 * help text in the status bar and, for eight fields, highlights the matching line from GetLines on
 * the picture; leaving any field clears both. ValidateXpert checks single fields, then pairs the
 * header fields, then applies size rules across fields, stopping at the first failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.Sys;
using Core.UI;

using Ixrerio.Data.Res;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

namespace Ixrerio.UI.ProjCalcFormula
{
	/// <summary>
	/// FormulaDRMUI is where the user is shown, and inputs, the
	/// relevant parameters of a Dormer gables.
	/// </summary>
	public class FormulaDRMUI : BaseFormulaUI
    {
        /// <summary>
        /// Set in Initialize from the base class's formula; SaveFormulaVars writes through it, so
        /// Initialize must run before any save.
        /// </summary>
        private Ixrerio.Data.ProjCalcFormula.FormulaDRM _formulaDRM;

        /// <summary>
        /// Rafter width choices, also used for header width: the first six entries of LIST_ITEMS,
        /// "0\"" through "12\"".
        /// </summary>
        [NotNull()]
        private readonly string[] _rafterWidthList =
            new string[]
            {
                LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2],
                LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5]
            };

        /// <summary>
        /// Rafter center choices, also used for stud centers: "0\"" plus the spacings from "12\""
        /// to "24\"".
        /// </summary>
        [NotNull()]
        private readonly string[] _rafterCenterList =
            new string[]
            {
                LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6],
                LIST_ITEMS[7], LIST_ITEMS[8]
            };

        /// <summary>
        /// Stud width choices end at "10\"", one entry short of the rafter width list.
        /// </summary>
        [NotNull()]
        private readonly string[] _studWidthList =
            new string[]
            {
                LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2],
                LIST_ITEMS[3], LIST_ITEMS[4]
            };

        private System.Windows.Forms.TextBox _inputName;
		private System.Windows.Forms.ComboBox _inputRafterCenter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox _inputStudWidth;
		private System.Windows.Forms.ComboBox _inputStudCenter;
		private Core.UI.FeetInchesSpinner _inputWallHeight;
		private Core.UI.FeetInchesSpinner _inputWallWidth;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label9;
		private Core.UI.FeetInchesSpinner _inputHeaderLength;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private System.Windows.Forms.ComboBox _inputHeaderWidth;
		private Core.UI.FeetInchesSpinner _inputRafterLength;
		private Core.UI.FeetInchesSpinner _inputFasciaLength;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Core.UI.FeetInchesSpinner _inputRidgeLength;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox _inputRafterWidth;

        /// <summary>
        /// Passed to the CountSpinner constructor so that control is held in the form's component
        /// container.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Places the labels and inputs on the lower panel and wires each input's Enter to its own
        /// help handler and its Leave to _input_Leave. The range and Value set here on each
        /// FeetInchesSpinner are replaced in Initialize, so change the limits there.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Auto Generated code by Visual Studio.")]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaDRMUI));
            this._inputName = new System.Windows.Forms.TextBox();
            this._inputRafterCenter = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this._inputStudWidth = new System.Windows.Forms.ComboBox();
            this._inputStudCenter = new System.Windows.Forms.ComboBox();
            this._inputWallHeight = new Core.UI.FeetInchesSpinner();
            this._inputWallWidth = new Core.UI.FeetInchesSpinner();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this._inputHeaderLength = new Core.UI.FeetInchesSpinner();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._inputHeaderWidth = new System.Windows.Forms.ComboBox();
            this._inputRafterLength = new Core.UI.FeetInchesSpinner();
            this._inputFasciaLength = new Core.UI.FeetInchesSpinner();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._inputRidgeLength = new Core.UI.FeetInchesSpinner();
            this.label8 = new System.Windows.Forms.Label();
            this._inputRafterWidth = new System.Windows.Forms.ComboBox();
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
            this._lowerPanel.Controls.Add(this.label13);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Controls.Add(this._inputHeaderWidth);
            this._lowerPanel.Controls.Add(this.label7);
            this._lowerPanel.Controls.Add(this.label6);
            this._lowerPanel.Controls.Add(this.label9);
            this._lowerPanel.Controls.Add(this.label11);
            this._lowerPanel.Controls.Add(this.label12);
            this._lowerPanel.Controls.Add(this._inputHeaderLength);
            this._lowerPanel.Controls.Add(this._inputWallWidth);
            this._lowerPanel.Controls.Add(this._inputWallHeight);
            this._lowerPanel.Controls.Add(this._inputRafterLength);
            this._lowerPanel.Controls.Add(this._inputFasciaLength);
            this._lowerPanel.Controls.Add(this._inputRidgeLength);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this._inputStudCenter);
            this._lowerPanel.Controls.Add(this._inputStudWidth);
            this._lowerPanel.Controls.Add(this.label10);
            this._lowerPanel.Controls.Add(this.label5);
            this._lowerPanel.Controls.Add(this._inputRafterCenter);
            this._lowerPanel.Controls.Add(this._inputRafterWidth);
            this._lowerPanel.Controls.Add(this.label4);
            this._lowerPanel.Controls.Add(this._inputCount);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this.label8);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 208);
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
            this._statusBar.Location = new System.Drawing.Point(12, 488);
            this._statusBar.Name = "_statusBar";
            this._statusBar.TabIndex = 2;
            // 
            // _infoButton
            // 
            this._infoButton.Name = "_infoButton";
            this._infoButton.TabIndex = 3;
            //  _inputName
            this._inputName.Location = new System.Drawing.Point(207, 8);
            this._inputName.Name = "_inputName";
            this._inputName.Size = new System.Drawing.Size(96, 20);
            this._inputName.TabIndex = 0;
            this._inputName.Text = "";
            this._inputName.Leave += new System.EventHandler(this._input_Leave);
            this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
            //
            // label2
            //
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(6, 37);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 20);
            this.label2.TabIndex = 1;
            this.label2.Text = "Ridge Length:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRidgeLength
            // 
            this._inputRidgeLength.InchesOnly = false;
            this._inputRidgeLength.Location = new System.Drawing.Point(120, 36);
            this._inputRidgeLength.MaxLength = 10;
            this._inputRidgeLength.MaxValue = 8.3333333333333339;
            this._inputRidgeLength.MinValue = 0;
            this._inputRidgeLength.Name = "_inputRidgeLength";
            this._inputRidgeLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRidgeLength.Size = new System.Drawing.Size(72, 23);
            this._inputRidgeLength.TabIndex = 1;
            this._inputRidgeLength.Value = 0.25;
            this._inputRidgeLength.ZeroAllowed = false;
            this._inputRidgeLength.Enter += new System.EventHandler(this._inputRidgeLength_Enter);
            this._inputRidgeLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label8
            // 
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(200, 36);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(116, 20);
            this.label8.TabIndex = 3;
            this.label8.Text = "Fascia Length:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputFasciaLength
            // 
            this._inputFasciaLength.InchesOnly = false;
            this._inputFasciaLength.Location = new System.Drawing.Point(319, 35);
            this._inputFasciaLength.MaxLength = 10;
            this._inputFasciaLength.MaxValue = 8.3333333333333339;
            this._inputFasciaLength.MinValue = 0;
            this._inputFasciaLength.Name = "_inputFasciaLength";
            this._inputFasciaLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputFasciaLength.Size = new System.Drawing.Size(72, 23);
            this._inputFasciaLength.TabIndex = 7;
            this._inputFasciaLength.Value = 0.25;
            this._inputFasciaLength.ZeroAllowed = false;
            this._inputFasciaLength.Enter += new System.EventHandler(this._inputFasciaLength_Enter);
            this._inputFasciaLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputRafterLength
            // 
            this._inputRafterLength.InchesOnly = false;
            this._inputRafterLength.Location = new System.Drawing.Point(120, 92);
            this._inputRafterLength.MaxLength = 10;
            this._inputRafterLength.MaxValue = 8.3333333333333339;
            this._inputRafterLength.MinValue = 0;
            this._inputRafterLength.Name = "_inputRafterLength";
            this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputRafterLength.Size = new System.Drawing.Size(72, 23);
            this._inputRafterLength.TabIndex = 3;
            this._inputRafterLength.Value = 0.25;
            this._inputRafterLength.ZeroAllowed = false;
            this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
            this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(6, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "Rafter Width:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputCount
            // 
            this._inputCount.Increment = 1;
            this._inputCount.Location = new System.Drawing.Point(319, 175);
            this._inputCount.Name = "_inputCount";
            this._inputCount.ShowZero = true;
            this._inputCount.Size = new System.Drawing.Size(72, 23);
            this._inputCount.TabIndex = 12;
            this._inputCount.ZeroAllowed = false;
            this._inputCount.Enter += new System.EventHandler(this._inputCount_Enter);
            this._inputCount.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label4
            // 
            this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label4.Location = new System.Drawing.Point(6, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 20);
            this.label4.TabIndex = 10;
            this.label4.Text = "Rafter Length:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputRafterWidth
            // 
            this._inputRafterWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputRafterWidth.Location = new System.Drawing.Point(120, 65);
            this._inputRafterWidth.Name = "_inputRafterWidth";
            this._inputRafterWidth.Size = new System.Drawing.Size(72, 21);
            this._inputRafterWidth.TabIndex = 2;
            this._inputRafterWidth.Leave += new System.EventHandler(this._input_Leave);
            this._inputRafterWidth.Enter += new System.EventHandler(this._inputRafterWidth_Enter);
            // 
            // _inputRafterCenter
            // 
            this._inputRafterCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputRafterCenter.Location = new System.Drawing.Point(120, 121);
            this._inputRafterCenter.Name = "_inputRafterCenter";
            this._inputRafterCenter.Size = new System.Drawing.Size(72, 21);
            this._inputRafterCenter.TabIndex = 4;
            this._inputRafterCenter.Leave += new System.EventHandler(this._input_Leave);
            this._inputRafterCenter.Enter += new System.EventHandler(this._inputRafterCenter_Enter);
            // 
            // label5
            // 
            this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label5.Location = new System.Drawing.Point(6, 121);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 20);
            this.label5.TabIndex = 14;
            this.label5.Text = "Rafter Centers:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label10.Location = new System.Drawing.Point(200, 94);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(116, 20);
            this.label10.TabIndex = 15;
            this.label10.Text = "Face Wall Width:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputStudWidth
            // 
            this._inputStudWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputStudWidth.Location = new System.Drawing.Point(319, 121);
            this._inputStudWidth.Name = "_inputStudWidth";
            this._inputStudWidth.Size = new System.Drawing.Size(72, 21);
            this._inputStudWidth.TabIndex = 10;
            this._inputStudWidth.Leave += new System.EventHandler(this._input_Leave);
            this._inputStudWidth.Enter += new System.EventHandler(this._inputStudWidth_Enter);
            // 
            // _inputStudCenter
            // 
            this._inputStudCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputStudCenter.Location = new System.Drawing.Point(319, 149);
            this._inputStudCenter.Name = "_inputStudCenter";
            this._inputStudCenter.Size = new System.Drawing.Size(72, 21);
            this._inputStudCenter.TabIndex = 11;
            this._inputStudCenter.Leave += new System.EventHandler(this._input_Leave);
            this._inputStudCenter.Enter += new System.EventHandler(this._inputStudCenter_Enter);
            // 
            // _inputWallHeight
            // 
            this._inputWallHeight.InchesOnly = false;
            this._inputWallHeight.Location = new System.Drawing.Point(319, 63);
            this._inputWallHeight.MaxLength = 10;
            this._inputWallHeight.MaxValue = 8.3333333333333339;
            this._inputWallHeight.MinValue = 0;
            this._inputWallHeight.Name = "_inputWallHeight";
            this._inputWallHeight.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputWallHeight.Size = new System.Drawing.Size(72, 23);
            this._inputWallHeight.TabIndex = 8;
            this._inputWallHeight.Value = 0.25;
            this._inputWallHeight.ZeroAllowed = false;
            this._inputWallHeight.Enter += new System.EventHandler(this._inputWallHeight_Enter);
            this._inputWallHeight.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputWallWidth
            // 
            this._inputWallWidth.InchesOnly = false;
            this._inputWallWidth.Location = new System.Drawing.Point(319, 93);
            this._inputWallWidth.MaxLength = 10;
            this._inputWallWidth.MaxValue = 8.3333333333333339;
            this._inputWallWidth.MinValue = 0;
            this._inputWallWidth.Name = "_inputWallWidth";
            this._inputWallWidth.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputWallWidth.Size = new System.Drawing.Size(72, 23);
            this._inputWallWidth.TabIndex = 9;
            this._inputWallWidth.Value = 0.25;
            this._inputWallWidth.ZeroAllowed = false;
            this._inputWallWidth.Enter += new System.EventHandler(this._inputWallWidth_Enter);
            this._inputWallWidth.Leave += new System.EventHandler(this._input_Leave);
            // 
            // _inputHeaderLength
            // 
            this._inputHeaderLength.InchesOnly = false;
            this._inputHeaderLength.Location = new System.Drawing.Point(120, 148);
            this._inputHeaderLength.MaxLength = 10;
            this._inputHeaderLength.MaxValue = 8.3333333333333339;
            this._inputHeaderLength.MinValue = 0;
            this._inputHeaderLength.Name = "_inputHeaderLength";
            this._inputHeaderLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputHeaderLength.Size = new System.Drawing.Size(72, 23);
            this._inputHeaderLength.TabIndex = 5;
            this._inputHeaderLength.Value = 0.25;
            this._inputHeaderLength.ZeroAllowed = false;
            this._inputHeaderLength.Enter += new System.EventHandler(this._inputHeaderLength_Enter);
            this._inputHeaderLength.Leave += new System.EventHandler(this._input_Leave);
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(200, 149);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(116, 20);
            this.label12.TabIndex = 23;
            this.label12.Text = "Stud Centers:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label11.Location = new System.Drawing.Point(200, 121);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(116, 20);
            this.label11.TabIndex = 24;
            this.label11.Text = "Stud Width:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label9.Location = new System.Drawing.Point(200, 64);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(116, 20);
            this.label9.TabIndex = 25;
            this.label9.Text = "Face Wall Height:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(6, 149);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(110, 20);
            this.label6.TabIndex = 27;
            this.label6.Text = "Header Length:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(6, 177);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(110, 20);
            this.label7.TabIndex = 28;
            this.label7.Text = "Header Width:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputHeaderWidth
            // 
            this._inputHeaderWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputHeaderWidth.Location = new System.Drawing.Point(120, 177);
            this._inputHeaderWidth.Name = "_inputHeaderWidth";
            this._inputHeaderWidth.Size = new System.Drawing.Size(72, 21);
            this._inputHeaderWidth.TabIndex = 6;
            this._inputHeaderWidth.Leave += new System.EventHandler(this._input_Leave);
            this._inputHeaderWidth.Enter += new System.EventHandler(this._inputHeaderWidth_Enter);
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(112, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 20);
            this.label1.TabIndex = 34;
            this.label1.Text = "Name:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(200, 176);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(116, 20);
            this.label13.TabIndex = 35;
            this.label13.Text = "Quantity:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FormulaDRMUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 535);
            this.Name = "FormulaDRMUI";
            this.Text = "Board Feet in a Hand Framed Gable Dormer";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Index 0, "0\"", also means no header: ValidateXpert compares the header width selection
        /// with it. The instance lists above pick entries from this array by index, so reordering
        /// it changes those lists as well.
        /// </summary>
        [NotNull()]
        private static readonly string[] LIST_ITEMS =
			new string[]
			{
				"0\"",
				"4\"", "6\"", "8\"", "10\"", "12\"",
				"16\"", "19.2\"", "24\""
			};

		public FormulaDRMUI() : base()
		{
			InitializeComponent();
			ReplaceLanguage();
		}

		public void Initialize(ABSymbolTree3Doc storage)
		{
			// The base Initialize gets the new formula, and the cast below reads it back from
			// _formula, so the cast depends on that call storing it there.
			Initialize(new FormulaDRM(storage));
			
			var formulaDRM =
				(FormulaDRM) _formula;
			
			_formulaDRM = formulaDRM;

			// Stud centers reuse the rafter center list and header widths reuse the rafter width
			// list.
			_inputRafterWidth.Items.AddRange(_rafterWidthList);
			_inputRafterCenter.Items.AddRange(_rafterCenterList);
			_inputStudWidth.Items.AddRange(_studWidthList);
			_inputStudCenter.Items.AddRange(_rafterCenterList);
			_inputHeaderWidth.Items.AddRange(_rafterWidthList);
			
			_inputName.Text =
				formulaDRM.Alias;

			// For each spinner the range comes from the FormulaDRM limits, and only then is the
			// stored value loaded.
			_inputRidgeLength.Increment = 6;
			_inputRidgeLength.MaxValue =
				FormulaDRM.MAX_RIDGE_LENGTH;
			_inputRidgeLength.MinValue =
				FormulaDRM.MIN_RIDGE_LENGTH;

			_inputRidgeLength.Value =
				_formulaDRM.RidgeLength;
			
			_inputFasciaLength.Increment = 6;
			_inputFasciaLength.MaxValue =
				FormulaDRM.MAX_FASCIA_LENGTH;
			_inputFasciaLength.MinValue =
				FormulaDRM.MIN_FASCIA_LENGTH;
			
			_inputFasciaLength.Value =
				_formulaDRM.FasciaLength;

			// The formula stores sizes as numbers; GetStringFromDouble maps each one to a
			// LIST_ITEMS entry so the drop-down can select matching text.
			_inputRafterWidth.SelectedItem =
				GetStringFromDouble(
					_formulaDRM.RafterWidth,
					LIST_ITEMS);
			
			_inputRafterLength.Increment = 6;
			_inputRafterLength.MaxValue =
				FormulaDRM.MAX_RAFTER_LENGTH;
			_inputRafterLength.MinValue =
				FormulaDRM.MIN_RAFTER_LENGTH;
			
			_inputRafterLength.Value =
				_formulaDRM.RafterLength;

			_inputRafterCenter.SelectedItem =
				GetStringFromDouble(
					_formulaDRM.RafterCenter,
					LIST_ITEMS);

			_inputWallWidth.Increment = 6;
			_inputWallWidth.MaxValue =
				FormulaDRM.MAX_DORMER_WIDTH;
			_inputWallWidth.MinValue =
				FormulaDRM.MIN_DORMER_WIDTH;

			_inputWallWidth.Value =
				_formulaDRM.WallWidth;
			
			_inputWallHeight.Increment = 6;
			_inputWallHeight.MaxValue =
				FormulaDRM.MAX_DORMER_HEIGHT;
			_inputWallHeight.MinValue =
				FormulaDRM.MIN_DORMER_HEIGHT;
			
			_inputWallHeight.Value =
				_formulaDRM.WallHeight;

			_inputStudWidth.SelectedItem =
				GetStringFromDouble(
					_formulaDRM.StudWidth,
					LIST_ITEMS);
			
			_inputStudCenter.SelectedItem =
				GetStringFromDouble(
					_formulaDRM.StudCenter,
					LIST_ITEMS);

			// Only the header length accepts zero, which stands for no header; ValidateXpert then
			// requires the header width to be "0\"" too.
			_inputHeaderLength.ZeroAllowed = true;
			_inputHeaderLength.Increment = 6;
			_inputHeaderLength.MaxValue =
				FormulaDRM.MAX_HEADER_LENGTH;
			_inputHeaderLength.MinValue =
				FormulaDRM.MIN_HEADER_LENGTH;
			
			_inputHeaderLength.Value =
				_formulaDRM.HeaderLength;
			
			_inputHeaderWidth.SelectedItem =
				GetStringFromDouble(
					_formulaDRM.HeaderWidth,
					LIST_ITEMS);

			// The stored count is cast to int for the spinner.
			_inputCount.Value =
				(int) _formulaDRM.Count;
			
			_inputCount.MinValue =
				(int)
				FormulaDRM.MIN_DORMER_NUMBER;
			
			_inputCount.MaxValue =
				(int)
				FormulaDRM.MAX_DORMER_NUMBER;

			// Know the status bar's text may be extended to
			// two lines. Two lines is the max we will
			// allow.

			_statusBar.Top =
				_lowerPanel.Bottom + 8;

			// The form's height follows the status bar, leaving 40 pixels below it.
			Height =
				_statusBar.Bottom + 40;

			// The line indexes set by the Enter handlers point into this array, so its order must
			// match them.
			_pictureBox.Lines =
				GetLines();
		}

		/// <summary>
		/// Each drop-down must have a selection here, because SelectedItem is dereferenced before
		/// its text is passed to SysConvert.StringToFeet; spinner values are copied as they are.
		/// </summary>
		protected override void SaveFormulaVars()
		{
			_formulaDRM.Alias =
				_inputName.Text;

			_formulaDRM.RidgeLength =
				_inputRidgeLength.Value;
			
			_formulaDRM.FasciaLength =
				_inputFasciaLength.Value;

			_formulaDRM.RafterWidth =
				SysConvert.StringToFeet(
					_inputRafterWidth.SelectedItem.ToString());
			
			_formulaDRM.RafterLength =
				_inputRafterLength.Value;

			_formulaDRM.RafterCenter =
				SysConvert.StringToFeet(
					_inputRafterCenter.SelectedItem.ToString());

			_formulaDRM.WallWidth =
				_inputWallWidth.Value;
			
			_formulaDRM.WallHeight =
				_inputWallHeight.Value;

			_formulaDRM.StudWidth =
				SysConvert.StringToFeet(
					_inputStudWidth.SelectedItem.ToString());
			
			_formulaDRM.StudCenter =
				SysConvert.StringToFeet(
					_inputStudCenter.SelectedItem.ToString());

			_formulaDRM.HeaderLength =
				_inputHeaderLength.Value;

			_formulaDRM.HeaderWidth =
				SysConvert.StringToFeet(
					_inputHeaderWidth.SelectedItem.ToString());

			_formulaDRM.Count =
				_inputCount.Value;
		}

		/// <summary>
		/// Index order: 0 ridge, 1 fascia, 2 rafter width, 3 rafter length, 4 rafter center, 5 wall
		/// width, 6 wall height, 7 stud center. Name, stud width, header and count have no line and
		/// keep the -1 left by the last Leave.
		/// </summary>
		private static LineData[] GetLines()
		{
			LineData[] lines =
				new LineData[8];

            lines[0] = new LineData(
                new Point(116, 13),
                new Point(358, 13),
                new Point(115, 9),
                new Point(115, 20),
                new Point(359, 9),
                new Point(359, 20));
            
            lines[1] = new LineData(
                new Point(170, 111),
                new Point(314, 111),
                new Point(315, 95),
                new Point(315, 115),
                new Point(169, 102),
                new Point(169, 115));
            
            lines[2] = new LineData(
                new Point(53, 92),
                new Point(56, 95),
                new Point(60, 84),
                new Point(50, 94),
                new Point(61, 92),
                new Point(55, 98));
            
            lines[3] = new LineData(
                new Point(114, 13),
                new Point(64, 68),
                new Point(115, 9),
                new Point(115, 20),
                new Point(63, 63),
                new Point(63, 76));
            
            lines[4] = new LineData(
                new Point(261, 50),
                new Point(306, 50),
                new Point(260, 46),
                new Point(260, 73),
                new Point(307, 46),
                new Point(307, 71));
            
            lines[5] = new LineData(
                new Point(212, 215),
                new Point(123, 197),
                new Point(122, 190),
                new Point(122, 201),
                new Point(213, 208),
                new Point(213, 219));
            
            lines[6] = new LineData(
                new Point(101, 184),
                new Point(101, 80),
                new Point(97, 79),
                new Point(118, 79), 
                new Point(97, 185),
                new Point(118, 185));
            
            lines[7] = new LineData(
                new Point(254, 171),
                new Point(284, 171),
                new Point(253, 161),
                new Point(253, 175),
                new Point(285, 124),
                new Point(285, 175));

			return lines;
		}

		/// <summary>
		/// Shared by every input; setting the index to -1 removes the picture highlight.
		/// </summary>
		private void _input_Leave(object sender, EventArgs e)
		{
			_statusBar.Text = "";
			_pictureBox.LineIndex = -1;
		}

		private void _inputName_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputRidgeLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_RIDGE_LENGTH;
			_pictureBox.LineIndex = 0;
		}

		private void _inputFasciaLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_FASCIA_LENGTH;
			_pictureBox.LineIndex = 1;
		}

		private void _inputRafterWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_RAFTER_WIDTH;
			_pictureBox.LineIndex = 2;
		}

		private void _inputRafterLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_RAFTER_LENGTH;
			_pictureBox.LineIndex = 3;
		}

		private void _inputRafterCenter_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_RAFTER_CENTER;
			_pictureBox.LineIndex = 4;
		}

		private void _inputWallWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_WALL_WIDTH;
			_pictureBox.LineIndex = 5;
		}

		private void _inputWallHeight_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_WALL_HEIGHT;
			_pictureBox.LineIndex = 6;
		}

		/// <summary>
		/// Stud width has no picture line, so LineIndex is not set.
		/// </summary>
		private void _inputStudWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_STUD_WIDTH;
		}

		private void _inputStudCenter_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_STUD_CENTER;
			_pictureBox.LineIndex = 7;
		}

		private void _inputHeaderLength_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_HEADER_LENGTH;
		}

		private void _inputHeaderWidth_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_HEADER_WIDTH;
		}

		private void _inputCount_Enter(object sender, EventArgs e)
		{
			_statusBar.Text = RS.PROJCALCFORMULA_UI_DRM_COUNT;
		}

		/// <summary>
		/// Returns false at the first failing check, after that check has shown its message and
		/// moved focus. Single fields are checked first, then the header pair, the count, and the
		/// rules across fields.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if (! ValidateName(_inputName, true))
			{
				return false;
			}

			if (! ValidateSpinner(_inputRidgeLength, true))
			{
				return false;
			}

			if (! ValidateSpinner(_inputFasciaLength, true))
			{
				return false;
			}

			if (! ValidateDropDown(_inputRafterWidth, true))
			{
				return false;
			}

			if (! ValidateSpinner(_inputRafterLength, true))
			{
				return false;
			}

			if (! ValidateDropDown(_inputRafterCenter, true))
			{
				return false;
			}

			if (! ValidateSpinner(_inputWallWidth, true))
			{
				return false;
			}

			if (! ValidateSpinner(_inputWallHeight, true))
			{
				return false;
			}

			if (! ValidateDropDown(_inputStudWidth, true))
			{
				return false;
			}

			if (! ValidateDropDown(_inputStudCenter, true))
			{
				return false;
			}

			// The header width and length must both be zero or both be set. A width of "0\"" with
			// a nonzero length fails here; a width of "6\"" falls to the else branch, which checks
			// the length spinner.
			if (LIST_ITEMS[0].Equals(_inputHeaderWidth.SelectedItem))
			{
				if (_inputHeaderLength.Value != 0)
				{
					BaseFormulaUI.ShowNoticeMessageBox(
						RS.PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH);

					_inputHeaderLength.Focus();

					return false;
				}
			}
			else
			{
				if (! ValidateSpinner(_inputHeaderLength, true))
				{
					return false;
				}
			}

			// This block covers the other half of the pairing: a nonzero length needs a valid
			// width, and a zero length with any width other than "0\"" fails.
			if (_inputHeaderLength.Value != 0)
			{
				if (! ValidateDropDown(_inputHeaderWidth, true))
				{
					return false;
				}
			}
			else
			{
				if (! LIST_ITEMS[0].Equals(_inputHeaderWidth.SelectedItem))
				{
					BaseFormulaUI.ShowNoticeMessageBox(
						RS.PROJCALCFORMULA_UI_DRM_MISSING_LENGTH_WIDTH);

					_inputHeaderLength.Focus();

					return false;
				}
			}

			if (! ValidateCount(_inputCount, true))
			{
				return false;
			}

			// The fascia may not be longer than the ridge; on failure the focus goes to the ridge
			// length.
			if (_inputFasciaLength.Value >
				_inputRidgeLength.Value)
			{
				BaseFormulaUI.ShowNoticeMessageBox(
					RS.PROJCALCFORMULA_UI_DRM_LONG_FASCIA);

				_inputRidgeLength.Focus();

				return false;
			}

			// A rafter must be at least half the wall width. For a wall width of 12 the rafter
			// must be at least 6, so a rafter of 5.5 fails and the focus goes to the wall width.
			if (_inputRafterLength.Value <
				_inputWallWidth.Value / 2)
			{
				BaseFormulaUI.ShowNoticeMessageBox(
					RS.PROJCALCFORMULA_UI_DRM_SHORT_RAFTER);

				_inputWallWidth.Focus();

				return false;
			}

			// The header may be at most the wall width minus 1. For a wall width of 10, a header
			// of 9.5 fails and is reset to 9, but false is still returned so the user has to
			// submit again.
			if (_inputHeaderLength.Value >
				_inputWallWidth.Value - 1)
			{
				BaseFormulaUI.ShowNoticeMessageBox(
					RS.PROJCALCFORMULA_UI_DRM_LONG_HEADER);
				
				_inputHeaderLength.Value = _inputWallWidth.Value - 1;
				_inputHeaderLength.Focus();
				
				return false;
			}

			return true;
		}
	}
}
