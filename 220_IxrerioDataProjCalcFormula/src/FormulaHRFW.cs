/*
 * Turns hip-roof dimensions held by FormulaHRFBase into an amount equal to sloped area divided by
 * 100, with a waste allowance added and the result rounded up to a multiple of 1/_bundle.
 * FormulaHRFBaseProperties passes the base bounds on, with the length bounds scaled by 1524.0. The
 * FormulaHRFW constructor reloads the waste percentage from document storage when a saved alias
 * exists. SetFormulaVars writes the waste back after the base values. Calculate sums the main roof
 * and up to two tie-in roofs before applying waste and rounding.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaHRFBaseProperties
    {
        /// <summary>
        /// Length, width and rise bounds are the base limits multiplied by 1524.0; the bundle and
        /// waste bounds pass through unscaled.
        /// </summary>
        public static double MaxRoofLengthProperty { get { return (FormulaHRFBase.MAX_ROOF_LEN) * 1524.0; } }
        public static double MinRoofLengthProperty { get { return (FormulaHRFBase.MIN_ROOF_LEN) * 1524.0; } }
        public static double MaxRoofWidthProperty { get { return (FormulaHRFBase.MAX_ROOF_WID) * 1524.0; } }
        public static double MinRoofWidthProperty { get { return (FormulaHRFBase.MIN_ROOF_WID) * 1524.0; } }
        public static double MaxRoofRiseProperty { get { return (FormulaHRFBase.MAX_ROOF_RISE) * 1524.0; } }
        public static double MinRoofRiseProperty { get { return (FormulaHRFBase.MIN_ROOF_RISE) * 1524.0; } }
        public static double MaxBundlesProperty { get { return FormulaHRFBase.MAX_BUN; } }
        public static double MinBundlesProperty { get { return FormulaHRFBase.MIN_BUN; } }

        public static double MaxWasteProperty { get { return FormulaHRFBase.MAX_WST; } }
        public static double MinWasteProperty { get { return FormulaHRFBase.MIN_WST; } }

        /// <summary>
        /// A fixed step value, not derived from any base constant.
        /// </summary>
        public static double IncrementProperty { get { return (254.0); } }
    }


    public class FormulaHRFW : FormulaHRFBase
    {
        private const string FORMULA_NAME = "HRFW";
        public static double DEFAULT_WST = 15.0;
        private const string TAG_WASTE = "WASTE";

        private double _waste;
        public double Waste
        {
            get { return _waste; }
            set { _waste = value; }
        }

        public FormulaHRFW(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME, RS.PCF_HIP_ROOF)
        {
            // A non-null stored alias means this formula was saved before, so the waste value is
            // read back; it must be stored as a boxed double for the unboxing cast to succeed.
            object og = GetVar(BaseFormula.TAG_ALIAS);
            if (og != null)
            {
                _waste = (double)GetVar(TAG_WASTE);
            }
            else
            {
                // New formulas start at the default 15 percent waste.
                _waste = DEFAULT_WST;
            }
        }

        protected override void SetFormulaVars()
        {
            // The base values are written first, then the waste entry is added under its own tag.
            base.SetFormulaVars();

            SetVar(TAG_WASTE, _waste);
        }

        public override double Calculate()
        {
            // A zero bundle count would divide by zero in the final rounding, so the result is 0
            // and Answer is left untouched.
            if (_bundle == 0) { return 0.0; }

            //Single Hip Area
            double roofArea1 = Math.Sqrt(_roof1Rise * _roof1Rise + 0.25 * _roof1Width * _roof1Width);
            // roofArea1 holds the hypotenuse of the rise and half the width; doubling it for both
            // faces and multiplying by the length gives a sloped area.
            double roofSlopeLength1 = roofArea1 * 2.0 * _roof1Length;

            double roofSlopeLength2 = 0.0;
            // The two tie-in checks are independent, so roof 3 is counted whenever IsRoof2TieIn is
            // true, even if roof 2 is not.
            if (IsRoof1TieIn)
            {
                double roofArea2 = Math.Sqrt(_roof2Rise * _roof2Rise + 0.25 * _roof2Width * _roof2Width);
                roofSlopeLength2 = roofArea2 * 2.0 * _roof2Length;
            }


            double roofSlopeLength3 = 0.0;
            if (IsRoof2TieIn)
            {
                double roofArea3 = Math.Sqrt(_roof3Rise * _roof3Rise + 0.25 * _roof3Width * _roof3Width);
                roofSlopeLength3 = roofArea3 * 2.0 * _roof3Length;
            }



            //INCLUDING WASTE
            Answer = Math.Ceiling(((roofSlopeLength1 + roofSlopeLength2 + roofSlopeLength3) * (1.0 + _waste * 0.01) / 100.0) * _bundle) / _bundle;


            // Example: rise 6, width 20, length 30, no tie-ins, waste 15, bundle 3 gives
            // sqrt(136)*2*30 ≈ 699.71, times 1.15 ≈ 804.67, /100 ≈ 8.047, times 3 ≈ 24.14, ceiling
            // 25, /3 ≈ 8.333.
            return (Answer);
        }

        public override FormulaType FormulaType { get { return FormulaType.HipRoofSlopeWithWaste; } }
    }


}
