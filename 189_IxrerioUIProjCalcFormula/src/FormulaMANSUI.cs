/*
 * Edits a mansard-roof formula in a dialog. Initialize wraps the given storage in a FormulaMANS,
 * copies its values, expressions and bounds into the input controls, and gives the picture box its
 * lines. ValidateXpert checks each control and then how the four roof dimensions relate to each
 * other. SaveFormulaVars writes the control contents back into that same FormulaMANS. The Enter
 * and Leave handlers share the status bar and picture box: entering a field shows its help text
 * and, for the dimension fields, selects a line by index. Leaving any field clears both.
 */
#region                            Using Directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using other  = System.Windows.Forms;

using Core.Sys;
using Core.UI;
using LineData = Core.UI.LineData;

using Ixrerio.MP.ProjCalcFormula;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;
#endregion

namespace Ixrerio.UI.ProjCalcFormula {
   public class FormulaMANSUI : BaseFormulaUI {

   #region objects
      /// <summary>
      /// Typed view of the base class's _formula, assigned in Initialize; it is null until then, so
      /// SaveFormulaVars needs Initialize to have run first.
      /// </summary>
      FormulaMANS       _formulaMANS;
      other.Label       label1;
      other.Label       label2;
      other.Label       label3;
      other.Label       label5;
      other.TextBox     _inputName;
      other.Label       label7;
      other.Label       label8;

      /// <summary>
      /// Each CalcPopUp holds a feet value as text plus an Expression string; both are saved
      /// together and, in ValidateXpert, swapped together.
      /// </summary>
      CalcPopUp         _inputLowerRoofLength;
      CalcPopUp         _inputLowerRoofWidth;
      CalcPopUp         _inputUpperRoofLength;
      CalcPopUp         _inputUpperRoofWidth;
      other.Label       label9;
      CountSpinner      _inputBundle;
      CountSpinner      _inputWaste;
      FeetInchesSpinner _inputRafterLength;
      other.Label       label6;
      System.ComponentModel.IContainer components;
      #endregion

