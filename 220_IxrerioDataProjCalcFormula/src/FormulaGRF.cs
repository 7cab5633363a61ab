/*
 * Computes a gable-roof figure from the rise, width and length of up to three roof sections. The
 * dimensions and tie-in flags it uses are held in the protected fields of FormulaHRFBase, which
 * the base constructor restores or defaults.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    /// <summary>
    /// for Hip Roof, Gable Roof, Valley Roof with user defined  
    /// calculation
    /// </summary>
    /// the hips define the outer line of each dimension
    /// for each formula roof must be parametized by the pitch
    public class FormulaGRF : FormulaHRFBase
    {
        #region Variants
        private const String FORMULA_NAME = "GRF";
        #endregion

        #region Constructor
        public FormulaGRF(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME,RS.PCF_GBL_ROOF)
        {
        }
        #endregion

        public override double Calculate()
        {
            if (_bundle == 0)
            {
                return 0;
            }
            double facet1 = 0;
            double facet2 = 0;
            double facet3 = 0;
            double q;
            double r;
            double s;

            // Slope length of one side is the hypotenuse of the rise and half the width, since
            // 0.25*w*w equals (w/2)². Example: rise 3 and width 8 give sqrt(9 + 16) = 5.
            facet1 = Math.Sqrt(_roof1Rise*_roof1Rise + (0.25*_roof1Width*_roof1Width));
            q = facet1*2*_roof1Length;
            // Roof 2 counts only when IsRoof1TieIn is set, and roof 3 only when IsRoof2TieIn is
            // set; otherwise its area is 0.
            if (this.IsRoof1TieIn)
            {
                facet2 = Math.Sqrt(_roof2Rise*_roof2Rise + (0.25*_roof2Width*_roof2Width));
                r = facet2*2*_roof2Length;
            }
            else
            {
                r = 0;
            }
            if (this.IsRoof2TieIn)
            {
                facet3 = Math.Sqrt(_roof3Rise*_roof3Rise + (0.25*_roof3Width*_roof3Width));
                s = facet3*2*_roof3Length;
            }
            else
            {
                s = 0;
            }
            if (_bundle > 0)
            {
                // Adds 10%, divides by 100 and rounds up to whole 1/_bundle steps. Example: area
                // 100 and bundle 3 give ceil(3.3) = 4, so Answer is 4/3. A negative bundle yields
                // 0.
                Answer = Math.Ceiling((q + r + s)*1.1/100*_bundle)/_bundle;
            }
            else
            {
                Answer = 0;
            }
            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.GableSlope; }
        }
    }
}
