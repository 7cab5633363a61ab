/*
 * Estimates a total for up to three roof sections from the rise, width and length values held in
 * FormulaHRFBase, rounded up to a fraction set by the bundle value.
 */
namespace Ixrerio.Data.ProjCalcFormula
{
    using System;
    using Core.Sys;
    using Ixrerio.Data.Res;

    public class FormulaHRF : FormulaHRFBase
    {
        private const string FORMULA_NAME = "HRF";

        public FormulaHRF(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME, RS.PCF_HIP_ROOF)
        {
        }

        public override double Calculate()
        {
            if (_bundle == 0)
            {
                return 0;
            }

            // Slope length from the rise and half the width, then doubled for both sides and
            // multiplied by the section length.
            double r1 = Math.Sqrt(_roof1Rise * _roof1Rise + 0.25 * _roof1Width * _roof1Width);
            double r2 = r1 * 2 * _roof1Length;

            double r3 = 0;
            double r4;
            if (IsRoof1TieIn)
            {
                r4 = Math.Sqrt(_roof2Rise * _roof2Rise +
                   0.25 * _roof2Width * _roof2Width);
                r3 = r4 * 2 * _roof2Length;
            }

            double r5 = 0;
            if (IsRoof2TieIn)
            {
                double r6 = Math.Sqrt(_roof3Rise * _roof3Rise +
                   0.25 * _roof3Width * _roof3Width);
                r5 = r6 * 2 * _roof3Length;
            }
            // Example: rise 6, width 16 and length 30 give 10*2*30 = 600; *1.15/100 = 6.9; with
            // bundle 3, ceil(20.7)/3 = 7.
            Answer = Math.Ceiling(((r2 + r3 + r5) * 1.15) / 100 * (_bundle)) / _bundle;

            return Answer;
        }
    }
}