      /// <summary>
      /// Bounds set here (MinValue 0, MaxValue of double.MaxValue, ZeroAllowed false) are replaced
      /// in Initialize by the FormulaMANS limits for the four roof inputs, the rafter spinner,
      /// bundles and waste.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaMANSUI));
         this.label1 = new System.Windows.Forms.Label();
         this._inputLowerRoofLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
         this.label2 = new System.Windows.Forms.Label();
         this.label3 = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this._inputName = new System.Windows.Forms.TextBox();
         this.label7 = new System.Windows.Forms.Label();
         this._inputBundle = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
         this.label8 = new System.Windows.Forms.Label();
         this._inputLowerRoofWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
         this._inputRafterLength = new Core.UI.FeetInchesSpinner();
         this._inputUpperRoofLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
         this._inputUpperRoofWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
         this.label9 = new System.Windows.Forms.Label();
         this._inputWaste = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
         this.label6 = new System.Windows.Forms.Label();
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
         this._lowerPanel.Controls.Add(this.label6);
         this._lowerPanel.Controls.Add(this.label9);
         this._lowerPanel.Controls.Add(this._inputUpperRoofWidth);
         this._lowerPanel.Controls.Add(this._inputUpperRoofLength);
         this._lowerPanel.Controls.Add(this._inputRafterLength);
         this._lowerPanel.Controls.Add(this._inputLowerRoofWidth);
         this._lowerPanel.Controls.Add(this._inputName);
         this._lowerPanel.Controls.Add(this._inputLowerRoofLength);
         this._lowerPanel.Controls.Add(this.label5);
         this._lowerPanel.Controls.Add(this.label3);
         this._lowerPanel.Controls.Add(this.label2);
         this._lowerPanel.Controls.Add(this.label1);
         this._lowerPanel.Controls.Add(this._inputBundle);
         this._lowerPanel.Controls.Add(this._inputWaste);
         this._lowerPanel.Controls.Add(this.label7);
         this._lowerPanel.Controls.Add(this.label8);
         this._lowerPanel.Location = new System.Drawing.Point(12, 264);
         this._lowerPanel.Name = "_lowerPanel";
         this._lowerPanel.Size = new System.Drawing.Size(512, 152);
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
         this._statusBar.Location = new System.Drawing.Point(12, 424);
         this._statusBar.Name = "_statusBar";
         this._statusBar.TabIndex = 2;
         // 
         // _infoButton
         // 
         this._infoButton.Name = "_infoButton";
         this._infoButton.TabIndex = 3;
         // 
         // label1
         // 
         this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label1.Location = new System.Drawing.Point(160, 13);
         this.label1.Name = "label1";
         this.label1.Size = new System.Drawing.Size(42, 20);
         this.label1.TabIndex = 1;
         this.label1.Text = "Name:";
         this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _inputLowerRoofLength
         // 
         this._inputLowerRoofLength.Expression = "";
         this._inputLowerRoofLength.Location = new System.Drawing.Point(115, 41);
         this._inputLowerRoofLength.MaxValue = 1.7976931348623157E+308;
         this._inputLowerRoofLength.MinValue = 0;
         this._inputLowerRoofLength.Name = "_inputLowerRoofLength";
         this._inputLowerRoofLength.Size = new System.Drawing.Size(72, 20);
         this._inputLowerRoofLength.TabIndex = 1;
         this._inputLowerRoofLength.ZeroAllowed = false;
         this._inputLowerRoofLength.Enter += new System.EventHandler(this._inputLowerRoofLength_Enter);
         this._inputLowerRoofLength.Leave += new System.EventHandler(this._input_Leave);
         // 
         // label2
         // 
         this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label2.Location = new System.Drawing.Point(4, 41);
         this.label2.Name = "label2";
         this.label2.Size = new System.Drawing.Size(108, 20);
         this.label2.TabIndex = 3;
         this.label2.Text = "Roof Length:";
         this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label3
         // 
         this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label3.Location = new System.Drawing.Point(4, 65);
         this.label3.Name = "label3";
         this.label3.Size = new System.Drawing.Size(108, 20);
         this.label3.TabIndex = 5;
         this.label3.Text = "Roof Width:";
         this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // label5
         // 
         this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label5.Location = new System.Drawing.Point(194, 43);
         this.label5.Name = "label5";
         this.label5.Size = new System.Drawing.Size(126, 20);
         this.label5.TabIndex = 9;
         this.label5.Text = "Upper Roof Length:";
         this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _inputName
         // 
         this._inputName.Location = new System.Drawing.Point(205, 13);
         this._inputName.Name = "_inputName";
         this._inputName.TabIndex = 0;
         this._inputName.Text = "";
         this._inputName.Leave += new System.EventHandler(this._input_Leave);
         this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
         // 
         // label7
         // 
         this.label7.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label7.Location = new System.Drawing.Point(194, 90);
         this.label7.Name = "label7";
         this.label7.Size = new System.Drawing.Size(126, 20);
         this.label7.TabIndex = 14;
         this.label7.Text = "Bundles Per Square:";
         this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _inputBundle
         // 
         this._inputBundle.Increment = 1;
         this._inputBundle.Location = new System.Drawing.Point(323, 89);
         this._inputBundle.Name = "_inputBundle";
         this._inputBundle.ShowZero = true;
         this._inputBundle.Size = new System.Drawing.Size(72, 23);
         this._inputBundle.TabIndex = 6;
         this._inputBundle.ZeroAllowed = false;
         this._inputBundle.Enter += new System.EventHandler(this._inputBundle_Enter);
         this._inputBundle.Leave += new System.EventHandler(this._input_Leave);
         // 
         // label8
         // 
         this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label8.Location = new System.Drawing.Point(102, 116);
         this.label8.Name = "label8";
         this.label8.Size = new System.Drawing.Size(218, 20);
         this.label8.TabIndex = 17;
         this.label8.Text = "Anticipated waste percentage:";
         this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _inputLowerRoofWidth
         // 
         this._inputLowerRoofWidth.Expression = "";
         this._inputLowerRoofWidth.Location = new System.Drawing.Point(115, 65);
         this._inputLowerRoofWidth.MaxValue = 1.7976931348623157E+308;
         this._inputLowerRoofWidth.MinValue = 0;
         this._inputLowerRoofWidth.Name = "_inputLowerRoofWidth";
         this._inputLowerRoofWidth.Size = new System.Drawing.Size(72, 20);
         this._inputLowerRoofWidth.TabIndex = 2;
         this._inputLowerRoofWidth.ZeroAllowed = false;
         this._inputLowerRoofWidth.Enter += new System.EventHandler(this._inputLowerRoofWidth_Enter);
         this._inputLowerRoofWidth.Leave += new System.EventHandler(this._input_Leave);
         // 
         // _inputRafterLength
         // 
         this._inputRafterLength.InchesOnly = false;
         this._inputRafterLength.Location = new System.Drawing.Point(115, 89);
         this._inputRafterLength.MaxLength = 10;
         this._inputRafterLength.MaxValue = 100;
         this._inputRafterLength.MinValue = 0;
         this._inputRafterLength.Name = "_inputRafterLength";
         this._inputRafterLength.ResolveToInchesIfTextIsAmbiguous = false;
         this._inputRafterLength.Size = new System.Drawing.Size(72, 23);
         this._inputRafterLength.TabIndex = 3;
         this._inputRafterLength.Value = 0;
         this._inputRafterLength.ZeroAllowed = false;
         this._inputRafterLength.Enter += new System.EventHandler(this._inputRafterLength_Enter);
         this._inputRafterLength.Leave += new System.EventHandler(this._input_Leave);
         // 
         // _inputUpperRoofLength
         // 
         this._inputUpperRoofLength.Expression = "";
         this._inputUpperRoofLength.Location = new System.Drawing.Point(323, 41);
         this._inputUpperRoofLength.MaxValue = 1.7976931348623157E+308;
         this._inputUpperRoofLength.MinValue = 0;
         this._inputUpperRoofLength.Name = "_inputUpperRoofLength";
         this._inputUpperRoofLength.Size = new System.Drawing.Size(72, 20);
         this._inputUpperRoofLength.TabIndex = 4;
         this._inputUpperRoofLength.ZeroAllowed = false;
         this._inputUpperRoofLength.Enter += new System.EventHandler(this._inputUpperRoofLength_Enter);
         this._inputUpperRoofLength.Leave += new System.EventHandler(this._input_Leave);
         // 
         // _inputUpperRoofWidth
         // 
         this._inputUpperRoofWidth.Expression = "";
         this._inputUpperRoofWidth.Location = new System.Drawing.Point(323, 65);
         this._inputUpperRoofWidth.MaxValue = 1.7976931348623157E+308;
         this._inputUpperRoofWidth.MinValue = 0;
         this._inputUpperRoofWidth.Name = "_inputUpperRoofWidth";
         this._inputUpperRoofWidth.Size = new System.Drawing.Size(72, 20);
         this._inputUpperRoofWidth.TabIndex = 5;
         this._inputUpperRoofWidth.ZeroAllowed = false;
         this._inputUpperRoofWidth.Enter += new System.EventHandler(this._inputUpperRoofWidth_Enter);
         this._inputUpperRoofWidth.Leave += new System.EventHandler(this._input_Leave);
         // 
         // label9
         // 
         this.label9.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label9.Location = new System.Drawing.Point(194, 65);
         this.label9.Name = "label9";
         this.label9.Size = new System.Drawing.Size(126, 20);
         this.label9.TabIndex = 24;
         this.label9.Text = "Upper Roof Width:";
         this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // _inputWaste
         // 
         this._inputWaste.Increment = 1;
         this._inputWaste.Location = new System.Drawing.Point(323, 115);
         this._inputWaste.Name = "_inputWaste";
         this._inputWaste.ShowZero = true;
         this._inputWaste.Size = new System.Drawing.Size(72, 23);
         this._inputWaste.TabIndex = 7;
         this._inputWaste.ZeroAllowed = false;
         this._inputWaste.Enter += new System.EventHandler(this._inputWaste_Enter);
         this._inputWaste.Leave += new System.EventHandler(this._input_Leave);
         // 
         // label6
         // 
         this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label6.Location = new System.Drawing.Point(4, 90);
         this.label6.Name = "label6";
         this.label6.Size = new System.Drawing.Size(108, 20);
         this.label6.TabIndex = 36;
         this.label6.Text = "Rafter Length:";
         this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
         // 
         // FormulaMANSUI
         // 
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(536, 471);
         this.Name = "FormulaMANSUI";
         this.Text = "Squares in a Mansard Roof";
         this._upperPanel.ResumeLayout(false);
         this._lowerPanel.ResumeLayout(false);
         this.ResumeLayout(false);

      }

