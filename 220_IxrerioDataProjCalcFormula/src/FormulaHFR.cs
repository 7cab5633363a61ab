/*
 * Works out one whole-number total for a single roof from its length, rafter width, rafter length,
 * rafter spacing and an extra count. The constructor reloads these values from the storage
 * document when a stored alias exists, or else starts them at the class minimums. SetFormulaVars
 * writes them back under the same tags, and Calculate combines them, rounds up once and keeps the
 * result in Answer.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFR : BaseFormula
    {
        private const string FORMULA_NAME = "HFR";
        private const string TAG_ROOF_LENGTH = "LEN";
        private const string TAG_ROOF_LENGTH_CALC = "LENCalc";
        private const string TAG_RAFTER_WIDTH = "RftWID";
        private const string TAG_RAFTER_LENGTH = "RftLEN";
        private const string TAG_RAFTER_CENTER = "RftCTR";
        private const string TAG_COUNT = "cDblRft";

        private double _roofLength;
        private double _rafterWidth;
        private double _rafterLength;
        private double _rafterCenter;
        private double _count;

        /// <summary>
        /// FormulaHFRProperties reads these bounds and multiplies the length bounds by 1524; the
        /// constructor also uses the minimums as starting values.
        /// </summary>
        public static double MIN_ROOF_LEN = ConvertToFeet(2, 0);
        public static double MAX_ROOF_LEN = ConvertToFeet(300, 0);
        public static double MIN_RAFTER_LEN = ConvertToFeet(2, 0);
        public static double MAX_RAFTER_LEN = ConvertToFeet(26, 0);
        public static double MIN_CNT = 1.0;
        public static double MAX_CNT = 50.0;
        public static double MIN_RAFTER_WIDTH = ConvertToFeet(0, 4);
        public static double MIN_RAFTER_CENTER = ConvertToFeet(0, 12);

        private string _roofLengthCalc = "";
        public double RoofLength { get { return _roofLength; } set { _roofLength = value; } }
        public string RoofLengthCalc { get { return _roofLengthCalc; } set { _roofLengthCalc = value; } }
        public double RafterWidth { get { return _rafterWidth; } set { _rafterWidth = value; } }
        public double RafterLength { get { return _rafterLength; } set { _rafterLength = value; } }
        public double RafterCenter { get { return _rafterCenter; } set { _rafterCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        public FormulaHFR(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            // The alias is read before the defaults are assigned: a non-null stored alias is taken
            // to mean every other tag below was saved too, and each is cast straight to its type.
            object alias = GetVar(TAG_ALIAS);
            DfltName = Alias = RS.PCF_ROOF;
            if (alias != null)
            {
                Alias = (string)GetVar(TAG_ALIAS);
                _roofLength = (double)(GetMeasurementVar(TAG_ROOF_LENGTH));
                _roofLengthCalc = (string)GetVar(TAG_ROOF_LENGTH_CALC);
                _rafterWidth = (double)(GetMeasurementVar(TAG_RAFTER_WIDTH));
                _rafterLength = (double)(GetMeasurementVar(TAG_RAFTER_LENGTH));
                _rafterCenter = (double)(GetMeasurementVar(TAG_RAFTER_CENTER));
                _count = (double)(GetVar(TAG_COUNT));
            }
            else
            {
                // With no stored data every measurement starts at its minimum, while
                // _roofLengthCalc keeps its empty-string initializer.
                _roofLength = MIN_ROOF_LEN;
                _rafterWidth = MIN_RAFTER_WIDTH;
                _rafterLength = MIN_RAFTER_LEN;
                _rafterCenter = MIN_RAFTER_CENTER;
                _count = MIN_CNT;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF_LENGTH, _roofLength);
            // A null calc string, which the string cast on load or the setter can produce, is
            // written as an empty string.
            SetVar(TAG_ROOF_LENGTH_CALC, _roofLengthCalc ?? "");
            SetVar(TAG_RAFTER_WIDTH, _rafterWidth);
            SetVar(TAG_RAFTER_LENGTH, _rafterLength);
            SetVar(TAG_RAFTER_CENTER, _rafterCenter);
            SetVar(TAG_COUNT, _count);
        }

        public override double Calculate()
        {
            // Guards the only division by a field, in r2; returning here means Calculate does not
            // assign Answer.
            if (_rafterCenter == 0)
            {
                return 0;
            }

            // Example with length 20, spacing 2, rafter length 13, width 0.5 and count 2: r1
            // rounds 13 up to the even 14, r2 = 11*2+2 = 24, r3 = 20*8/6 ≈ 26.67, r4 = 10*16*0.5 =
            // 80, r5 ≈ 10.67, r6 = 32, r7 = 14*24*2*0.5 = 336, so Answer = ceil(485.33) = 486.
            double r1 = Math.Ceiling(_rafterLength / 2) * 2;
            double r2 = (Math.Ceiling(_roofLength / _rafterCenter + 1) * 2) + _count;
            double r3 = _roofLength * ((_rafterWidth * 12) + 2) / 6;
            double r4 = (Math.Ceiling(_roofLength / 2) * 16) * _rafterWidth;
            double r5 = r2 * 4 / 9;
            double r6 = r2 * 4 / 3;
            double r7 = r1 * r2 * 2 * _rafterWidth;
            double r8 = r4 + r5 + r6;

            Answer = Math.Ceiling(r7 + r3 + r8);

            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.HandFramedRoof; }
        }
    }

}
