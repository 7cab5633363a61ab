/*
 * Computes one number for a non-bearing stud wall from wall length, corner count, stud width, stud
 * length, stud spacing and top-plate count, and saves those inputs through the base formula's
 * tagged variables. The constructor takes one of two paths. If a stored alias exists, it reloads
 * every input from storage. Otherwise it seeds each input from the MIN_ constants. SetFormulaVars
 * writes the same tags back, so the tags it writes must match the tags the constructor reads.
 * Calculate uses only the current property values, so it works after either constructor path and
 * after callers change the properties.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
	public class FormulaSTN : BaseFormula {
		private const string FORMULA_NAME = "STN";
		/// <summary>
		/// These tag strings are the keys for GetVar, GetMeasurementVar and SetVar, and the
		/// constructor and SetFormulaVars must use the same key for each input.
		/// </summary>
		private const string TAG_WALL_LENGTH = "LEN";
		private const string TAG_WALL_LENGTH_CALC = "LENCalc";
		private const string TAG_CORNER_COUNT = "cCorner";
		private const string TAG_STUD_WIDTH = "StudWID";
		private const string TAG_STUD_LENGTH = "StudLEN";
		private const string TAG_STUD_CENTER = "StudCTR";
		private const string TAG_TOP_PLATE_COUNT = "cTopPlate";
		/// <summary>
		/// These bounds are public and static so FormulaSTNProperties can read them. The MIN_
		/// values are also this class's defaults for a formula with nothing stored.
		/// </summary>
		public static double MIN_WALL_LEN = BaseFormula.ConvertToFeet(1,0);
		public static double MAX_WALL_LEN = BaseFormula.ConvertToFeet(10000,0);
		public static double MIN_CORNER_CNT = 0;
		public static double MAX_CORNER_CNT = 30;
		public static double MIN_STUD_LEN = BaseFormula.ConvertToFeet(2,0);
		public static double MAX_STUD_LEN = BaseFormula.ConvertToFeet(26,0);
		public static double MIN_TOP_PLATE_CNT = 1;
		public static double MAX_TOP_PLATE_CNT = 5;
		public static double MIN_STUD_CENTER = BaseFormula.ConvertToFeet(0,12);
		public static double MIN_STUD_WIDTH = BaseFormula.ConvertToFeet(0,2);
		private double _wallLength;
		private String _wallLengthCalc = "";
		private double _cornerCount;
		private double _studWidth;
		private double _studLength;
		private double _studCenter;
		private double _topPlateCount;
		
		public FormulaSTN(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
			Object o1 = GetVar(TAG_ALIAS);
			// DfltName always keeps the resource name. Alias is replaced below only when storage
			// already holds an alias.
			DfltName = Alias = RS.PCF_WALL;
			// The presence of a stored alias is the only test for whether to reload. Each cast
			// below assumes the value under that tag has the matching type.
			if (o1 != null) {
				Alias = (String)GetVar(TAG_ALIAS);
				WallLength = (double)GetMeasurementVar(TAG_WALL_LENGTH);
				WallLengthCalc = (String)GetVar(TAG_WALL_LENGTH_CALC);
				CornerCount = (double)GetVar(TAG_CORNER_COUNT);
				StudWidth = (double)GetMeasurementVar(TAG_STUD_WIDTH);
				StudLength = (double)GetMeasurementVar(TAG_STUD_LENGTH);
				StudCenter = (double)GetMeasurementVar(TAG_STUD_CENTER);
				TopPlateCount = (double)GetVar(TAG_TOP_PLATE_COUNT);
			} else {
				WallLength = MIN_WALL_LEN;
				CornerCount = MIN_CORNER_CNT;
				StudWidth = MIN_STUD_WIDTH;
				StudLength = MIN_STUD_LEN;
				StudCenter = MIN_STUD_CENTER;
				TopPlateCount = MIN_TOP_PLATE_CNT;
			}
		}
		protected override void SetFormulaVars() {
			SetVar(TAG_WALL_LENGTH, WallLength);
			// A null WallLengthCalc is saved as an empty string rather than null.
			SetVar(TAG_WALL_LENGTH_CALC, WallLengthCalc is null ? "" : WallLengthCalc);
			SetVar(TAG_CORNER_COUNT, CornerCount);
			SetVar(TAG_STUD_WIDTH, StudWidth);
			SetVar(TAG_STUD_LENGTH, StudLength);
			SetVar(TAG_STUD_CENTER, StudCenter);
			SetVar(TAG_TOP_PLATE_COUNT, TopPlateCount);
		}
		public override double Calculate() {
			// This guard stops WallLength/StudCenter from dividing by zero. On this path the
			// method returns 0 without assigning Answer.
			if (StudCenter == 0) {
				return 0;
			}
			// Example: WallLength 32, StudCenter 1 and CornerCount 2 give ceil(32 + 1 + 5) = 38.
			double vertNailers = Math.Ceiling(WallLength/StudCenter+1+CornerCount*2.5);
			// This parses as (WallLength/16)*(TopPlateCount+1). Example: WallLength 32 and
			// TopPlateCount 2 give ceil(2*3) = 6.
			double horNailers = Math.Ceiling(WallLength/16*(TopPlateCount + 1));
			double vertSquareInches = vertNailers * StudLength * 2 * StudWidth;
			double horSquareInches = 32 * StudWidth * horNailers;
			// Continuing the example with StudLength 8 and StudWidth 0.5: vertical 38*8*2*0.5 =
			// 304, horizontal 32*0.5*6 = 96, so Answer is 400.
			Answer = Math.Ceiling(vertSquareInches + horSquareInches);
			return Answer;
		}
		public double WallLength { get { return _wallLength; } set { _wallLength = value; } }
		public String WallLengthCalc { get { return _wallLengthCalc; } set { _wallLengthCalc = value; } }
		public double CornerCount { get { return _cornerCount; } set { _cornerCount = value; } }
		public double StudWidth { get { return _studWidth; } set { _studWidth = value; } }
		public double StudLength { get { return _studLength; } set { _studLength = value; } }
		public double StudCenter { get { return _studCenter; } set { _studCenter = value; } }
		public double TopPlateCount { get { return _topPlateCount; } set { _topPlateCount = value; } }
		public override FormulaType FormulaType {
			get { return FormulaType.StudNonBearing; }
		}
	}
}