   #region construction
      public FormulaMANSUI() {
         // ReplaceLanguage is called only after InitializeComponent has created the controls.
         InitializeComponent();
         ReplaceLanguage();

      }
   #endregion

   #region access
      public void Initialize(ABSymbolTree3Doc storage) {
         // base.Initialize must run first because it sets _formula, which the cast on the next
         // line reads.
         base.Initialize(new FormulaMANS(storage));
         _formulaMANS = (_formula as FormulaMANS);

         _inputName.Text = _formulaMANS.Alias;

         // Stored lengths are turned into text with FeetToString here, and SaveFormulaVars turns
         // the text back with StringToFeet.
         _inputLowerRoofLength.Text       = SysConvert.FeetToString( _formulaMANS.LowerRoofLength );
         _inputLowerRoofLength.Expression = _formulaMANS.LowerRoofLengthCalc;
         _inputLowerRoofLength.MaxValue   = FormulaMANS.MAX_ROOF_LEN;
         _inputLowerRoofLength.MinValue   = FormulaMANS.MIN_ROOF_LEN;

         _inputLowerRoofWidth.Text        = SysConvert.FeetToString( _formulaMANS.LowerRoofWidth );
         _inputLowerRoofWidth.Expression  = _formulaMANS.LowerRoofWidthCalc;
         _inputLowerRoofWidth.MaxValue    = FormulaMANS.MAX_ROOF_WID;
         _inputLowerRoofWidth.MinValue    = FormulaMANS.MIN_ROOF_WID;

         _inputRafterLength.Increment     = 6;
         _inputRafterLength.MaxValue      = FormulaMANS.MAX_RAFTER_LEN;
         _inputRafterLength.MinValue      = FormulaMANS.MIN_RAFTER_LEN;
         _inputRafterLength.Value         = _formulaMANS.RafterLength;

         _inputUpperRoofLength.Text       = SysConvert.FeetToString( _formulaMANS.UpperRoofLength );
         _inputUpperRoofLength.Expression = _formulaMANS.UpperRoofLengthCalc;
         _inputUpperRoofLength.MaxValue   = FormulaMANS.MAX_ROOF_LEN;
         _inputUpperRoofLength.MinValue   = FormulaMANS.MIN_ROOF_LEN;

         _inputUpperRoofWidth.Text        = SysConvert.FeetToString( _formulaMANS.UpperRoofWidth );
         _inputUpperRoofWidth.Expression  = _formulaMANS.UpperRoofWidthCalc;
         _inputUpperRoofWidth.MaxValue    = FormulaMANS.MAX_ROOF_WID;
         _inputUpperRoofWidth.MinValue    = FormulaMANS.MIN_ROOF_WID;

         // Bundle and Waste are doubles in the formula but ints in the spinners, so the cast
         // truncates: a stored 3.7 shows as 3 and is saved back as 3.0.
         _inputBundle.Value               = (int)_formulaMANS.Bundle;
         _inputBundle.MinValue            = (int)FormulaMANS.MIN_BUN;
         _inputBundle.MaxValue            = (int)FormulaMANS.MAX_BUN;

         _inputWaste.Increment            = 5;
         // Waste is the one count that allows zero; ZeroAllowed is set before Value, which
         // overrides the false from InitializeComponent.
         _inputWaste.ZeroAllowed          = true;
         _inputWaste.Value                = (int)_formulaMANS.Waste;
         _inputWaste.MinValue             = (int)FormulaMANS.MIN_WST;
         _inputWaste.MaxValue             = (int)FormulaMANS.MAX_WST;

         _pictureBox.Lines                = GetLines();     
      }
   #endregion

