/*
 * Computes one number for a set of concrete wall segments with a tall end and a short end, from
 * length, thickness, the two end heights and a segment count. The constructor reloads those inputs
 * from storage when a stored alias exists, or otherwise seeds them from the MIN_ constants.
 * SetFormulaVars saves the same tags. Calculate rounds the result up to a quarter unit, and
 * because the default Count is 0, a new formula calculates to 0 until a count is set.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
	public class FormulaTRCNCWAL : BaseFormula {
		private const string FORMULA_NAME = "TRCNCWAL";
		private const string TAG_LENGTH = "LEN";
		/// <summary>
		/// This calc tag is spelled in upper case, so stored data must use exactly this spelling.
		/// </summary>
		private const string TAG_LENGTH_CALC = "LENCALC";
		private const string TAG_THICK = "THK";
		private const string TAG_TALL_HEIGHT = "TALLHI";
		private const string TAG_SHORT_HEIGHT = "SHORTHI";
		private const string TAG_COUNT = "CWALL";
		public static double MIN_LEN = BaseFormula.ConvertToFeet(1,0);
		public static double MAX_LEN = BaseFormula.ConvertToFeet(10000,0);
		public static double MIN_THK = BaseFormula.ConvertToFeet(0,6);
		public static double MAX_THK = BaseFormula.ConvertToFeet(2,0);
		public static double MIN_TALL_HI = BaseFormula.ConvertToFeet(2,0);
		public static double MAX_TALL_HI = BaseFormula.ConvertToFeet(20,0);
		public static double MIN_SHORT_HI = BaseFormula.ConvertToFeet(1,0);
		public static double MAX_SHORT_HI = BaseFormula.ConvertToFeet(16,0);
		public static double MIN_CNT = 0;
		public static double MAX_CNT = 20;

		private double _length;
		private double _thick;
		private double _tallHeight;
		private double _shortHeight;
		private double _count;
		public FormulaTRCNCWAL(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
			Object o1 = GetVar(TAG_ALIAS);
			// Alias and DfltName both start as the resource name. Only Alias is replaced when
			// storage holds one.
			Alias = DfltName = RS.PCF_WALL;
			if (o1 != null) {
				Alias = (String)GetVar(TAG_ALIAS);
				Length = (double)GetMeasurementVar(TAG_LENGTH);
				LengthCalc = (String)GetVar(TAG_LENGTH_CALC);
				Thick = (double)GetMeasurementVar(TAG_THICK);
				TallHeight = (double)GetMeasurementVar(TAG_TALL_HEIGHT);
				ShortHeight = (double)GetMeasurementVar(TAG_SHORT_HEIGHT);
				// The segment count uses GetVar because it is a plain count rather than a
				// measurement.
				Count = (double)GetVar(TAG_COUNT);
			} else {
				Length = MIN_LEN;
				Thick = MIN_THK;
				TallHeight = MIN_TALL_HI;
				ShortHeight = MIN_SHORT_HI;
				Count = MIN_CNT;
			}
		}
		protected override void SetFormulaVars() {
			SetVar(TAG_LENGTH, Length);
			SetVar(TAG_LENGTH_CALC, LengthCalc is null ? "" : LengthCalc);
			SetVar(TAG_THICK, Thick);
			SetVar(TAG_TALL_HEIGHT, TallHeight);
			SetVar(TAG_SHORT_HEIGHT, ShortHeight);
			SetVar(TAG_COUNT, Count);
		}
		public override double Calculate() {
			// This evaluates left to right as ceil(2V)/4, with V =
			// Length*(TallHeight+ShortHeight)*Count*Thick/27. The result is V/2 rounded up to the
			// next 0.25. Example: Length 10, heights 4 and 2, Count 1 and Thick 0.5 give V ≈
			// 1.111, ceil(2.222) = 3, so Answer is 0.75.
			Answer = Math.Ceiling(Length * (TallHeight + ShortHeight) * Count * Thick / 27 * 2)/4;
			return Answer;
		}
		public double Length {
			get { return _length; }
			set { _length = value; }
		}
		public double Thick {
			get { return _thick; }
			set { _thick = value; }
		}
		public double TallHeight {
			get { return _tallHeight; }
			set { _tallHeight = value; }
		}
		public double ShortHeight {
			get { return _shortHeight; }
			set { _shortHeight = value; }
		}
		public double Count {
			get { return _count; }
			set { _count = value; }
		}
		public override FormulaType FormulaType {
			get { return FormulaType.TrapezoidConcrete; }
		}
	}
}
