/*
 * Edits one FormulaSTN record in a dialog. Initialize wraps the given storage in a new FormulaSTN,
 * passes it to the base class, then loads its values and limits into the controls built by
 * InitializeComponent. SaveFormulaVars copies the control values back, and ValidateXpert checks
 * the inputs one at a time and stops at the first failure. Each input's Enter handler shows a help
 * string in the status bar, and three of them also highlight a dimension line in the picture. The
 * shared Leave handler clears both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.UI.ProjCalcFormulaBase;
using Ixrerio.Data.Res;

using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.ProjCalcFormula
{
	public partial class FormulaSTNUI : BaseFormulaUI
	{
		/// <summary>
		/// The same object as the base class's _formula, cast to its concrete type. It is set only
		/// in Initialize, which must run before SaveFormulaVars uses it.
		/// </summary>
		Ixrerio.Data.ProjCalcFormula.FormulaSTN	_formulaSTN;		// <- BaseFormulaUI._formula

		// --- strings ------------------------------------------------------
		static string[]		LIST_ITEMS =		new string[10]{	"0\"", "2\"", "4\"", "6\"", "8\"", "10\"", "12\"", "16\"", "19.2\"", "24\"" };

		/// <summary>
		/// The widths use LIST_ITEMS 0 to 5 (0" through 10"). The centers on the next line use
		/// index 0 and 6 to 9 (0", 12", 16", 19.2", 24").
		/// </summary>
		string[]			_studWidthList =	new string[6]{	LIST_ITEMS[0], LIST_ITEMS[1], LIST_ITEMS[2], LIST_ITEMS[3], LIST_ITEMS[4], LIST_ITEMS[5] };
		string[]			_studCenterList =	new string[5]{	LIST_ITEMS[0], LIST_ITEMS[6], LIST_ITEMS[7], LIST_ITEMS[8], LIST_ITEMS[9] };
		// --- construction -------------------------------------------------
		public FormulaSTNUI()
		{
			InitializeComponent();
			ReplaceLanguage();
		}
		public void Initialize( Core.Sys.ABSymbolTree3Doc storage )
		{
			// _formula is read right after base.Initialize, so the cast must follow that call.
			base.Initialize( new Ixrerio.Data.ProjCalcFormula.FormulaSTN( storage ) );
			_formulaSTN = (Ixrerio.Data.ProjCalcFormula.FormulaSTN)_formula;

			_inputName.Text =					_formulaSTN.Alias;
			_inputWallLength.Text =				SysConvert.FeetToString( _formulaSTN.WallLength );
			_inputWallLength.Expression =		_formulaSTN.WallLengthCalc;
			_inputWallLength.MaxValue =			Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_WALL_LEN;
			_inputWallLength.MinValue =			Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_WALL_LEN;
			// Overrides the designer's false, so a corner count of zero is accepted.
			_inputCornerCount.ZeroAllowed =		true;
			_inputCornerCount.Value =			(int)_formulaSTN.CornerCount;
			_inputCornerCount.MinValue =		(int)Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_CORNER_CNT;
			_inputCornerCount.MaxValue =		(int)Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_CORNER_CNT;
			_inputStudWidth.Items.AddRange(		_studWidthList );
			// A DropDownList keeps SelectedItem only when the value is one of its items. That is
			// why the items are added on the line before.
			_inputStudWidth.SelectedItem =		GetStringFromDouble( _formulaSTN.StudWidth, LIST_ITEMS );

			_inputStudLength.Increment =		24;
			_inputStudLength.Decrement =		24;
			_inputStudLength.MaxValue =			Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_STUD_LEN;
			_inputStudLength.MinValue =			Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_STUD_LEN;
			_inputStudLength.Value =			_formulaSTN.StudLength;

			_inputStudCenter.Items.AddRange(	_studCenterList );
			_inputStudCenter.SelectedItem =		GetStringFromDouble( _formulaSTN.StudCenter, LIST_ITEMS );
			_inputTopPlateCount.Value =			(int)_formulaSTN.TopPlateCount;
			_inputTopPlateCount.MinValue =		(int)Ixrerio.Data.ProjCalcFormula.FormulaSTN.MIN_TOP_PLATE_CNT;
			_inputTopPlateCount.MaxValue =		(int)Ixrerio.Data.ProjCalcFormula.FormulaSTN.MAX_TOP_PLATE_CNT;

			// With the designer values, the lower panel ends at 264 + 134 = 398, so the status bar
			// top becomes 406. The form then grows to 40 pixels below the status bar.
			_statusBar.Top =					_lowerPanel.Bottom + 8;
			Height =							_statusBar.Bottom + 40;
			
			_pictureBox.Lines =					GetLines();
			_pictureBox.Strings =				GetStrings();
		}
		// --- overrides ----------------------------------------------------
		protected override void SaveFormulaVars()
		{
			_formulaSTN.Alias =					_inputName.Text;
			_formulaSTN.WallLength =			SysConvert.StringToFeet( _inputWallLength.Text );
			_formulaSTN.WallLengthCalc =		_inputWallLength.Expression;
			_formulaSTN.CornerCount =			(double)_inputCornerCount.Value;
			_formulaSTN.StudWidth =				SysConvert.StringToFeet( _inputStudWidth.SelectedItem.ToString() );
			_formulaSTN.StudLength =			_inputStudLength.Value;
			_formulaSTN.StudCenter =			SysConvert.StringToFeet( _inputStudCenter.SelectedItem.ToString() );
			_formulaSTN.TopPlateCount =			(double)_inputTopPlateCount.Value;
		}
		protected override bool ValidateXpert( )
		{
			// The checks run in this order, and the first one that fails returns false without
			// checking the rest.
			if ( !ValidateName( _inputName,			 true ) )		return false;
			if ( !ValidateCalc( _inputWallLength,	 true ) )		return false;
			if ( !ValidateCount( _inputCornerCount,	 true ) )		return false;
			if ( !ValidateDropDown( _inputStudWidth, true ) )		return false;
			if ( !ValidateSpinner( _inputStudLength, true ) )		return false;
			if ( !ValidateDropDown( _inputStudCenter,true ) )		return false;
			if ( !ValidateCount( _inputTopPlateCount,true ) )		return false;

			return true;
		}
		// --- privates -----------------------------------------------------
		private LineData[] GetLines()
		{
			// Each line is a main segment plus two end tics. Index 0 is the horizontal wall
			// length, 1 is the vertical stud length, and 2 is the short stud center span. The
			// Enter handlers select lines by these indices.
			LineData[] 	lines = new LineData[3];

			lines[0] = new LineData( new Point( 348, 204), new Point(103, 204), 
									 new Point(102, 195), new Point(102, 208),		// <- left tic
									 new Point(349, 195), new Point(349, 208));		// <- right tic
			lines[1] = new LineData( new Point(88, 105), new Point(88, 187),
									 new Point(84, 104), new Point(97, 104),		// <- top tic
									 new Point(84, 188), new Point(97, 188));		// <- bottom tic
			lines[2] = new LineData( new Point(213, 80), new Point(231, 80),
									 new Point(212, 76), new Point(212, 102),		// <- left tic
									 new Point(232, 76), new Point(232, 102));		// <- right tic
			return lines;
		}
		private StringData[] GetStrings()
		{
			StringData[] 	strings = new StringData[1];
			// One label for the top plates, right-aligned (Far) inside an 86 by 34 pixel box at
			// (4, 50).
			strings[0] = new StringData(		new RectangleF( 4, 50, 86, 34),					// <- client RECT (pixels)
												RS.PROJCALCFORMULA_UI_STB_TOP_PLATES, 8.25f, StringAlignment.Far);
			return strings;
		}
		private void _input_Leave( object sender, System.EventArgs e )
		{
			_statusBar.Text =		"";
			// -1 matches none of the three indices from GetLines, so no line stays highlighted.
			_pictureBox.LineIndex =	-1;
		}
		private void _inputName_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_NAME;
		}
		private void _inputWallLength_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_WALL_LENGTH;
			_pictureBox.LineIndex = 0;
		}
		private void _inputCornerCount_Enter( object sender, System.EventArgs e )
		{
			// The highlight is left unchanged here, because the previous control's Leave has
			// already cleared it.
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_CORNER_COUNT;
		}
		private void _inputStudWidth_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_STUD_WIDTH;
		}
		private void _inputStudLength_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_STUD_LENGTH;
			_pictureBox.LineIndex = 1;
		}
		private void _inputStudCenter_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_STUD_CENTER_WIDTH;
			_pictureBox.LineIndex =	2;
		}
		private void _inputTopPlateCount_Enter( object sender, System.EventArgs e )
		{
			_statusBar.Text =		RS.PROJCALCFORMULA_UI_STN_PLATE_COUNT;
		}
	}
}