   #region interface complete
      /// <summary>
      /// Texts are parsed again with StringToFeet rather than taken from a cached number, so
      /// whatever ValidateXpert left in the boxes, swaps included, is what gets stored.
      /// </summary>
      protected override void SaveFormulaVars() {
         _formulaMANS.Alias               = _inputName.Text;

         _formulaMANS.LowerRoofLength     = SysConvert.StringToFeet( _inputLowerRoofLength.Text );
         _formulaMANS.LowerRoofLengthCalc = _inputLowerRoofLength.Expression;

         _formulaMANS.LowerRoofWidth      = SysConvert.StringToFeet( _inputLowerRoofWidth.Text );
         _formulaMANS.LowerRoofWidthCalc  = _inputLowerRoofWidth.Expression;

         _formulaMANS.RafterLength        = _inputRafterLength.Value;

         _formulaMANS.UpperRoofLength     = SysConvert.StringToFeet( _inputUpperRoofLength.Text );
         _formulaMANS.UpperRoofLengthCalc = _inputUpperRoofLength.Expression;

         _formulaMANS.UpperRoofWidth      = SysConvert.StringToFeet( _inputUpperRoofWidth.Text );
         _formulaMANS.UpperRoofWidthCalc  = _inputUpperRoofWidth.Expression;

         _formulaMANS.Bundle              = (double)_inputBundle.Value;
         _formulaMANS.Waste               = (double)_inputWaste.Value;
      }
   #endregion

