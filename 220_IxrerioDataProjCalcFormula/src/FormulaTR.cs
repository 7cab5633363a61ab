/*
 * Computes one number for a truss layout. It counts truss positions along the length at the given
 * spacing and multiplies that count by the width, rounding up. The constructor either reloads
 * length, width, their calc strings and spacing from storage, when a stored alias exists, or seeds
 * them from the MIN_ constants. SetFormulaVars saves the same five tags, turning null calc strings
 * into empty strings. Calculate returns 0 for zero spacing.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
	public class FormulaTR : BaseFormula {
		private const string FORMULA_NAME = "TR";
		private const string TAG_LENGTH = "LEN";
		private const string TAG_LENGTH_CALC = "LENCalc";
		private const string TAG_WIDTH = "WID";
		private const string TAG_WIDTH_CALC = "WIDCalc";
		private const string TAG_JOIST_CENTER = "CTR";

		public static double MIN_LEN = BaseFormula.ConvertToFeet(2, 0);
		public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
		public static double MIN_WID = BaseFormula.ConvertToFeet(1, 0);
		public static double MAX_WID = BaseFormula.ConvertToFeet(10000, 0);
		public static double MIN_JOIST_CENTER = BaseFormula.ConvertToFeet(0, 12);
		private double _length;
		private String _widthCalc = "";
		private double _width;
		private double _trussCenter;
		/// <summary>
		/// DfltName always stays the resource name. Alias is replaced only when storage holds one.
		/// </summary>
		public FormulaTR(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
			Object o1 = GetVar(TAG_ALIAS);
			DfltName = Alias = RS.PCF_TRS_SYS;
			if (o1 != null) {
				Alias = (String)GetVar(TAG_ALIAS);
				Length = (double)GetMeasurementVar(TAG_LENGTH);
				LengthCalc = (String)GetVar(TAG_LENGTH_CALC);
				Width = (double)GetMeasurementVar(TAG_WIDTH);
				WidthCalc = (String)GetMeasurementVar(TAG_WIDTH_CALC);
				TrussCenter = (double)GetMeasurementVar(TAG_JOIST_CENTER);
			} else {
				// The calc strings are not set on this path, so WidthCalc keeps its field
				// initializer value of an empty string.
				Length = MIN_LEN;
				Width = MIN_WID;
				TrussCenter = MIN_JOIST_CENTER;
			}
		}
		protected override void SetFormulaVars() {
			SetVar(TAG_LENGTH, Length);
			SetVar(TAG_LENGTH_CALC, LengthCalc is null ? "" : LengthCalc);
			SetVar(TAG_WIDTH, Width);
			SetVar(TAG_WIDTH_CALC, WidthCalc is null ? "" : WidthCalc);
			SetVar(TAG_JOIST_CENTER, TrussCenter);
		}
		public override double Calculate() {
			// This guard avoids dividing Length by zero. It returns 0 without assigning Answer.
			if (TrussCenter == 0) {
				return 0;
			}
			// The count is the rounded-up number of spacings plus one for the starting position.
			// Example: Length 21 and TrussCenter 2 give ceil(10.5) + 1 = 12.
			double jlen = (TrussCenter != 0) ? Math.Ceiling(Length/TrussCenter) + 1 : 1;
			// Continuing the example with Width 15: ceil(15*12) = 180.
			Answer = Math.Ceiling(Width * jlen);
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
		public double TrussCenter {
			get { return _trussCenter; }
			set { _trussCenter = value; }
		}
		public override FormulaType FormulaType {
			get { return FormulaType.Truss; }
		}
	}
}
