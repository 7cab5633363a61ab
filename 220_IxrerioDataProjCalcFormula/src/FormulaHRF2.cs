/*
 * Estimates a total for a main roof plus up to two tied-in sections from section lengths and
 * rafter lengths, rounded up to steps of one over the bundle value. Unlike FormulaHRF, it takes
 * each rafter length as entered instead of deriving it from rise and width. The constructor
 * reloads every value, calc string and tie-in flag from storage when a stored alias exists;
 * otherwise it starts at the minimums with both flags false. SetFormulaVars writes them back, and
 * Calculate stores its result in Answer.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHRF2 : BaseFormula
    {
        private const string FORMULA_NAME = "HRF2";
        private const string TAG_ROOF1_LENGTH = "ROOF1_LEN";
        private const string TAG_ROOF1_LENGTH_CALC = "ROOF1_LEN_Calc";
        private const string TAG_ROOF_WIDTH = "ROOF1_WID";
        private const string TAG_ROOF_WIDTH_CALC = "ROOF1_WID_Calc";
        private const string TAG_RAFTER_LENGTH = "ROOF1RFT_LEN";
        private const string TAG_ROOF2_LENGTH = "ROOF2_LEN";
        private const string TAG_ROOF2_LENGTH_CALC = "ROOF2_LEN_Calc";
        private const string TAG_ROOF2_RAFTER_LENGTH = "ROOF2RFT_LEN";
        private const string TAG_ROOF3_LENGTH = "ROOF3_LEN";
        private const string TAG_ROOF3_LENGTH_CALC = "ROOF3_LEN_Calc";
        private const string TAG_ROOF3_RAFTER_LENGTH = "ROOF3RFT_LEN";
        private const string TAG_BUNDLE = "BPS";
        /// <summary>
        /// IsRoof1TieIn switches the ROOF2_* section into Calculate and IsRoof2TieIn the ROOF3_*
        /// section; the two are independent, so the third section can count without the second.
        /// </summary>
        private const string TAG_IS_ROOF1_TIE_IN = "IsRoof1TieIn";
        private const string TAG_IS_ROOF2_TIE_IN = "IsRoof2TieIn";

        private double _roof1Length;
        private double _roofWidth;
        private double _rafterLength;
        private double _roof2Length;
        private double _roof2RafterLength;
        private double _roof3Length;
        private double _roof3RafterLength;
        private double _bundle;

        public static double MIN_ROOF_LEN = ConvertToFeet(1, 0);
        public static double MAX_ROOF_LEN = ConvertToFeet(300, 0);
        public static double MIN_ROOF_WID = ConvertToFeet(1, 0);
        public static double MAX_ROOF_WID = ConvertToFeet(300, 0);
        public static double MIN_RAFTER_LEN = ConvertToFeet(1, 0);
        public static double MAX_RAFTER_LEN = ConvertToFeet(75, 0);
        /// <summary>
        /// The bundle bounds also set the result's granularity: 2 rounds up to halves, 5 to fifths.
        /// </summary>
        public static double MIN_BUN = 2.0;
        public static double MAX_BUN = 5.0;

        public double Roof1Length { get { return _roof1Length; } set { _roof1Length = value; } }
        public string Roof1LengthCalc { get { return _roof1LengthCalc; } set { _roof1LengthCalc = value; } }
        public double RoofWidth { get { return _roofWidth; } set { _roofWidth = value; } }
        public string RoofWidthCalc { get { return _roofWidthCalc; } set { _roofWidthCalc = value; } }
        public double RafterLength { get { return _rafterLength; } set { _rafterLength = value; } }
        public double Roof2Length { get { return _roof2Length; } set { _roof2Length = value; } }
        public string Roof2LengthCalc { get { return _roof2LengthCalc; } set { _roof2LengthCalc = value; } }
        public double Roof2RafterLength { get { return _roof2RafterLength; } set { _roof2RafterLength = value; } }
        public double Roof3Length { get { return _roof3Length; } set { _roof3Length = value; } }
        public string Roof3LengthCalc { get { return _roof3LengthCalc; } set { _roof3LengthCalc = value; } }
        public double Roof3RafterLength { get { return _roof3RafterLength; } set { _roof3RafterLength = value; } }
        public double Bundle { get { return _bundle; } set { _bundle = value; } }

        public bool IsRoof1TieIn { get; set; }
        public bool IsRoof2TieIn { get; set; }

        /// <summary>
        /// Calc strings start empty and stay so when nothing is stored; if GetVar yields null on
        /// load, the string cast keeps null, which SetFormulaVars writes back as an empty string.
        /// </summary>
        private string _roof1LengthCalc = "";
        private string _roofWidthCalc = "";
        private string _roof2LengthCalc = "";
        private string _roof3LengthCalc = "";

        public FormulaHRF2(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            object alias = GetVar(TAG_ALIAS);
            DfltName = Alias = RS.PCF_HIP_ROOF;
            if (alias != null)
            {
                // A non-null stored alias is taken to mean every tag below was saved; each value
                // is cast directly, and the flags are unboxed to bool.
                Alias = (string)GetVar(TAG_ALIAS);
                _roof1Length = (double)(GetMeasurementVar(TAG_ROOF1_LENGTH));
                _roof1LengthCalc = (string)GetVar(TAG_ROOF1_LENGTH_CALC);
                _roofWidth = (double)(GetMeasurementVar(TAG_ROOF_WIDTH));
                _roofWidthCalc = (string)GetVar(TAG_ROOF_WIDTH_CALC);
                _rafterLength = (double)(GetMeasurementVar(TAG_RAFTER_LENGTH));
                _roof2Length = (double)(GetMeasurementVar(TAG_ROOF2_LENGTH));
                _roof2LengthCalc = (string)GetVar(TAG_ROOF2_LENGTH_CALC);
                _roof2RafterLength = (double)(GetMeasurementVar(TAG_ROOF2_RAFTER_LENGTH));
                _roof3Length = (double)(GetMeasurementVar(TAG_ROOF3_LENGTH));
                _roof3LengthCalc = (string)GetVar(TAG_ROOF3_LENGTH_CALC);
                _roof3RafterLength = (double)(GetMeasurementVar(TAG_ROOF3_RAFTER_LENGTH));
                _bundle = (double)(GetVar(TAG_BUNDLE));
                IsRoof1TieIn = (bool)GetVar(TAG_IS_ROOF1_TIE_IN);
                IsRoof2TieIn = (bool)GetVar(TAG_IS_ROOF2_TIE_IN);
            }
            else
            {
                // With nothing stored, every length and the bundle start at their minimums; the
                // tie-in flags are not assigned and stay false, so a new formula counts only the
                // main roof.
                _roof1Length = MIN_ROOF_LEN;
                _roofWidth = MIN_ROOF_WID;
                _rafterLength = MIN_RAFTER_LEN;
                _roof2Length = MIN_ROOF_LEN;
                _roof2RafterLength = MIN_RAFTER_LEN;
                _roof3Length = MIN_ROOF_LEN;
                _roof3RafterLength = MIN_RAFTER_LEN;
                _bundle = MIN_BUN;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF1_LENGTH, _roof1Length);
            SetVar(TAG_ROOF1_LENGTH_CALC, _roof1LengthCalc ?? "");
            SetVar(TAG_ROOF_WIDTH, _roofWidth);
            SetVar(TAG_ROOF_WIDTH_CALC, _roofWidthCalc ?? "");
            SetVar(TAG_RAFTER_LENGTH, _rafterLength);
            SetVar(TAG_ROOF2_LENGTH, _roof2Length);
            SetVar(TAG_ROOF2_LENGTH_CALC, _roof2LengthCalc ?? "");
            SetVar(TAG_ROOF2_RAFTER_LENGTH, _roof2RafterLength);
            SetVar(TAG_ROOF3_LENGTH, _roof3Length);
            SetVar(TAG_ROOF3_LENGTH_CALC, _roof3LengthCalc ?? "");
            SetVar(TAG_ROOF3_RAFTER_LENGTH, _roof3RafterLength);
            SetVar(TAG_BUNDLE, _bundle);
            SetVar(TAG_IS_ROOF1_TIE_IN, IsRoof1TieIn);
            SetVar(TAG_IS_ROOF2_TIE_IN, IsRoof2TieIn);
        }

        public override double Calculate()
        {
            // A zero bundle would divide by zero in the last step, so Calculate returns 0 here
            // without assigning Answer.
            if (_bundle == 0)
            {
                return 0;
            }

            // Each section contributes length times rafter length; a section whose flag is off
            // adds 0.
            double r1 = _roof1Length * _rafterLength;

            double r2 = 0;
            if (IsRoof1TieIn)
            {
                r2 = _roof2Length * _roof2RafterLength;
            }
            double r3 = 0;
            if (IsRoof2TieIn)
            {
                r3 = _roof3Length * _roof3RafterLength;
            }
            // The sum is doubled for both sides, raised by 15% and divided by 100: length 27 and
            // rafter length 10 alone give 540, then r5 = 6.21.
            double r4 = 2 * (r1 + r2 + r3);
            double r5 = r4 * 1.15 / 100;
            // Rounds up to a multiple of 1/_bundle: r5 = 6.21 gives ceil(12.42)/2 = 6.5 with
            // bundle 2 and ceil(18.63)/3 ≈ 6.33 with bundle 3.
            Answer = Math.Ceiling(r5 * _bundle) / _bundle;

            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.HipRoof; }
        }
    }
}
