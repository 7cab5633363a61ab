/*
 * Works out one whole-number total for one roof from a roof length, a fascia length, rafter width,
 * rafter length, rafter spacing and an extra count. It adds extra rafters for the length beyond
 * the fascia. Its terms are FormulaHFRT's second-roof block plus a full-length term, r4. Values
 * load from storage when a stored alias exists or start at the minimums. SetFormulaVars writes
 * them back under the same tags, and Calculate stores the rounded result in Answer.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFTR : BaseFormula
    {
        private const string FORMULA_NAME = "HFTR";
        private const string TAG_ROOF_LENGTH = "LEN";
        private const string TAG_FASCIA_LENGTH = "FasciaLEN";
        private const string TAG_RAFTER_WIDTH = "RftWID";
        private const string TAG_RAFTER_LENGTH = "RftLEN";
        private const string TAG_RAFTER_CENTER = "RftCTR";
        private const string TAG_COUNT = "cDblRft";

        private double _roofLength;
        private double _fasciaLength;
        private double _rafterWidth;
        private double _rafterLength;
        private double _rafterCenter;
        private double _count;

        public static double MIN_ROOF_LEN = ConvertToFeet(1, 0);
        public static double MAX_ROOF_LEN = ConvertToFeet(500, 0);
        public static double MIN_RAFTER_LEN = ConvertToFeet(1, 0);
        public static double MAX_RAFTER_LEN = ConvertToFeet(26, 0);
        public static double MIN_CNT = 1.0;
        public static double MAX_CNT = 99.0;
        public static double MIN_RAFTER_WIDTH = ConvertToFeet(0, 4);
        public static double MIN_RAFTER_CENTER = ConvertToFeet(0, 12);

        public double RoofLength { get { return _roofLength; } set { _roofLength = value; } }
        public double FasciaLength { get { return _fasciaLength; } set { _fasciaLength = value; } }
        public double RafterWidth { get { return _rafterWidth; } set { _rafterWidth = value; } }
        public double RafterLength { get { return _rafterLength; } set { _rafterLength = value; } }
        public double RafterCenter { get { return _rafterCenter; } set { _rafterCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        public FormulaHFTR(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            object alias = GetVar(TAG_ALIAS);
            DfltName = Alias = RS.PCF_ROOF;
            if (alias != null)
            {
                Alias = (string)GetVar(TAG_ALIAS);
                _roofLength = (double)(GetMeasurementVar(TAG_ROOF_LENGTH));
                _fasciaLength = (double)(GetMeasurementVar(TAG_FASCIA_LENGTH));
                _rafterWidth = (double)(GetMeasurementVar(TAG_RAFTER_WIDTH));
                _rafterLength = (double)(GetMeasurementVar(TAG_RAFTER_LENGTH));
                _rafterCenter = (double)(GetMeasurementVar(TAG_RAFTER_CENTER));
                _count = (double)(GetVar(TAG_COUNT));
            }
            else
            {
                _roofLength = MIN_ROOF_LEN;
                _rafterWidth = MIN_RAFTER_WIDTH;
                _rafterLength = MIN_RAFTER_LEN;
                _rafterCenter = MIN_RAFTER_CENTER;
                _count = MIN_CNT;
                // The fascia defaults to the same minimum as the roof length, so a fresh formula
                // has no overhang: r2 is just the count, and r8 equals the rafter length.
                _fasciaLength = MIN_ROOF_LEN;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF_LENGTH, _roofLength);
            SetVar(TAG_FASCIA_LENGTH, _fasciaLength);
            SetVar(TAG_RAFTER_WIDTH, _rafterWidth);
            SetVar(TAG_RAFTER_LENGTH, _rafterLength);
            SetVar(TAG_RAFTER_CENTER, _rafterCenter);
            SetVar(TAG_COUNT, _count);
        }

        public override double Calculate()
        {
            // Zero spacing returns before r2 and r3 divide by it, without assigning Answer.
            if (_rafterCenter == 0)
            {
                return 0;
            }

            double r1 = Math.Ceiling(_rafterLength / 2) * 2;
            // Example with length 30, fascia 20, spacing 2, count 1, rafter length 7.5 and width
            // 0.5: r1 = 8, r2 = 5+1 = 6, r3 = 11*2+6 = 28.
            double r2 = Math.Ceiling((_roofLength - _fasciaLength) / _rafterCenter) + _count;
            double r3 = Math.Ceiling(_fasciaLength / _rafterCenter + 1) * 2 + r2;
            // Uses the full roof length, unlike r5: 30*2*(0.5+1/6) = 40 in the example.
            double r4 = _roofLength * 2 * (_rafterWidth + 1.0 / 6);
            double r5 = (Math.Ceiling(_fasciaLength / 2) * 16) * _rafterWidth;
            double r6 = 4 * r3 / 9;
            double r7 = 4 * r3 / 3;
            // Diagonal over the overhang and the rafter length: sqrt(100+56.25) = 12.5, which r9
            // rounds up to the even 14, so r10 = 14*4*(2/3) ≈ 37.33.
            double r8 = Math.Sqrt((_roofLength - _fasciaLength) * (_roofLength - _fasciaLength) + _rafterLength * _rafterLength);
            double r9 = Math.Ceiling(r8 / 2) * 2;
            double r10 = r9 * 4 * (_rafterWidth + 1.0 / 6);
            double r11 = r1 * r3 * 2 * _rafterWidth;
            double r12 = r4 + r5 + r6 + r7 + r10;

            // In the example r11 = 224 and r12 = 40+80+12.44+37.33+37.33 ≈ 207.11, so Answer =
            // ceil(431.11) = 432.
            Answer = Math.Ceiling(r11 + r12);

            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.HandFramedTieInRoof; }
        }
    }
}
