/*
 * A Windows Forms dialog for editing a joist-system formula: it builds a FormulaJSTLF from a
 * symbol-tree document, shows its name, length, width, joist spacing and span count in input
 * controls, and writes the edited values back. Initialize must be called after the constructor; it
 * creates the formula through the base class, fills the controls, sizes the form and hands
 * dimension lines and a title to the picture. ValidateXpert and SaveFormulaVars override
 * base-class hooks. Enter handlers put a hint in the status bar and highlight the matching picture
 * line, and Leave handlers clear both.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Core.UI;
using Core.Sys;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.Res;
using Ixrerio.UI.ProjCalcFormulaBase;


namespace Ixrerio.UI.ProjCalcFormula
{


	public class FormulaJSTLFUI : BaseFormulaUI
	{
		private FormulaJSTLF _formulaJSTLF;

		/// <summary>
		/// Inch labels used as the lookup table when the stored joist spacing is turned back into
		/// text, and as the source of the dropdown entries.
		/// </summary>
		private static string[] LIST_ITEMS       = new string[] { "0\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };
 
		/// <summary>
		/// Only indices 0, 5, 6, 7 and 8 are offered: 0", 12", 16", 19.2" and 24". The combo box is
		/// a DropDownList, so no other spacing can be typed in.
		/// </summary>
		private string[] _centerList             = new string[] { LIST_ITEMS[0], LIST_ITEMS[5], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8] };

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label5;
		
		private System.Windows.Forms.TextBox _inputName;
		private Ixrerio.UI.ProjCalcFormulaBase.CountSpinner _inputCount;
		private System.Windows.Forms.ComboBox _inputJoistCenter;
		private System.Windows.Forms.Label label8;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputLength;
		private Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp _inputWidth;
		private System.Windows.Forms.Label label4;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region ' Windows Form Designer generated code '

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FormulaJSTLFUI));
			this._inputName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this._inputCount = new Ixrerio.UI.ProjCalcFormulaBase.CountSpinner(this.components);
			this._inputLength = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this._inputJoistCenter = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this._inputWidth = new Ixrerio.UI.ProjCalcFormulaBase.CalcPopUp();
			this.label4 = new System.Windows.Forms.Label();
			this._upperPanel.SuspendLayout();
			this._lowerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pictureBox
			// 
			((System.Windows.Forms.PictureBox)(this._pictureBox)).Image = ((System.Drawing.Image)(resources.GetObject("_pictureBox.Image")));
			((System.Windows.Forms.Control)(this._pictureBox)).Name = "_pictureBox";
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
			// _upperPanel
			// 
			this._upperPanel.Location = new System.Drawing.Point(12, 8);
			this._upperPanel.Name = "_upperPanel";
			this._upperPanel.TabIndex = 1;
			// 
			// _lowerPanel
			// 
			this._lowerPanel.Controls.Add(this.label4);
			this._lowerPanel.Controls.Add(this._inputWidth);
			this._lowerPanel.Controls.Add(this.label8);
			this._lowerPanel.Controls.Add(this._inputJoistCenter);
			this._lowerPanel.Controls.Add(this._inputLength);
			this._lowerPanel.Controls.Add(this._inputName);
			this._lowerPanel.Controls.Add(this._inputCount);
			this._lowerPanel.Controls.Add(this.label5);
			this._lowerPanel.Controls.Add(this.label2);
			this._lowerPanel.Controls.Add(this.label1);
			this._lowerPanel.Location = new System.Drawing.Point(12, 264);
			this._lowerPanel.Name = "_lowerPanel";
			this._lowerPanel.Size = new System.Drawing.Size(512, 104);
			this._lowerPanel.TabIndex = 0;
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(12, 376);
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
			this._inputName.Location = new System.Drawing.Point(203, 12);
			this._inputName.Name = "_inputName";
			this._inputName.Size = new System.Drawing.Size(104, 20);
			this._inputName.TabIndex = 0;
			this._inputName.Text = "";
			this._inputName.Leave += new System.EventHandler(this._input_Leave);
			this._inputName.Enter += new System.EventHandler(this._inputName_Enter);
			// 
			// label1
			// 
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Location = new System.Drawing.Point(142, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(58, 20);
			this.label1.TabIndex = 1;
			this.label1.Text = "Name:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Location = new System.Drawing.Point(18, 42);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 20);
			this.label2.TabIndex = 3;
			this.label2.Text = "System Length:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label5
			// 
			this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label5.Location = new System.Drawing.Point(208, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 20);
			this.label5.TabIndex = 8;
			this.label5.Text = "Spans:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputCount
			// 
			this._inputCount.Increment = 1;
			((System.Windows.Forms.Control)(this._inputCount)).Location = new System.Drawing.Point(308, 68);
			((System.Windows.Forms.Control)(this._inputCount)).Name = "_inputCount";
			this._inputCount.ShowZero = true;
			this._inputCount.Size = new System.Drawing.Size(78, 23);
			((System.Windows.Forms.Control)(this._inputCount)).TabIndex = 4;
			this._inputCount.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputCount)).Enter += new System.EventHandler(this._inputCount_Enter);
			((System.Windows.Forms.Control)(this._inputCount)).Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputLength
			// 
			this._inputLength.Expression = "";
			((System.Windows.Forms.Control)(this._inputLength)).Location = new System.Drawing.Point(125, 42);
			this._inputLength.MaxValue = System.Double.MaxValue;
			this._inputLength.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputLength)).Name = "_inputLength";
			((System.Windows.Forms.Control)(this._inputLength)).Size = new System.Drawing.Size(78, 20);
			((System.Windows.Forms.Control)(this._inputLength)).TabIndex = 1;
			this._inputLength.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputLength)).Enter += new System.EventHandler(this._inputLength_Enter);
			((System.Windows.Forms.Control)(this._inputLength)).Leave += new System.EventHandler(this._input_Leave);
			// 
			// _inputJoistCenter
			// 
			this._inputJoistCenter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._inputJoistCenter.Location = new System.Drawing.Point(308, 42);
			this._inputJoistCenter.Name = "_inputJoistCenter";
			this._inputJoistCenter.Size = new System.Drawing.Size(78, 21);
			this._inputJoistCenter.TabIndex = 3;
			this._inputJoistCenter.Leave += new System.EventHandler(this._input_Leave);
			this._inputJoistCenter.Enter += new System.EventHandler(this._inputJoistCenter_Enter);
			// 
			// label8
			// 
			this.label8.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label8.Location = new System.Drawing.Point(208, 42);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(96, 20);
			this.label8.TabIndex = 14;
			this.label8.Text = "Joist Centers:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// _inputWidth
			// 
			this._inputWidth.Expression = "";
			((System.Windows.Forms.Control)(this._inputWidth)).Location = new System.Drawing.Point(125, 68);
			this._inputWidth.MaxValue = System.Double.MaxValue;
			this._inputWidth.MinValue = 0;
			((System.Windows.Forms.Control)(this._inputWidth)).Name = "_inputWidth";
			((System.Windows.Forms.Control)(this._inputWidth)).Size = new System.Drawing.Size(78, 20);
			((System.Windows.Forms.Control)(this._inputWidth)).TabIndex = 2;
			this._inputWidth.ZeroAllowed = false;
			((System.Windows.Forms.Control)(this._inputWidth)).Enter += new System.EventHandler(this._inputWidth_Enter);
			((System.Windows.Forms.Control)(this._inputWidth)).Leave += new System.EventHandler(this._input_Leave);
			// 
			// label4
			// 
			this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label4.Location = new System.Drawing.Point(18, 68);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(104, 20);
			this.label4.TabIndex = 17;
			this.label4.Text = "System Width:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// FormulaJSTLFUI
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(536, 423);
			this.Name = "FormulaJSTLFUI";
			this.Text = "Lineal Feet in a Joist System";
			this.Leave += new System.EventHandler(this._input_Leave);
			this._upperPanel.ResumeLayout(false);
			this._lowerPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		public FormulaJSTLFUI() : base()
		{
			InitializeComponent();
			base.ReplaceLanguage();
		}

		/// <summary>
		/// Each call adds the spacing items and the info-button Click handler again, so it is meant
		/// to run once per dialog.
		/// </summary>
		public void Initialize( ABSymbolTree3Doc storage )
		{
			base.Initialize( new FormulaJSTLF( storage ) );
			// base.Initialize stores the new formula in _formula. The cast keeps a typed reference
			// for reading and saving the joist fields.
			_formulaJSTLF = _formula as FormulaJSTLF;
			
			_inputName.Text                 = _formulaJSTLF.Alias;
			_inputLength.Text               = SysConvert.FeetToString( _formulaJSTLF.Length );
			_inputLength.Expression         = _formulaJSTLF.LengthCalc;
			_inputLength.MaxValue           = FormulaJSTLF.MAX_LEN;
			_inputLength.MinValue           = FormulaJSTLF.MIN_LEN;
			_inputWidth.Text                = SysConvert.FeetToString( _formulaJSTLF.Width );
			_inputWidth.Expression          = _formulaJSTLF.WidthCalc;
			_inputWidth.MaxValue            = FormulaJSTLF.MAX_WID;
			_inputWidth.MinValue            = FormulaJSTLF.MIN_WID;
	
			_inputJoistCenter.Items.AddRange( _centerList );
			// The stored spacing is turned into its label from LIST_ITEMS so it can be found among
			// the dropdown entries.
			_inputJoistCenter.SelectedItem  = GetStringFromDouble( _formulaJSTLF.JoistCenter, LIST_ITEMS );

			_inputCount.Value               = (int) _formulaJSTLF.Count;
			_inputCount.MinValue            = (int) FormulaJSTLF.MIN_CNT;
			_inputCount.MaxValue            = (int) FormulaJSTLF.MAX_CNT;

			_infoButton.Visible             = true;
			_infoButton.Click              += new EventHandler( _infoButton_Click );

			// Places the status bar 8 pixels below the lower panel and the form 40 below that. For
			// example, panel top 264 plus height 104 gives 368, so the bar sits at 376, matching
			// the designer layout.
			_statusBar.Top                  = _lowerPanel.Bottom + 8;
			Height                          = _statusBar.Bottom + 40;

			// Line indices here match the LineIndex values set by the Enter handlers: 0 for length
			// and 1 for width.
			_pictureBox.Lines               = GetLines();
			_pictureBox.Strings             = GetStrings();
		}


		protected override void SaveFormulaVars()
		{
			_formulaJSTLF.Alias        = _inputName.Text;
			_formulaJSTLF.Length       = SysConvert.StringToFeet( _inputLength.Text );
			_formulaJSTLF.LengthCalc   = _inputLength.Expression;
			_formulaJSTLF.Width        = SysConvert.StringToFeet( _inputWidth.Text );
			_formulaJSTLF.WidthCalc    = _inputWidth.Expression;
			// The selected label, such as 16", goes through the same feet parser as the length and
			// width texts.
			_formulaJSTLF.JoistCenter  = SysConvert.StringToFeet( _inputJoistCenter.SelectedItem.ToString() );
			_formulaJSTLF.Count        = _inputCount.Value;
		}

		/// <summary>
		/// Checks run in this order and stop at the first failure, so later fields are not checked
		/// until earlier ones pass.
		/// </summary>
		protected override bool ValidateXpert()
		{
			if( !ValidateName(
				_inputName,
				true ) ) return false;
			if( !ValidateCalc(
				_inputLength,
				true ) ) return false;
			if( !ValidateCalc(
				_inputWidth,
				true ) ) return false;
			if( !ValidateCount(
				_inputCount,
				true ) ) return false;
			if( !ValidateDropDown(
				_inputJoistCenter,
				true ) ) return false;
			// A width greater than the length is rejected; equal values pass. The two texts
			// and their expressions are then swapped so the larger value sits in Length, and the
			// user must confirm again.
			if( SysConvert.StringToFeet(
				_inputWidth.Text ) > SysConvert.StringToFeet(
					_inputLength.Text ) )
			{
				ShowNoticeMessageBox( RS.PROJCALCFORMULA_UI_JSTLF_ERROR );
				string tempString      = _inputWidth.Text;
				_inputWidth.Text       = _inputLength.Text;
				_inputLength.Text      = tempString;
				string tempExpression  = _inputWidth.Expression;
				_inputWidth.Expression = _inputLength.Expression;
				_inputLength.Expression = tempExpression;
				return false;
			}
			return true;
		}


		private LineData[] GetLines()
		{
			// Each LineData takes six points. Entry 0 is drawn for length and entry 1 for width.
			LineData[] lines = new LineData[ 2 ];

			/*
			// LENGTH
			*/

			lines[ 0 ] = new LineData(
				new Point( 363, 104 ),
				new Point( 301, 197 ),
				new Point( 283, 197 ),
				new Point( 304, 199 ),
				new Point( 350, 101 ),
				new Point( 368, 103 ) );

			lines[ 1 ] = new LineData(
				new Point( 32, 177 ),
				new Point( 268, 210 ),
				new Point( 40, 170 ),
				new Point( 27, 180 ),
				new Point( 275, 201 ),
				new Point( 265, 214 ) );

			return lines;
		}

		private StringData[] GetStrings()
		{
			StringData[] str         = new StringData[ 1 ];

			/*
			// TITLE
			*/

			str[ 0 ]                 = new StringData(
				new RectangleF( 13f, 17f, 130f, 34f ),
				RS.PROJCALCFORMULA_UI_JSTBF_JOIST_SYS,
				8.25f,
				StringAlignment.Near );

			return str;
		}


		/// <summary>
		/// A LineIndex of -1 highlights no line, so leaving any input clears both the hint and the
		/// highlight.
		/// </summary>
		private void _input_Leave( object sender, EventArgs e )
		{
			_statusBar.Text        = "";
			_pictureBox.LineIndex  = -1;
		}

		private void _inputName_Enter( object sender, EventArgs e )
		{
			_statusBar.Text        = RS.PROJCALCFORMULA_UI_NAME;
		}

		private void _inputLength_Enter( object sender, EventArgs e )
		{
			_statusBar.Text        = RS.PROJCALCFORMULA_UI_JSTLF_LENGTH;
			_pictureBox.LineIndex  = 0;
		}

		private void _inputWidth_Enter( object sender, EventArgs e )
		{
			_statusBar.Text        = RS.PROJCALCFORMULA_UI_JSTLF_WIDTH;
			_pictureBox.LineIndex  = 1;
		}

		private void _inputCount_Enter( object sender, EventArgs e )
		{
			_statusBar.Text        = RS.PROJCALCFORMULA_UI_JSTLF_COUNT;
		}

		private void _inputJoistCenter_Enter( object sender, EventArgs e )
		{
			_statusBar.Text        = RS.PROJCALCFORMULA_UI_JSTLF_CENTER;
		}

		private void _infoButton_Click( object sender, EventArgs e )
		{
			// The using block disposes the info window once the modal dialog closes.
			using( InfoWindow info = new InfoWindow() )
			{
				info.Initialize( 6 );
				info.Message = RS.PROJCALCFORMULA_UI_JSTLF_INFO;
				info.ShowDialog( this );
			}
		}

	}


}
