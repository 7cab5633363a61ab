/*
 * Edits the inputs of a load-bearing stud-wall board-feet formula in a WinForms dialog. Initialize
 * wraps the storage in a FormulaSTB through the base class, shows or hides the header panel, and
 * then copies the formula's values into the controls. ValidateXpert checks the inputs in tab
 * order, and SaveFormulaVars writes them back, parsing the dropdown strings with
 * SysConvert.StringToFeet. Enter and Leave handlers set status-bar help and highlight a dimension
 * line in the picture. The _headerExists flag is set by MakeHeaderPanel and KillHeaderPanel and
 * read by validation and by the Paint handler that resizes the form.
 */
using System;
using System.Windows.Forms;

using Core.Interface.ITables;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;

using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.UI.ProjCalcFormula
{
    /// <summary>
    /// User interface used to report the Formula's name and perform calculations.
    /// </summary>
    public class FormulaSTBUI : BaseFormulaUI
    {
        /// <summary>
        /// True while the header panel is shown; set only by MakeHeaderPanel and KillHeaderPanel,
        /// and it decides whether header inputs are validated and how tall the lower panel is
        /// drawn.
        /// </summary>
        private bool _headerExists;

        /// <summary>
        /// Typed alias of the base _formula, assigned in Initialize; it is null until then, so
        /// SaveFormulaVars and the other users need Initialize to have run.
        /// </summary>
        private FormulaSTB _formulaSTB;
        
        // first item must be "0\""
        private static string[] LIST_ITEMS = new string[] {"0\"", "2\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\""};

        /// <summary>
        /// Each dropdown list is a subset of LIST_ITEMS that begins with "0\"", which is what lets
        /// MakeHeaderPanel and KillHeaderPanel select "0\"" in both header lists; for example the
        /// stud center list is 0", 12", 16", 19.2", 24".
        /// </summary>
        private string[] _studWidthList = new string[] {LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5]};
        private string[] _studCenterList = new string[] {LIST_ITEMS[0], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8], LIST_ITEMS[9]};
        private string[] _headerThickList = new string[] {LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3]};
        /// <summary>
        /// Header width skips 2" while header thickness stops at 6"; ValidateXpert rejects a
        /// thickness larger than the width.
        /// </summary>
        private string[] _headerWidthList = new string[] {LIST_ITEMS[0], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5], LIST_ITEMS[6]};


        #region Component Designer generated code
        private Label label2;
        private Label label6;
        private TextBox _inputName;
        private Label label7;
        private Label label17;
        private Label label18;
        private Core.UI.FeetInchesSpinner _inputStudLength;
        private ComboBox _inputHeaderWidth;
        private ComboBox _inputStudCenter;
        private CalcPopUp _inputWallLength;
        private Label label8;

        private Label label3;
        private Label label13;
        private Core.UI.FeetInchesSpinner _inputHeaderLength;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputTopPlateCount;
        private ComboBox _inputStudWidth;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCornerCount;
        private ComboBox _inputHeaderThick;
        private Label label1;
        private Label label16;
        private Label label12;
        private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputHeaderCount;
        /// <summary>
        /// Holds header count, thickness and width; header length stays on _lowerPanel so it
        /// remains usable while this panel is hidden and can bring it back.
        /// </summary>
        private Panel _headerPanel;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaSTBUI));
            this._inputName = new System.Windows.Forms.TextBox();
            this._inputHeaderLength = new Core.UI.FeetInchesSpinner();
            this.label2 = new System.Windows.Forms.Label();
            this._inputStudLength = new Core.UI.FeetInchesSpinner();
            this._inputTopPlateCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label6 = new System.Windows.Forms.Label();
            this._inputStudWidth = new System.Windows.Forms.ComboBox();
            this._inputStudCenter = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this._inputWallLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
            this.label8 = new System.Windows.Forms.Label();
            this._inputCornerCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this._inputHeaderWidth = new System.Windows.Forms.ComboBox();
            this.label13 = new System.Windows.Forms.Label();
            this._inputHeaderThick = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this._inputHeaderCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
            this._headerPanel = new System.Windows.Forms.Panel();
            this._upperPanel.SuspendLayout();
            this._lowerPanel.SuspendLayout();
            this._headerPanel.SuspendLayout();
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
            this._lowerPanel.Controls.Add(this._headerPanel);
            this._lowerPanel.Controls.Add(this.label16);
            this._lowerPanel.Controls.Add(this.label1);
            this._lowerPanel.Controls.Add(this.label3);
            this._lowerPanel.Controls.Add(this._inputCornerCount);
            this._lowerPanel.Controls.Add(this.label8);
            this._lowerPanel.Controls.Add(this._inputWallLength);
            this._lowerPanel.Controls.Add(this.label17);
            this._lowerPanel.Controls.Add(this._inputStudLength);
            this._lowerPanel.Controls.Add(this._inputHeaderLength);
            this._lowerPanel.Controls.Add(this._inputName);
            this._lowerPanel.Controls.Add(this.label7);
            this._lowerPanel.Controls.Add(this._inputStudCenter);
            this._lowerPanel.Controls.Add(this._inputStudWidth);
            this._lowerPanel.Controls.Add(this.label6);
            this._lowerPanel.Controls.Add(this._inputTopPlateCount);
            this._lowerPanel.Controls.Add(this.label2);
            this._lowerPanel.Location = new System.Drawing.Point(12, 264);
            this._lowerPanel.Name = "_lowerPanel";
            this._lowerPanel.Size = new System.Drawing.Size(512, 240);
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
            this._statusBar.Location = new System.Drawing.Point(12, 512);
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
            this._inputName.Leave += new EventHandler(this._input_Leave);
            this._inputName.Enter += new EventHandler(this._inputName_Enter);
            // 
            // _inputHeaderLength
            // 
            this._inputHeaderLength.InchesOnly = false;
            this._inputHeaderLength.Location = new System.Drawing.Point(211, 122);
            this._inputHeaderLength.MaxLength = 10;
            this._inputHeaderLength.MaxValue = 8.333333333333334;
            this._inputHeaderLength.MinValue = 0;
            this._inputHeaderLength.Name = "_inputHeaderLength";
            this._inputHeaderLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputHeaderLength.Size = new System.Drawing.Size(88, 23);
            this._inputHeaderLength.TabIndex = 7;
            this._inputHeaderLength.Value = 0.25;
            this._inputHeaderLength.ZeroAllowed = false;
            this._inputHeaderLength.Enter += new EventHandler(this._inputHeaderLength_Enter);
            this._inputHeaderLength.Leave += new EventHandler(this._inputHeaderLength_Leave);
            // 
            // label2
            // 
            this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label2.Location = new System.Drawing.Point(206, 84);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 26);
            this.label2.TabIndex = 3;
            this.label2.Text = "Corners, Openings, and/or Intersections:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputStudLength
            // 
            this._inputStudLength.InchesOnly = false;
            this._inputStudLength.Location = new System.Drawing.Point(113, 59);
            this._inputStudLength.MaxLength = 10;
            this._inputStudLength.MaxValue = 8.333333333333334;
            this._inputStudLength.MinValue = 0;
            this._inputStudLength.Name = "_inputStudLength";
            this._inputStudLength.ResolveToInchesIfTextIsAmbiguous = false;
            this._inputStudLength.Size = new System.Drawing.Size(88, 23);
            this._inputStudLength.TabIndex = 2;
            this._inputStudLength.Value = 0.25;
            this._inputStudLength.ZeroAllowed = false;
            this._inputStudLength.Enter += new EventHandler(this._inputStudLength_Enter);
            this._inputStudLength.Leave += new EventHandler(this._input_Leave);
            // 
            // _inputTopPlateCount
            // 
            this._inputTopPlateCount.Increment = 1;
            this._inputTopPlateCount.Location = new System.Drawing.Point(309, 59);
            this._inputTopPlateCount.Name = "_inputTopPlateCount";
            this._inputTopPlateCount.ShowZero = true;
            this._inputTopPlateCount.Size = new System.Drawing.Size(88, 23);
            this._inputTopPlateCount.TabIndex = 5;
            this._inputTopPlateCount.ZeroAllowed = false;
            this._inputTopPlateCount.Enter += new EventHandler(this._inputTopPlateCount_Enter);
            this._inputTopPlateCount.Leave += new EventHandler(this._input_Leave);
            // 
            // label6
            // 
            this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label6.Location = new System.Drawing.Point(100, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(108, 20);
            this.label6.TabIndex = 10;
            this.label6.Text = "Header Length:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputStudWidth
            // 
            this._inputStudWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputStudWidth.Location = new System.Drawing.Point(113, 87);
            this._inputStudWidth.Name = "_inputStudWidth";
            this._inputStudWidth.Size = new System.Drawing.Size(88, 21);
            this._inputStudWidth.TabIndex = 3;
            this._inputStudWidth.Leave += new EventHandler(this._input_Leave);
            this._inputStudWidth.Enter += new EventHandler(this._inputStudWidth_Enter);
            // 
            // _inputStudCenter
            // 
            this._inputStudCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputStudCenter.Location = new System.Drawing.Point(309, 34);
            this._inputStudCenter.Name = "_inputStudCenter";
            this._inputStudCenter.Size = new System.Drawing.Size(88, 21);
            this._inputStudCenter.TabIndex = 4;
            this._inputStudCenter.Leave += new EventHandler(this._input_Leave);
            this._inputStudCenter.Enter += new EventHandler(this._inputStudCenter_Enter);
            // 
            // label7
            // 
            this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label7.Location = new System.Drawing.Point(104, 8);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(84, 20);
            this.label7.TabIndex = 14;
            this.label7.Text = "Name:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label17.Location = new System.Drawing.Point(206, 60);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(100, 20);
            this.label17.TabIndex = 31;
            this.label17.Text = "Top Plates:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label18.Location = new System.Drawing.Point(94, 36);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(114, 20);
            this.label18.TabIndex = 32;
            this.label18.Text = "Header Thickness:";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputWallLength
            // 
            this._inputWallLength.Expression = "";
            this._inputWallLength.Location = new System.Drawing.Point(113, 34);
            this._inputWallLength.MaxValue = System.Double.MaxValue;
            this._inputWallLength.MinValue = 0;
            this._inputWallLength.Name = "_inputWallLength";
            this._inputWallLength.Size = new System.Drawing.Size(88, 20);
            this._inputWallLength.TabIndex = 1;
            this._inputWallLength.ZeroAllowed = false;
            this._inputWallLength.Enter += new EventHandler(this._inputWallLength_Enter);
            this._inputWallLength.Leave += new EventHandler(this._input_Leave);
            // 
            // label8
            // 
            this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label8.Location = new System.Drawing.Point(206, 34);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(100, 20);
            this.label8.TabIndex = 38;
            this.label8.Text = "Stud Center:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputCornerCount
            // 
            this._inputCornerCount.Increment = 1;
            this._inputCornerCount.Location = new System.Drawing.Point(309, 86);
            this._inputCornerCount.Name = "_inputCornerCount";
            this._inputCornerCount.ShowZero = true;
            this._inputCornerCount.Size = new System.Drawing.Size(88, 23);
            this._inputCornerCount.TabIndex = 6;
            this._inputCornerCount.ZeroAllowed = false;
            this._inputCornerCount.Enter += new EventHandler(this._inputCornerCount_Enter);
            this._inputCornerCount.Leave += new EventHandler(this._input_Leave);
            // 
            // label3
            // 
            this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label3.Location = new System.Drawing.Point(4, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(106, 20);
            this.label3.TabIndex = 40;
            this.label3.Text = "Stud Width:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputHeaderWidth
            // 
            this._inputHeaderWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputHeaderWidth.Location = new System.Drawing.Point(211, 8);
            this._inputHeaderWidth.Name = "_inputHeaderWidth";
            this._inputHeaderWidth.Size = new System.Drawing.Size(88, 21);
            this._inputHeaderWidth.TabIndex = 0;
            this._inputHeaderWidth.Leave += new System.EventHandler(this._inputHeaderWidth_Leave);
            this._inputHeaderWidth.Enter += new System.EventHandler(this._inputHeaderWidth_Enter);
            // 
            // label13
            // 
            this.label13.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label13.Location = new System.Drawing.Point(94, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(114, 20);
            this.label13.TabIndex = 48;
            this.label13.Text = "Header Width:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputHeaderThick
            // 
            this._inputHeaderThick.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._inputHeaderThick.Location = new System.Drawing.Point(211, 36);
            this._inputHeaderThick.Name = "_inputHeaderThick";
            this._inputHeaderThick.Size = new System.Drawing.Size(88, 21);
            this._inputHeaderThick.TabIndex = 1;
            this._inputHeaderThick.Leave += new System.EventHandler(this._input_Leave);
            this._inputHeaderThick.Enter += new System.EventHandler(this._inputHeaderThick_Enter);
            // 
            // label1
            // 
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label1.Location = new System.Drawing.Point(4, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(106, 20);
            this.label1.TabIndex = 54;
            this.label1.Text = "Wall Length:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label16.Location = new System.Drawing.Point(4, 60);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(106, 20);
            this.label16.TabIndex = 56;
            this.label16.Text = "Stud Length:";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.label12.Location = new System.Drawing.Point(94, 65);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(114, 20);
            this.label12.TabIndex = 57;
            this.label12.Text = "Headers:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // _inputHeaderCount
            // 
            this._inputHeaderCount.Increment = 1;
            this._inputHeaderCount.Location = new System.Drawing.Point(211, 64);
            this._inputHeaderCount.Name = "_inputHeaderCount";
            this._inputHeaderCount.ShowZero = true;
            this._inputHeaderCount.Size = new System.Drawing.Size(88, 23);
            this._inputHeaderCount.TabIndex = 2;
            this._inputHeaderCount.ZeroAllowed = false;
            this._inputHeaderCount.Enter += new EventHandler(this._inputHeaderCount_Enter);
            this._inputHeaderCount.Leave += new EventHandler(this._input_Leave);
            // 
            // _headerPanel
            // 
            this._headerPanel.Controls.Add(this.label18);
            this._headerPanel.Controls.Add(this.label12);
            this._headerPanel.Controls.Add(this._inputHeaderCount);
            this._headerPanel.Controls.Add(this._inputHeaderWidth);
            this._headerPanel.Controls.Add(this.label13);
            this._headerPanel.Controls.Add(this._inputHeaderThick);
            this._headerPanel.Location = new System.Drawing.Point(0, 146);
            this._headerPanel.Name = "_headerPanel";
            this._headerPanel.Size = new System.Drawing.Size(512, 92);
            this._headerPanel.TabIndex = 8;
            // 
            // FormulaSTBUI
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(536, 559);
            this.Name = "FormulaSTBUI";
            this.Text = "Board Feet in a Load Bearing Stud Wall";
            this._upperPanel.ResumeLayout(false);
            this._lowerPanel.ResumeLayout(false);
            this._headerPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code





        /// <summary>
        /// The designer controls must exist before ReplaceLanguage runs.
        /// </summary>
        public FormulaSTBUI()
        {
            InitializeComponent();
            ReplaceLanguage();
        }

        public void Initialize(Core.Sys.ABSymbolTree3Doc storage)
        {
            base.Initialize(new FormulaSTB(storage));

            // The header panel is chosen before the header values are loaded below, because
            // MakeHeaderPanel and KillHeaderPanel reset header count, thickness and width to zero
            // and would overwrite loaded values if called later.
            _formulaSTB = (FormulaSTB)_formula;

            // add appropriate headerPanel
            if (_formulaSTB.HeaderLength != 0)
                MakeHeaderPanel();
            else KillHeaderPanel();

            // populate controls
            _inputName.Text = _formulaSTB.Alias;

            // Wall length carries both its text and its calculation Expression; SaveFormulaVars
            // stores both back.
            _inputWallLength.Text = Core.Sys.SysConvert.FeetToString(_formulaSTB.WallLength);
            _inputWallLength.Expression = _formulaSTB.WallLengthCalc;
            _inputWallLength.MaxValue = FormulaSTB.MAX_WALL_LEN;
            _inputWallLength.MinValue = FormulaSTB.MIN_WALL_LEN;

            // The designer disallows zero here; it is allowed once a formula is loaded.
            _inputCornerCount.ZeroAllowed = true;
            _inputCornerCount.Value = (int)_formulaSTB.CornerCount;
            _inputCornerCount.MinValue = (int)FormulaSTB.MIN_CORNER_CNT;
            _inputCornerCount.MaxValue = (int)FormulaSTB.MAX_CORNER_CNT;

            _inputStudWidth.Items.AddRange(_studWidthList);
            // The stored value is looked up against the full LIST_ITEMS, not the narrower list
            // just added to this combo.
            _inputStudWidth.SelectedItem = GetStringFromDouble(_formulaSTB.StudWidth, LIST_ITEMS);

            _inputStudLength.Increment = 24;
            _inputStudLength.Decrement = 24;
            _inputStudLength.MaxValue = FormulaSTB.MAX_STUD_LEN;
            _inputStudLength.MinValue = FormulaSTB.MIN_STUD_LEN;
            _inputStudLength.Value = _formulaSTB.StudLength;

            _inputStudCenter.Items.AddRange(_studCenterList);
            _inputStudCenter.SelectedItem = GetStringFromDouble(_formulaSTB.StudCenter, LIST_ITEMS);

            _inputTopPlateCount.Value = (int)_formulaSTB.TopPlateCount;
            _inputTopPlateCount.MinValue = (int)FormulaSTB.MIN_TOP_PLATE_CNT;
            _inputTopPlateCount.MaxValue = (int)FormulaSTB.MAX_TOP_PLATE_CNT;

            // Zero must be accepted because a header length of zero is how the user removes the
            // header panel.
            _inputHeaderLength.ZeroAllowed = true;
            _inputHeaderLength.Increment = 6;
            _inputHeaderLength.MaxValue = FormulaSTB.MAX_HEADER_LEN;
            _inputHeaderLength.MinValue = FormulaSTB.MIN_HEADER_LEN;
            _inputHeaderLength.Value = _formulaSTB.HeaderLength;

            _inputHeaderCount.Value = (int)_formulaSTB.HeaderCount;
            _inputHeaderCount.MinValue = (int)FormulaSTB.MIN_HEADER_CNT;
            _inputHeaderCount.MaxValue = (int)FormulaSTB.MAX_HEADER_CNT;

            _inputHeaderThick.Items.AddRange(_headerThickList);
            _inputHeaderThick.SelectedItem = GetStringFromDouble(_formulaSTB.HeaderThick, LIST_ITEMS);

            _inputHeaderWidth.Items.AddRange(_headerWidthList);
            _inputHeaderWidth.SelectedItem = GetStringFromDouble(_formulaSTB.HeaderWidth, LIST_ITEMS);

            // These handlers are attached here rather than in the designer, so they exist only
            // after Initialize.
            _infoButton.Visible = true;
            _infoButton.Click += _infoButton_Click;

            Paint += FormulaSTBUI_Paint;

            // Refresh raises Paint, which sizes the panels for the header state chosen above.
            Refresh();
            // The indexes of this array are the LineIndex values set by the focus handlers: 0 wall
            // length, 1 stud length, 2 stud center.
            _pictureBox.Lines = GetLines();
            _pictureBox.Strings = GetStrings();
        }

        /// <summary>
        /// Each dropdown is read through SelectedItem.ToString(), so a combo with no selection
        /// throws NullReferenceException here. With the panel hidden, the header fields receive the
        /// zeros KillHeaderPanel put there.
        /// </summary>
        protected override void SaveFormulaVars()
        {
            _formulaSTB.Alias = _inputName.Text;
            _formulaSTB.WallLength = Core.Sys.SysConvert.StringToFeet(_inputWallLength.Text);
            _formulaSTB.WallLengthCalc = _inputWallLength.Expression;
            _formulaSTB.CornerCount = _inputCornerCount.Value;
            _formulaSTB.StudWidth = Core.Sys.SysConvert.StringToFeet(_inputStudWidth.SelectedItem.ToString());
            _formulaSTB.StudLength = _inputStudLength.Value;
            _formulaSTB.StudCenter = Core.Sys.SysConvert.StringToFeet(_inputStudCenter.SelectedItem.ToString());
            _formulaSTB.TopPlateCount = _inputTopPlateCount.Value;
            _formulaSTB.HeaderLength = _inputHeaderLength.Value;
            _formulaSTB.HeaderCount = _inputHeaderCount.Value;
            _formulaSTB.HeaderThick = Core.Sys.SysConvert.StringToFeet(_inputHeaderThick.SelectedItem.ToString());
            _formulaSTB.HeaderWidth = Core.Sys.SysConvert.StringToFeet(_inputHeaderWidth.SelectedItem.ToString());
        }

        /// <summary>
        /// Check for valid data input
        /// </summary>
        /// <returns></returns>
        protected override bool ValidateXpert()
        {
            // Checks follow tab order and stop at the first failure, so the user is sent to one
            // problem at a time.
            if (!ValidateName(_inputName, true))
                return false;
            if (!ValidateCalc(_inputWallLength, true))
                return false;
            if (!ValidateCount(_inputCornerCount, true))
                return false;
            if (!ValidateDropDown(_inputStudWidth, true))
                return false;
            if (!ValidateSpinner(_inputStudLength, true))
                return false;
            if (!ValidateDropDown(_inputStudCenter, true))
                return false;
            if (!ValidateCount(_inputTopPlateCount, true))
                return false;
            // Header inputs are checked only while the panel is shown.
            if (_headerExists)
            {
                if (!ValidateSpinner(_inputHeaderLength, true))
                    return false;
                if (!ValidateCount(_inputHeaderCount, true))
                    return false;
                if (!ValidateDropDown(_inputHeaderThick, true))
                    return false;
                if (!ValidateDropDown(_inputHeaderWidth, true))
                    return false;
                // The header must be at least 0.5 shorter than the wall: with wall text parsing to
                // 10, a header length of 9.6 fails (9.6 > 9.5) and 9.5 passes.
                if (_inputHeaderLength.Value > Core.Sys.SysConvert.StringToFeet(_inputWallLength.Text) - 0.5)
                {
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_STB_HEAD_ERROR);
                    _inputWallLength.Focus();
                    return false;
                }
                // A thickness above the width is reported, the two selections are swapped for the
                // user, and false is returned so the swapped values are seen before the dialog can
                // close.
                if (Core.Sys.SysConvert.StringToFeet(_inputHeaderThick.SelectedItem.ToString()) >
                    Core.Sys.SysConvert.StringToFeet(_inputHeaderWidth.SelectedItem.ToString()))
                {
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_STB_DIM_ERROR);
                    // handle switch for the user
                    object selectedItem = _inputHeaderThick.SelectedItem;
                    _inputHeaderThick.SelectedItem = _inputHeaderWidth.SelectedItem;
                    _inputHeaderWidth.SelectedItem = selectedItem;
                    return false;
                }
            }
            return true;
        }

        #region more private stuff ---------------------------------
        /// <summary>
        /// Each LineData holds a dimension line (first two points) and two end ticks (the next two
        /// pairs); entry 0 is the horizontal wall-length line.
        /// </summary>
        private Core.UI.LineData[] GetLines()
        {
            Core.UI.LineData[] lineData = new Core.UI.LineData[3];

            // x1,y1 - x2,y2, x3,y3 - x4,y4, x5,y5 - x6,y6
            lineData[0] = new Core.UI.LineData(new System.Drawing.Point(313,202), new System.Drawing.Point(108,202),
                new System.Drawing.Point(107,193), new System.Drawing.Point(107,206), new System.Drawing.Point(314,193), new System.Drawing.Point(314,206));
            // line 1: stud length
            lineData[1] = new Core.UI.LineData(new System.Drawing.Point(93,103), new System.Drawing.Point(93,185),
                new System.Drawing.Point(89,102), new System.Drawing.Point(102,102), new System.Drawing.Point(89,186), new System.Drawing.Point(102,186));
            // line 2: stud center
            lineData[2] = new Core.UI.LineData(new System.Drawing.Point(199,71), new System.Drawing.Point(216,71),
                new System.Drawing.Point(198,67), new System.Drawing.Point(198,100), new System.Drawing.Point(217,67), new System.Drawing.Point(217,100));
            return lineData;
        }

        /// <summary>
        /// Two fixed captions drawn on the picture at 8.25 points; the top-plates caption is
        /// right-aligned, the header caption centered.
        /// </summary>
        private Core.UI.StringData[] GetStrings()
        {
            Core.UI.StringData[] stringData = new Core.UI.StringData[2];

            stringData[0] = new Core.UI.StringData(new System.Drawing.RectangleF(4, 47, 90, 34), RS.PROJCALCFORMULA_UI_STB_TOP_PLATES,
                8.25f, System.Drawing.StringAlignment.Far);
            stringData[1] = new Core.UI.StringData(new System.Drawing.RectangleF(218, 103, 59, 13), RS.PROJCALCFORMULA_UI_STB_HEADER,
                8.25f, System.Drawing.StringAlignment.Center);

            return stringData;
        }

        /// <summary>
        /// Shared Leave handler: clears the help text and sets LineIndex to -1 so no dimension line
        /// stays highlighted.
        /// </summary>
        private void _input_Leave(object sender, System.EventArgs e)
        {
            _statusBar.Text = "";
            _pictureBox.LineIndex = -1;
        }

        private void _inputName_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
        }

        /// <summary>
        /// Only wall length, stud length and stud center highlight a line, using indexes 0, 1 and 2
        /// of GetLines; the other Enter handlers set help text only.
        /// </summary>
        private void _inputWallLength_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_WALL_LENGTH;
            _pictureBox.LineIndex = 0;
        }

        private void _inputCornerCount_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_CORNER_COUNT;
        }

        private void _inputStudWidth_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_STUD_WIDTH;
        }

        private void _inputStudLength_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_STUD_LENGTH;
            _pictureBox.LineIndex = 1;
        }

        private void _inputStudCenter_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_STUD_CENTER;
            _pictureBox.LineIndex = 2;
        }

        private void _inputTopPlateCount_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_PLATE_COUNT;
        }

        private void _inputHeaderLength_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_HEADER_LENGTH;
        }

        private void _inputHeaderCount_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_HEADER_COUNT;
        }

        private void _inputHeaderThick_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_HEADER_THICK;
        }

        private void _inputHeaderWidth_Enter(object sender, EventArgs e)
        {
            _statusBar.Text = RS.PROJCALCFORMULA_UI_STB_HEADER_WIDTH;
        }

        /// <summary>
        /// Parses the typed text rather than Value, then shows the panel for a nonzero length or
        /// hides it for zero. If the panel is already shown and the length stays nonzero, nothing
        /// is reset, so existing header choices survive. A parse failure reports an error and
        /// leaves the panel as it was.
        /// </summary>
        private void _inputHeaderLength_Leave(object sender, System.EventArgs e)
        {
            _input_Leave(null, null);
            try
            {
                double headerLen = Core.Sys.SysConvert.StringToFeet(_inputHeaderLength.Text);
                if (headerLen != 0)
                {
                    if (!_headerExists)
                    {
                        MakeHeaderPanel();
                        // Header width is the first control in the panel (TabIndex 0), so input
                        // continues there.
                        _inputHeaderWidth.Focus();
                    }
                }
                else KillHeaderPanel();
            }
            catch
            {
                Core.UI.MessageBoxOld.SeriousError(this, RS.PROJCALCFORMULA_UI_CONVERT_ERROR(_inputHeaderLength.Text));
            }
        }

        /// <summary>
        /// Enables and shows the header inputs, resetting count to 0 and both dropdowns to "0\"",
        /// so any earlier header choices are lost. Refresh raises Paint to enlarge the form.
        /// </summary>
        private void MakeHeaderPanel()
        {
            _headerExists = true;
            _inputHeaderCount.Enabled = true;
            _inputHeaderCount.Value = 0;
            _inputHeaderThick.Enabled = true;
            _inputHeaderThick.SelectedItem = "0\"";
            _inputHeaderWidth.Enabled = true;
            _inputHeaderWidth.SelectedItem = "0\"";
            _headerPanel.Visible = true;
            Refresh();
        }

        /// <summary>
        /// Mirror of MakeHeaderPanel: the same zero resets, but it disables and hides the inputs
        /// and moves focus to OK, off the hidden controls.
        /// </summary>
        private void KillHeaderPanel()
        {
            _headerExists = false;
            _inputHeaderCount.Enabled = false;
            _inputHeaderCount.Value = 0;
            _inputHeaderThick.Enabled = false;
            _inputHeaderThick.SelectedItem = "0\"";
            _inputHeaderWidth.Enabled = false;
            _inputHeaderWidth.SelectedItem = "0\"";
            _headerPanel.Visible = false;
            _okButton.Focus();
            Refresh();
        }

        /// <summary>
        /// Sizes on every paint from control positions. With the header shown: panel bottom
        /// 146+92=238, lower panel height 243, status bar top 264+243+8=515. Without it: header
        /// length top 122+32 gives height 154.
        /// </summary>
        private void FormulaSTBUI_Paint(object sender, PaintEventArgs e)
        {
            // size the panel, statusBar and whole to account for the headerPanel
            if (_headerExists)
                _lowerPanel.Height = _headerPanel.Bottom + 5;
            else _lowerPanel.Height = _inputHeaderLength.Top + 32;

            _statusBar.Top = _lowerPanel.Bottom + 8;
            Height = _statusBar.Bottom + 40;
        }
        
        /// <summary>
        /// The window is disposed by the using block once the modal dialog closes.
        /// </summary>
        private void _infoButton_Click(object sender, System.EventArgs e)
        {
            using (InfoWindow curs = new InfoWindow())
            {
                curs.Initialize(8);
                curs.Message = RS.PROJCALCFORMULA_UI_STB_INFO;
                curs.ShowDialog(this);
            }
        }

        /// <summary>
        /// Warns only; no value is changed. With header length 10 and a width parsing below 1 the
        /// first notice shows; at 12 or more the second shows instead; the ranges do not overlap,
        /// so at most one appears. Any exception, such as no width selected, is swallowed.
        /// </summary>
        private void _inputHeaderWidth_Leave(object sender, System.EventArgs e)
        {
            _input_Leave(null, null);
            try
            {
                double headerLength = _inputHeaderLength.Value;
                double width = Core.Sys.SysConvert.StringToFeet(_inputHeaderWidth.SelectedItem.ToString());

                if (headerLength >= 8 && headerLength < 12 && width < 1)
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_STB_CODE_ERROR);
                if (headerLength >= 12  && width < 1)
                    ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_STB_LAM);
            }
            catch
            {
                return;
            }
        }
        #endregion

    }
}
