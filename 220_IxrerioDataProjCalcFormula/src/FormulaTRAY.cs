/*
 * Computes one number for a tray ceiling. It takes the outer length-by-width area, removes the
 * recessed opening, and then adds back a top area and a band around the sides. The constructor
 * either reloads all inputs from storage, when a stored alias exists, or sets every length and
 * width to MIN_LEN and the height to MIN_HI. SetFormulaVars saves the same tags. Calculate picks
 * between two side shapes by comparing the ceiling size to the recessed size, and it does not
 * round its result.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
	public class FormulaTRAY : BaseFormula {
		private const string FORMULA_NAME = "TRAY";
		private const string TAG_LENGTH = "LEN";
		private const string TAG_WIDTH = "WID";
		private const string TAG_LENGTH_CALC = "LENCalc";
		private const string TAG_WIDTH_CALC = "WIDCalc";
		private const string TAG_RECESSED_LENGTH = "TLEN";
		private const string TAG_RECESSED_WIDTH = "TWIN";
		private const string TAG_RECESSED_HEIGHT = "THI";
		private const string TAG_CEILING_LENGTH = "CLEN";
		private const string TAG_CEILING_WIDTH = "CWID";
		/// <summary>
		/// MIN_LEN and MAX_LEN bound every length and width input, and MIN_HI and MAX_HI bound only
		/// the recessed height. FormulaTRAYProperties reads all four.
		/// </summary>
		public static double MIN_LEN = BaseFormula.ConvertToFeet(2,0);
		public static double MAX_LEN = BaseFormula.ConvertToFeet(100,0);
		public static double MIN_HI = BaseFormula.ConvertToFeet(0,1);
		public static double MAX_HI = BaseFormula.ConvertToFeet(999,0);
		private double _length;
		private double _width;
		private String _widthCalc = "";
		private double _recessedLength;
		private double _recessedWidth;
		private double _recessedHeight;
		private double _ceilingLength;
		private double _ceilingWidth;
		
		public FormulaTRAY(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
			Object o1 = GetVar(TAG_ALIAS);
			// DfltName keeps the resource name, while Alias may be overwritten below from storage.
			DfltName = Alias = RS.PCF_TRAY;			
			if (o1 != null) {
				Alias = (String)GetVar(TAG_ALIAS);
				Length = (double)GetMeasurementVar(TAG_LENGTH);
				LengthCalc = (String)GetVar(TAG_LENGTH_CALC);
				Width = (double)GetMeasurementVar(TAG_WIDTH);
				WidthCalc = (String)GetVar(TAG_WIDTH_CALC);
				RecessedLength = (double)GetMeasurementVar(TAG_RECESSED_LENGTH);
				RecessedWidth = (double)GetMeasurementVar(TAG_RECESSED_WIDTH);
				RecessedHeight = (double)GetMeasurementVar(TAG_RECESSED_HEIGHT);
				CeilingLength = (double)GetMeasurementVar(TAG_CEILING_LENGTH);
				CeilingWidth = (double)GetMeasurementVar(TAG_CEILING_WIDTH);
			} else {
				// With every size at MIN_LEN, the ceiling and recessed sizes start equal.
				Length = MIN_LEN;
				Width = MIN_LEN;
				RecessedLength = MIN_LEN;
				RecessedWidth = MIN_LEN;
				RecessedHeight = MIN_HI;
				CeilingLength = MIN_LEN;
				CeilingWidth = MIN_LEN;
			}
		}
		protected override void SetFormulaVars() {
			SetVar(TAG_LENGTH, Length);
			SetVar(TAG_LENGTH_CALC, LengthCalc is null ? "" : LengthCalc);
			SetVar(TAG_WIDTH, Width);
			SetVar(TAG_WIDTH_CALC, WidthCalc is null ? "" : WidthCalc);
			SetVar(TAG_RECESSED_LENGTH, RecessedLength);
			SetVar(TAG_RECESSED_WIDTH, RecessedWidth);
			SetVar(TAG_RECESSED_HEIGHT, RecessedHeight);
			SetVar(TAG_CEILING_LENGTH, CeilingLength);
			SetVar(TAG_CEILING_WIDTH, CeilingWidth);
		}
		public override double Calculate() {
			double baseAmt = Length * Width;
			double openingAmt = RecessedLength * RecessedWidth;
			// Example: Length 20 and Width 15 with a 10 by 8 recess give 300 - 80 = 220.
			double firstAmt = baseAmt - openingAmt;
			double secondAmt;
			double thirdAmt;
			// This branch is taken when SysMath.CompareDoubles returns a negative result for
			// either the length pair or the width pair, that is, when the ceiling is smaller than
			// the recess in at least one direction.
			if ((SysMath.CompareDoubles(CeilingLength, RecessedLength) < 0) || (SysMath.CompareDoubles(CeilingWidth, RecessedWidth) < 0)) {
				secondAmt = CeilingLength * CeilingWidth;
				double avgLength = (RecessedLength + CeilingLength)/2;
				double avgWidth = (RecessedWidth + CeilingWidth)/2;
				double height = RecessedHeight;
				// The sides are treated as sloping, using the average of the recessed and ceiling
				// sizes. Example: a ceiling of 8 by 6 over a 10 by 8 recess with height 1 gives 48
				// on top and 2*(9 + 7)*1 = 32 on the sides, so the total is 300.
				thirdAmt = 2 * ((avgLength + avgWidth) * height);
			} else {
				// The sides are treated as straight, using the recessed size. Example: the same 10
				// by 8 recess with height 1 gives 80 on top and 2*18*1 = 36 on the sides, so the
				// total is 336.
				secondAmt = RecessedLength * RecessedWidth;
				thirdAmt = 2 * (RecessedLength + RecessedWidth) * RecessedHeight;
			}
			// Unlike the other formulas, this Answer is not passed through Math.Ceiling.
			Answer = firstAmt + secondAmt + thirdAmt;
			return Answer;
		}
		public double Length {
			get { return _length; }
			set { _length = value; }
		}
		public double Width {
			get { return _width; }
			set { _width = value; }
		}
		public String WidthCalc {
			get { return _widthCalc; }
			set { _widthCalc = value; }
		}
		public double RecessedLength {
			get { return _recessedLength; }
			set { _recessedLength = value; }
		}
		public double RecessedWidth {
			get { return _recessedWidth; }
			set { _recessedWidth = value; }
		}
		public double RecessedHeight {
			get { return _recessedHeight; }
			set { _recessedHeight = value; }
		}
		public double CeilingLength {
			get { return _ceilingLength; }
			set { _ceilingLength = value; }
		}
		public double CeilingWidth {
			get { return _ceilingWidth; }
			set { _ceilingWidth = value; }
		}
		public override FormulaType FormulaType {
			get { return FormulaType.Tray; }
		}
	}
}
