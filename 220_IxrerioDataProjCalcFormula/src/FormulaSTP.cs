/*
 * Computes one number for a flight of steps plus its landing from step count, rise, run, step
 * width and landing length and width. It then rounds the result up to the next half unit.
 * Construction either reloads every input from storage, when a stored alias exists, or falls back
 * to the MIN_ constants. SetFormulaVars saves the same six tags. Calculate reads only the
 * properties and has no zero guard, because it only multiplies and divides by the constant 27.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula {
	public class FormulaSTP : BaseFormula {
		private const string FORMULA_NAME = "STP";
		private const string TAG_COUNT = "cStep";
		private const string TAG_RISE = "Rise";
		private const string TAG_RUN = "Run";
		private const string TAG_STEP_WIDTH = "WID";
		private const string TAG_LANDING_LENGTH = "LandLEN";
		private const string TAG_LANDING_WIDTH = "LandWID";
		/// <summary>
		/// These public static bounds are read by FormulaSTPProperties. The MIN_ values double as
		/// defaults here, so a new formula starts with Count 0.
		/// </summary>
		public static double MIN_CNT = 0;
		public static double MAX_CNT = 50;
		public static double MIN_RISE = BaseFormula.ConvertToFeet(0,2);
		public static double MAX_RISE = BaseFormula.ConvertToFeet(0,8);
		public static double MIN_RUN = BaseFormula.ConvertToFeet(0,9);
		public static double MAX_RUN = BaseFormula.ConvertToFeet(12,0);
		public static double MIN_STEP_WID = BaseFormula.ConvertToFeet(3,0);
		public static double MAX_STEP_WID = BaseFormula.ConvertToFeet(50,0);
		public static double MIN_LAND_LEN = BaseFormula.ConvertToFeet(3,0);
		public static double MAX_LAND_LEN = BaseFormula.ConvertToFeet(50,0);
		public static double MIN_LAND_WID = BaseFormula.ConvertToFeet(3,0);
		public static double MAX_LAND_WID = BaseFormula.ConvertToFeet(50,0);
		private double _count;
		private double _rise;
		private double _run;
		private double _stepWidth;
		private double _landingLength;
		private double _landingWidth;
		
		public FormulaSTP(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME) {
			Object o1 = GetVar(TAG_ALIAS);
			// DfltName keeps the resource name. Alias is overwritten below only if one was stored.
			DfltName = Alias = RS.PCF_STAIR;
			if (o1 != null) {
				Alias = (String)GetVar(TAG_ALIAS);
				// Count uses GetVar because it is a plain count. All the dimensional inputs use
				// GetMeasurementVar.
				Count = (double)GetVar(TAG_COUNT);
				Run = (double)GetMeasurementVar(TAG_RUN);
				Rise = (double)GetMeasurementVar(TAG_RISE);
				StepWidth = (double)GetMeasurementVar(TAG_STEP_WIDTH);
				LandingLength = (double)GetMeasurementVar(TAG_LANDING_LENGTH);
				LandingWidth = (double)GetMeasurementVar(TAG_LANDING_WIDTH);
			} else {
				Count = MIN_CNT;
				Run = MIN_RUN;
				Rise = MIN_RISE;
				StepWidth = MIN_STEP_WID;
				LandingLength = MIN_LAND_LEN;
				LandingWidth = MIN_LAND_WID;
			}
		}
		protected override void SetFormulaVars() {
			SetVar(TAG_COUNT, Count);
			SetVar(TAG_RUN, Run);
			SetVar(TAG_RISE, Rise);
			SetVar(TAG_STEP_WIDTH, StepWidth);
			SetVar(TAG_LANDING_LENGTH, LandingLength);
			SetVar(TAG_LANDING_WIDTH, LandingWidth);
		}
		public override double Calculate() {
			// Example: Rise 0.5, Run 1, StepWidth 3 and Count 4 give 0.5*0.5*1*3*4 = 3.
			double firstStairAmt = 0.5 * Rise * Run * StepWidth * Count;
			// This equals firstStairAmt times Count, so the stair term grows with the square of
			// Count. In the example it is 12.
			double secondStairAmt = 0.5 * Rise * Count * Run * Count * StepWidth;
			// In the example, (3 + 12)/27 ≈ 0.556.
			double stairVolume = (firstStairAmt + secondStairAmt)/27;
			double firstLandAmt = Rise * LandingLength * LandingWidth;
			// With Count 0, this term and the two stair terms are 0, and only firstLandAmt
			// remains.
			double secondLandAmt = LandingLength * Rise * Count;
			// This term becomes negative when LandingWidth is less than StepWidth, and then it
			// lowers the total. In the example, LandingWidth 3 equals StepWidth, so it is 0.
			double thirdLandAmt = (LandingWidth - StepWidth) * Rise * Count * 0.5;
			double landingVolume = (firstLandAmt + secondLandAmt + thirdLandAmt)/27;
			// Doubling, taking the ceiling and halving rounds up to the next 0.5. In the example,
			// the landing is (4.5 + 6 + 0)/27 ≈ 0.389, the total ≈ 0.944 becomes ceil(1.889)/2 =
			// 1.0.
			Answer = Math.Ceiling((stairVolume + landingVolume) * 2) / 2;
			return Answer;
		}
		public double Count {
			get { return _count; }
			set { _count = value; }
		}
		public double Rise {
			get { return _rise; }
			set { _rise = value; }
		}
		public double Run {
			get { return _run; }
			set { _run = value; }
		}
		public double StepWidth {
			get { return _stepWidth; }
			set { _stepWidth = value; }
		}
		public double LandingLength { 
			get { return _landingLength; }
			set { _landingLength = value; }
		}
		public double LandingWidth {
			get { return _landingWidth; }
			set { _landingWidth = value; }
		}
		public override FormulaType FormulaType {
			get { return FormulaType.Step; }
		}
	}
}