   #region overrideability methods
      protected override bool ValidateXpert() {
         // Control checks run in tab order and stop at the first failure; the dimension rules
         // below run only once every field has passed.
         if(!ValidateName(_inputName, true) ) {
            return false;
         }
         if(!ValidateCalc(_inputLowerRoofLength, true) ) {
            return false;
         }
         if(!ValidateCalc(_inputLowerRoofWidth, true) ) {
            return false;
         }
         if(!ValidateSpinner(_inputRafterLength, true) ) {
            return false;
         }
         if(!ValidateCalc(_inputUpperRoofLength, true) ) {
            return false;
         }
         if(!ValidateCalc(_inputUpperRoofWidth, true) ) {
            return false;
         }
         if(!ValidateCount(_inputBundle, true) ) {
            return false;
         }
         if(!ValidateCount(_inputWaste, true) ) {
            return false;
         }

         // Widths and lengths are parsed from the current texts; all four comparisons below are
         // strict, so equal values pass.
         double lowerWid  = SysConvert.StringToFeet( _inputLowerRoofWidth.Text );
         double lowerLen  = SysConvert.StringToFeet( _inputLowerRoofLength.Text );
         double upperWid  = SysConvert.StringToFeet( _inputUpperRoofWidth.Text );
         double upperLen  = SysConvert.StringToFeet( _inputUpperRoofLength.Text );
         string temp;

         // lower roof: width has to be smaller than length
         if ( lowerWid > lowerLen ) {
            // On a failed check the two offending texts, and their expressions, are swapped and
            // false is returned, so the dialog stays open with a corrected guess the user must
            // confirm by pressing OK again.
            // Example: lower width 40, lower length 30 becomes width 30, length 40.
            ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MANS_DIM_ERROR);
            temp                    = _inputLowerRoofWidth.Text;
            _inputLowerRoofWidth.Text = _inputLowerRoofLength.Text;
            _inputLowerRoofLength.Text  = temp;
            temp = _inputLowerRoofWidth.Expression;
            _inputLowerRoofWidth.Expression = _inputLowerRoofLength.Expression;
            _inputLowerRoofLength.Expression = temp;
            return false;   

         } else
            // upper roof: width has to be smaller than length
            if ( upperWid > upperLen ) {
               // At most one dimension rule is reported per OK, since the checks form an else-if
               // chain. Example: upper width 30 and upper length 20 swap to width 20 and length
               // 30.
               ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MANS_UPPER_DIM_ERROR);
               temp = _inputUpperRoofWidth.Text;
               _inputUpperRoofWidth.Text = _inputUpperRoofLength.Text;
               _inputUpperRoofLength.Text  = temp;
               temp = _inputUpperRoofWidth.Expression;
               _inputUpperRoofWidth.Expression = _inputUpperRoofLength.Expression;
               _inputUpperRoofLength.Expression = temp;
               return false;
         } else
            // upper roof has to be smanller than lower roof
            if (  upperLen > lowerLen ) {
               // Example: upper length 50 and lower length 40 swap, giving lower length 50. Each
               // swap returns false, so the next OK runs every rule again, including any the swap
               // affects.
               ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MANS_LENGTH_ERROR);
               temp = _inputUpperRoofLength.Text;
               _inputUpperRoofLength.Text = _inputLowerRoofLength.Text;
               _inputLowerRoofLength.Text  = temp;
               temp = _inputUpperRoofLength.Expression;
               _inputUpperRoofLength.Expression = _inputLowerRoofLength.Expression;
               _inputLowerRoofLength.Expression = temp;
               return false;
         } else if ( upperWid > lowerWid ) {
            // Compares widths last. Example: upper width 25 and lower width 20 swap, so the upper
            // width becomes 20 and the lower width 25.
            ShowNoticeMessageBox(RS.PROJCALCFORMULA_UI_MANS_WIDTH_ERROR);
            temp = _inputUpperRoofWidth.Text;
            _inputUpperRoofWidth.Text = _inputLowerRoofWidth.Text;
            _inputLowerRoofWidth.Text  = temp;
            temp = _inputUpperRoofWidth.Expression;
            _inputUpperRoofWidth.Expression = _inputLowerRoofWidth.Expression;
            _inputLowerRoofWidth.Expression = temp;
            return false;
         }

         // Reached only when every control is valid and lower width ≤ lower length, upper width ≤
         // upper length, upper length ≤ lower length and upper width ≤ lower width.
         return true;
      }
      #endregion

   #region privates
      /// <summary>
      /// Builds the five LineData entries the picture box selects by LineIndex. Entries 0, 1, 3 and
      /// 4 take six points each and entry 2 takes two; their order follows the Enter handlers:
      /// lower length, lower width, rafter, upper length, upper width.
      /// </summary>
      LineData[] GetLines() {
         LineData[] lines = new LineData[5];
         lines[0] = new LineData( new Point( 224, 169 ), new Point( 321, 121), new Point( 299, 113 ), new Point( 328, 122 ), new Point( 200, 163 ), new Point( 231, 172 ) );
         lines[1] = new LineData( new Point(  76, 140 ), new Point( 171, 172), new Point(  97, 129 ), new Point(  70, 142 ), new Point( 192, 163 ), new Point( 165, 176 ) );
         lines[2] = new LineData( new Point( 145, 141 ), new Point( 159,  94) );
         lines[3] = new LineData( new Point( 131,  64 ), new Point( 204,  27), new Point( 130,  58 ), new Point( 130,  76 ), new Point( 205,  22 ), new Point( 205,  40 ) );
         lines[4] = new LineData( new Point( 206,  27 ), new Point( 263,  46), new Point( 264,  41 ), new Point( 264,  60 ), new Point( 205,  22 ), new Point( 205,  40 ) );
         return lines;
      }
      #endregion

   #region event handler
      /// <summary>
      /// Shared Leave handler for every input. It sets LineIndex to -1, which matches no entry of
      /// the GetLines array.
      /// </summary>
      private void _input_Leave(object sender, EventArgs e) {
         _statusBar.Text = "";
         _pictureBox.LineIndex = -1;
      }

      private void _inputName_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_NAME;
      }

      /// <summary>
      /// Each dimension Enter handler pairs a status text with its GetLines index; adding a field
      /// with a picture line means adding both a handler and an array entry.
      /// </summary>
      private void _inputLowerRoofLength_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_LOWER_LENGTH;
         _pictureBox.LineIndex = 0;
      }
      private void _inputLowerRoofWidth_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_LOWER_WIDTH;
         _pictureBox.LineIndex = 1;
      }
      private void _inputRafterLength_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_RAFTER_LENGTH;
         _pictureBox.LineIndex = 2;
      }
      private void _inputUpperRoofLength_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_UPPER_LENGTH;
         _pictureBox.LineIndex = 3;
      }
      private void _inputUpperRoofWidth_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_UPPER_WIDTH;
         _pictureBox.LineIndex = 4;
      }
      /// <summary>
      /// The Bundle and Waste handlers set only the status text, so LineIndex keeps the -1 left by
      /// the previous field's Leave and no line is selected.
      /// </summary>
      private void _inputBundle_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_BUNDLE;
      }

      private void _inputWaste_Enter(object sender, EventArgs e) {
         _statusBar.Text = RS.PROJCALCFORMULA_UI_MANS_WASTE;
      }

      #endregion

   }
}
