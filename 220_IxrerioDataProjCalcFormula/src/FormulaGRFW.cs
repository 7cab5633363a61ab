/*
 * Estimates a gable roof whose first section has two rafter lengths, which it averages, and
 * applies a caller-set waste percentage instead of a fixed allowance. It uses the FormulaGRFBase
 * properties plus its own Waste property. The constructor restores these from storage when an
 * alias was saved, or sets minimum defaults otherwise. SetFormulaVars writes them back under the
 * same tags, and Calculate combines the current values into Answer.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    /// <summary>
    /// for Hip Roof, Gable Roof, Valley Roof without user defined  
    /// calculation
    /// </summary>
    /// 
    /// the hips define the outer line of each dimension
    /// for each formula roof must be parametized by the pitch
    public class FormulaGRFW : FormulaGRFBase
    {
        #region Variants
        private const String FORMULA_NAME = "GRFW";
        private const string TAG_ROOF1_LENGTH = "Roof1LEN";
        private const string TAG_ROOF1_LENGTH_CALC = "Roof1LENCalc";
        private const string TAG_RAFTER1_LENGTH = "Rft1LEN";
        private const string TAG_RAFTER2_LENGTH = "Rft2LEN";
        private const string TAG_ROOF2_LENGTH = "Roof2LEN";
        private const string TAG_ROOF2_LENGTH_CALC = "Roof2LENCalc";
        private const string TAG_ROOF2_WIDTH = "Roof2WID";
        private const string TAG_ROOF2_WIDTH_CALC = "Roof2WIDCalc";
        private const string TAG_ROOF2_RAFTER_LENGTH = "Roof2RftLEN";
        private const string TAG_ROOF3_LENGTH = "Roof3LEN";
        private const string TAG_ROOF3_LENGTH_CALC = "Roof3LENCalc";
        private const string TAG_ROOF3_WIDTH = "Roof3WID";
        private const string TAG_ROOF3_WIDTH_CALC = "Roof3WIDCalc";
        private const string TAG_ROOF3_RAFTER_LENGTH = "Roof3RftLEN";
        private const string TAG_BUNDLE = "BPS";
        /// <summary>
        /// Waste has its own tag, and it is the only tag here that the constructor reads with a
        /// null check.
        /// </summary>
        private const string TAG_WASTE = "Waste";

        #region Minimum and Maximum for roof, rafter, bundle, waste
        /// <summary>
        /// These are public, mutable statics; they supply the fresh-formula defaults and feed
        /// FormulaGRFWProperties.
        /// </summary>
        public static double MIN_ROOF_LEN = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_LEN = BaseFormula.ConvertToFeet(300);
        public static double MIN_ROOF_WID = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_WID = BaseFormula.ConvertToFeet(300);
        public static double MIN_RAFTER_LEN = BaseFormula.ConvertToFeet(1);
        public static double MAX_RAFTER_LEN = BaseFormula.ConvertToFeet(26);
        public static double MIN_BUN = 2;
        public static double MAX_BUN = 5;
        public static double MIN_WST = 0;
        public static double MAX_WST = 30;
        #endregion
        #endregion

        #region Constructor
        public FormulaGRFW(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            // read alias from storage if any else create a new alias
            object aliasObj = GetVar(TAG_ALIAS);
            // The defaults are assigned first and are replaced by the stored alias only when one
            // was found.
            DfltName = Alias = RS.PCF_GBL_ROOF;
            // restore from storage initially
            if (aliasObj != null)
            {
                Alias = (String)GetVar(TAG_ALIAS);
                Roof1Length = (double)GetMeasurementVar(TAG_ROOF1_LENGTH);
                Roof1LengthCalc = (string)GetVar(TAG_ROOF1_LENGTH_CALC);
                Rafter1Length = (double)GetMeasurementVar(TAG_RAFTER1_LENGTH);
                Rafter2Length = (double)GetMeasurementVar(TAG_RAFTER2_LENGTH);
                Roof2Length = (double)GetMeasurementVar(TAG_ROOF2_LENGTH);
                Roof2LengthCalc = (string)GetVar(TAG_ROOF2_LENGTH_CALC);
                Roof2Width = (double)GetMeasurementVar(TAG_ROOF2_WIDTH);
                Roof2WidthCalc = (string)GetVar(TAG_ROOF2_WIDTH_CALC);
                Roof2RafterLength = (double)GetMeasurementVar(TAG_ROOF2_RAFTER_LENGTH);
                Roof3Length = (double)GetMeasurementVar(TAG_ROOF3_LENGTH);
                Roof3LengthCalc = (string)GetVar(TAG_ROOF3_LENGTH_CALC);
                Roof3Width = (double)GetMeasurementVar(TAG_ROOF3_WIDTH);
                Roof3WidthCalc = (string)GetVar(TAG_ROOF3_WIDTH_CALC);
                Roof3RafterLength = (double)GetMeasurementVar(TAG_ROOF3_RAFTER_LENGTH);
                // These are direct unbox casts, so when an alias exists each tag must hold a value
                // of exactly the cast type, or the cast throws.
                Bundle = (double)GetVar(TAG_BUNDLE);
                // Waste is stored as a percentage from 0 to 30; older data saved without this
                // tag falls back to the minimum.
                object wasteObj = GetVar(TAG_WASTE);
                Waste = wasteObj != null ? (double)wasteObj : MIN_WST;
            }
            else
            {
                // For a fresh formula, every length starts at a minimum and Waste starts at 0. The
                // calc strings and tie-in flags are not assigned here, so they keep their property
                // defaults of null and false.
                Roof1Length = MIN_ROOF_LEN;
                Rafter1Length = MIN_ROOF_WID;
                Rafter2Length = MIN_RAFTER_LEN;
                Roof2Length = MIN_ROOF_LEN;
                Roof2Width = MIN_ROOF_WID;
                Roof2RafterLength = MIN_RAFTER_LEN;
                Roof3Length = MIN_ROOF_LEN;
                Roof3Width = MIN_ROOF_WID;
                Roof3RafterLength = MIN_RAFTER_LEN;
                Bundle = MIN_BUN;
                Waste = MIN_WST;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// The waste percentage; Calculate multiplies the area by 1 + Waste/100.
        /// </summary>
        public double Waste
        {
            get;
            set;
        }
        #endregion

        #region Private Methods
        /**
         * Set the specific variable
         */
        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF1_LENGTH, Roof1Length);
            // A null calc string is written as an empty string, so a reload gets a non-null value.
            SetVar(TAG_ROOF1_LENGTH_CALC, Roof1LengthCalc ?? "");
            SetVar(TAG_RAFTER1_LENGTH, Rafter1Length);
            SetVar(TAG_RAFTER2_LENGTH, Rafter2Length);
            SetVar(TAG_ROOF2_LENGTH, Roof2Length);
            SetVar(TAG_ROOF2_LENGTH_CALC, Roof2LengthCalc ?? "");
            SetVar(TAG_ROOF2_WIDTH, Roof2Width);
            SetVar(TAG_ROOF2_WIDTH_CALC, Roof2WidthCalc ?? "");
            SetVar(TAG_ROOF2_RAFTER_LENGTH, Roof2RafterLength);
            SetVar(TAG_ROOF3_LENGTH, Roof3Length);
            SetVar(TAG_ROOF3_LENGTH_CALC, Roof3LengthCalc ?? "");
            SetVar(TAG_ROOF3_WIDTH, Roof3Width);
            SetVar(TAG_ROOF3_WIDTH_CALC, Roof3WidthCalc ?? "");
            SetVar(TAG_ROOF3_RAFTER_LENGTH, Roof3RafterLength);
            SetVar(TAG_BUNDLE, Bundle);
            SetVar(TAG_WASTE,Waste);
        }
        #endregion

        public override double Calculate()
        {
            // A zero bundle returns 0 at once, which skips the division below and leaves Answer
            // untouched.
            if (Bundle == 0)
            {
                return 0;
            }
            // Roof 1's area uses the mean of its two rafter lengths. Example: rafters of 10 and 14
            // give 12, and with Roof1Length 10, size1 = 2*10*12 = 240.
            double averageRafterLengthOfFacet1 = 0.5*(Rafter1Length + Rafter2Length);
            double size1 = 2 * Roof1Length * averageRafterLengthOfFacet1;
            double size2 = 0;
            double size3 = 0;
            // Roofs 2 and 3 are counted only when their tie-in flags are set.
            if (IsRoof1TieIn)
            {
                size2 = 2*Roof2RafterLength*Roof2Length;
            }
            if (IsRoof2TieIn)
            {
                size3 = 2*Roof3RafterLength*Roof3Length;
            }

            // Waste scales the area before rounding up to whole 1/Bundle steps. Example: area 240,
            // Waste 20 and Bundle 2 give ceil(240*1.2/100*2) = ceil(5.76) = 6, so Answer is 3.
            Answer = Math.Ceiling((size1 + size2 + size3)*(1 + (Waste*0.01))/100*Bundle)/Bundle;
            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.GableWithWaste; }
        }

    }
}
