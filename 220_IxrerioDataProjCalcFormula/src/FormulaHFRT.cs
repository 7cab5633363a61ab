/*
 * Works out one whole-number total for a main roof plus a second, tied-in roof. The main roof uses
 * the same terms as FormulaHFR under its own tag names. The second roof adds rafters for the part
 * of its ridge beyond the fascia, and a term built from the diagonal between that overhang and its
 * rafter length. The constructor reloads each value from storage when a stored alias exists, or
 * else starts from the minimums. SetFormulaVars writes the values back, and Calculate sums both
 * roofs, rounds up once and stores Answer.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHFRT : BaseFormula
    {
        private const string FORMULA_NAME = "HFRT";
        private const string TAG_ROOF_LENGTH = "RoofLEN";
        private const string TAG_ROOF_LENGTH_CALC = "RoofLENCalc";
        private const string TAG_RAFTER_WIDTH = "RoofRftWID";
        private const string TAG_RAFTER_LENGTH = "RoofRftLEN";
        private const string TAG_RAFTER_CENTER = "RoofRftCTR";
        private const string TAG_COUNT = "cRoofDblRft";

        private const string TAG_ROOF2_LENGTH = "TiRidgeLEN";
        private const string TAG_ROOF2_FASCIA_LENGTH = "TiFasciaLEN";
        private const string TAG_ROOF2_RAFTER_WIDTH = "TiRftWID";
        private const string TAG_ROOF2_RAFTER_LENGTH = "TiRftLEN";
        private const string TAG_ROOF2_RAFTER_CENTER = "TiRftCTR";
        private const string TAG_COUNT2 = "cTiDblRft";

        private double _roofLength;
        private double _rafterWidth;
        private double _rafterLength;
        private double _rafterCenter;
        private double _count;

        private double _roof2Length;
        private double _roof2FasciaLength;
        private double _roof2RafterWidth;
        private double _roof2RafterLength;
        private double _roof2RafterCenter;
        private double _count2;

        /// <summary>
        /// Both roofs share these bounds; the constructor also gives the second roof's fascia
        /// length MIN_ROOF_LEN, so by default its ridge and fascia are equal.
        /// </summary>
        public static double MIN_ROOF_LEN = ConvertToFeet(1, 0);
        public static double MAX_ROOF_LEN = ConvertToFeet(300, 0);
        public static double MIN_RAFTER_LEN = ConvertToFeet(1, 0);
        public static double MAX_RAFTER_LEN = ConvertToFeet(26, 0);
        public static double MIN_CNT = 1.0;
        public static double MAX_CNT = 99.0;
        public static double MIN_RAFTER_WIDTH = ConvertToFeet(0, 4);
        public static double MIN_RAFTER_CENTER = ConvertToFeet(0, 12);

        private string _roofLengthCalc = "";
        public double RoofLength { get { return _roofLength; } set { _roofLength = value; } }
        public string RoofLengthCalc { get { return _roofLengthCalc; } set { _roofLengthCalc = value; } }
        public double RafterWidth { get { return _rafterWidth; } set { _rafterWidth = value; } }
        public double RafterLength { get { return _rafterLength; } set { _rafterLength = value; } }
        public double RafterCenter { get { return _rafterCenter; } set { _rafterCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        public double Roof2Length { get { return _roof2Length; } set { _roof2Length = value; } }
        public double Roof2FasciaLength { get { return _roof2FasciaLength; } set { _roof2FasciaLength = value; } }
        public double Roof2RafterWidth { get { return _roof2RafterWidth; } set { _roof2RafterWidth = value; } }
        public double Roof2RafterLength { get { return _roof2RafterLength; } set { _roof2RafterLength = value; } }
        public double Roof2RafterCenter { get { return _roof2RafterCenter; } set { _roof2RafterCenter = value; } }
        public double Count2 { get { return _count2; } set { _count2 = value; } }

        public FormulaHFRT(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            // A non-null stored alias is taken to mean every main-roof and second-roof tag was
            // saved as well; only the main roof has a calc string.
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

                _roof2Length = (double)(GetMeasurementVar(TAG_ROOF2_LENGTH));
                _roof2FasciaLength = (double)(GetMeasurementVar(TAG_ROOF2_FASCIA_LENGTH));
                _roof2RafterWidth = (double)(GetMeasurementVar(TAG_ROOF2_RAFTER_WIDTH));
                _roof2RafterLength = (double)(GetMeasurementVar(TAG_ROOF2_RAFTER_LENGTH));
                _roof2RafterCenter = (double)(GetMeasurementVar(TAG_ROOF2_RAFTER_CENTER));
                _count2 = (double)(GetVar(TAG_COUNT2));
            }
            else
            {
                _roofLength = MIN_ROOF_LEN;
                _rafterWidth = MIN_RAFTER_WIDTH;
                _rafterLength = MIN_RAFTER_LEN;
                _rafterCenter = MIN_RAFTER_CENTER;
                _count = MIN_CNT;

                _roof2Length = MIN_ROOF_LEN;
                _roof2FasciaLength = MIN_ROOF_LEN;
                _roof2RafterWidth = MIN_RAFTER_WIDTH;
                _roof2RafterLength = MIN_RAFTER_LEN;
                _roof2RafterCenter = MIN_RAFTER_CENTER;
                _count2 = MIN_CNT;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF_LENGTH, _roofLength);
            SetVar(TAG_ROOF_LENGTH_CALC, _roofLengthCalc ?? "");
            SetVar(TAG_RAFTER_WIDTH, _rafterWidth);
            SetVar(TAG_RAFTER_LENGTH, _rafterLength);
            SetVar(TAG_RAFTER_CENTER, _rafterCenter);
            SetVar(TAG_COUNT, _count);

            SetVar(TAG_ROOF2_LENGTH, _roof2Length);
            SetVar(TAG_ROOF2_FASCIA_LENGTH, _roof2FasciaLength);
            SetVar(TAG_ROOF2_RAFTER_WIDTH, _roof2RafterWidth);
            SetVar(TAG_ROOF2_RAFTER_LENGTH, _roof2RafterLength);
            SetVar(TAG_ROOF2_RAFTER_CENTER, _roof2RafterCenter);
            SetVar(TAG_COUNT2, _count2);
        }

        public override double Calculate()
        {
            // Either spacing being zero returns before any division, since r2 divides by the main
            // spacing and r11 and r12 by the second; Answer is not assigned in that case.
            if (_rafterCenter == 0 || _roof2RafterCenter == 0)
            {
                return 0;
            }

            // Formula Variables
            double r1 = Math.Ceiling(_rafterLength / 2) * 2;
            // The main-roof steps match FormulaHFR's, so r9 is that formula's total before
            // rounding.
            double r2 = Math.Ceiling(_roofLength / _rafterCenter + 1) * 2 + _count;
            // This has the same value as FormulaHFR's r3, written differently: L*2*(W+1/6) =
            // L*(12W+2)/6.
            double r3 = _roofLength * 2 * (_rafterWidth + 1.0 / 6);
            double r4 = (Math.Ceiling(_roofLength / 2) * 16) * _rafterWidth;
            double r5 = 4 * r2 / 9;
            double r6 = 4 * r2 / 3;
            double r7 = r1 * r2 * 2 * _rafterWidth;
            double r8 = r4 + r5 + r6;
            double r9 = r7 + r3 + r8;

            // Roof 2 Variables
            double r10 = Math.Ceiling(_roof2RafterLength / 2) * 2;
            // Rafters along the part of the second ridge past the fascia, plus its extra rafters.
            // Ceiling applies after dividing the difference by spacing, as on the main roof.
            // With a 30 ft ridge, 20 ft fascia, 2 ft centers and count 1: 10/2+1 = 6.
            double r11 = Math.Ceiling((_roof2Length - _roof2FasciaLength) / _roof2RafterCenter) + _count2;
            // Continuing that example: ceil(20/2+1)*2 = 22 rafters along the fascia, plus the 6
            // from r11, gives r12 = 28.
            double r12 = Math.Ceiling(_roof2FasciaLength / _roof2RafterCenter + 1) * 2 + r11;
            // Uses the fascia length, not the full ridge: a fascia of 20 and width 0.5 give
            // 10*16*0.5 = 80.
            double r13 = (Math.Ceiling(_roof2FasciaLength / 2) * 16) * _roof2RafterWidth;
            double r14 = 4 * r12 / 9;
            double r15 = 4 * r12 / 3;
            // Diagonal over the overhang (ridge minus fascia) and the rafter length; the
            // difference is squared, so its sign has no effect. An overhang of 10 and a rafter
            // length of 7.5 give r16 = 12.5.
            double r16 = Math.Sqrt((_roof2Length - _roof2FasciaLength) * (_roof2Length - _roof2FasciaLength) +
                _roof2RafterLength * _roof2RafterLength);
            // Equals rounding r16 up to an even number and multiplying by 4, as FormulaHFTR's r9
            // and r10 do: ceil(12.5/2) = 7, so with width 0.5, r17 = 56*(0.5+1/6) ≈ 37.33.
            double r17 = Math.Ceiling(r16 / 2) * 8 * (_roof2RafterWidth + 1.0 / 6);
            // With rafter length 7.5 (r10 = 8), r12 = 28 and width 0.5: r18 = 8*28*2*0.5 = 224.
            double r18 = r10 * r12 * 2 * _roof2RafterWidth;
            double r19 = r13 + r14 + r15 + r17;

            // Only the grand total is rounded up; r9 and the second-roof terms stay fractional
            // until this point.
            Answer = Math.Ceiling(r9 + r18 + r19);

            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.HandFramedRoofTieIn; }
        }
    }

}
