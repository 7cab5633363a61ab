/*
 * Defines a shared property set for gable formulas, and FormulaGRF2, which works from roof lengths
 * and rafter lengths rather than from rise and width. FormulaGRFBase holds plain auto-properties
 * with no storage logic of its own. FormulaGRF2 fills those properties in its constructor, either
 * from values saved under fixed tags when an alias is present or from the minimum limits. It
 * writes them back under the same tags in SetFormulaVars. Calculate reads the current property
 * values, so callers may change them between construction and calculation.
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
    /// 
    /// the hips define the outer line of each dimension
    /// for each formula roof must be parametized by the pitch
    public abstract class FormulaGRFBase : BaseFormula
    {
        /// <summary>
        /// The constructor is protected, so only derived formulas such as FormulaGRF2 and
        /// FormulaGRFW construct this class; it reads no stored values itself, and each derived
        /// class restores and saves the properties it uses.
        /// </summary>
        protected FormulaGRFBase(ABSymbolTree3Doc storage, String xpert)
            : base(storage, xpert)
        { }

        public double Roof1Length
        {
            get;
            set;
        }
        public string Roof1LengthCalc
        {
            get;
            set;
        }
        public double Rafter1Length
        {
            get;
            set;
        }
        public double Rafter2Length
        {
            get;
            set;
        }
        public double Roof2Length
        {
            get;
            set;
        }
        public double Roof2Width
        {
            get;
            set;
        }
        public string Roof2LengthCalc
        {
            get;
            set;
        }
        public string Roof2WidthCalc
        {
            get;
            set;
        }
        public double Roof2RafterLength
        {
            get;
            set;
        }
        public double Roof3Length
        {
            get;
            set;
        }
        public double Roof3Width
        {
            get;
            set;
        }
        public string Roof3LengthCalc
        {
            get;
            set;
        }
        public string Roof3WidthCalc
        {
            get;
            set;
        }
        public double Roof3RafterLength
        {
            get;
            set;
        }
        public double Bundle
        {
            get;
            set;
        }
        /// <summary>
        /// In the derived Calculate methods, IsRoof1TieIn decides whether roof 2 is counted and
        /// IsRoof2TieIn decides whether roof 3 is.
        /// </summary>
        public bool IsRoof1TieIn
        {
            get;
            set;
        }
        public bool IsRoof2TieIn
        {
            get;
            set;
        }

    }


    /// <summary>
    /// for Hip Roof, Gable Roof, Valley Roof without user defined  
    /// calculation
    /// </summary>
    /// 
    /// the hips define the outer line of each dimension
    /// for each formula roof must be parametized by the pitch
    public class FormulaGRF2 : FormulaGRFBase
    {
        #region Variants
        private const String FORMULA_NAME = "GRF2";
        /// <summary>
        /// These are storage keys; each must match between the constructor's reads and
        /// SetFormulaVars' writes, or saved values will not come back on reload.
        /// </summary>
        private const string TAG_ROOF1_LENGTH = "Roof1LEN";
        private const string TAG_ROOF1_LENGTH_CALC = "Roof1LENCalc";
        private const string TAG_ROOF1_RAFTER_LENGTH = "Roof1RftLEN";
        private const string TAG_ROOF2_LENGTH = "Roof2LEN";
        private const string TAG_ROOF2_WIDTH = "Roof2WID";
        private const string TAG_ROOF2_LENGTH_CALC = "Roof2LENCalc";
        private const string TAG_ROOF2_WIDTH_CALC = "Roof2WIDCalc";
        private const string TAG_ROOF2_RAFTER_LENGTH = "Roof2RftLEN";
        private const string TAG_ROOF3_LENGTH = "Roof3LEN";
        private const string TAG_ROOF3_WIDTH = "Roof3WID";
        private const string TAG_ROOF3_LENGTH_CALC = "Roof3LENCalc";
        private const string TAG_ROOF3_WIDTH_CALC = "Roof3WIDCalc";
        private const string TAG_ROOF3_RAFTER_LENGTH = "Roof3RftLEN";
        private const string TAG_BUNDLE = "BPS";
        private const string TAG_IS_ROOF1_TIE_IN = "IsRoof1TieIn";
        private const string TAG_IS_ROOF2_TIE_IN = "IsRoof2TieIn";

        #region Minimum and Maximum for roof, rafter and bundle
        /// <summary>
        /// These are public, mutable statics converted through BaseFormula.ConvertToFeet. They
        /// serve as the defaults for a new formula and are also read by FormulaGRF2Properties, so
        /// changing one changes both.
        /// </summary>
        public static double MIN_ROOF_LEN = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_LEN = BaseFormula.ConvertToFeet(300);
        public static double MIN_ROOF_WID = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_WID = BaseFormula.ConvertToFeet(300);
        public static double MIN_MAIN_RAFTER_LENGTH = BaseFormula.ConvertToFeet(8);
        public static double MAX_MAIN_RAFTER_LENGTH = BaseFormula.ConvertToFeet(999);
        public static double MIN_OTHER_RAFTER_LENGTH = BaseFormula.ConvertToFeet(4);
        public static double MAX_OTHER_RAFTER_LENGTH = BaseFormula.ConvertToFeet(999);
        public static double MIN_BUN = 2;
        public static double MAX_BUN = 5;
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// The rafter length for roof 1 used by Calculate; this class uses it in place of the
        /// inherited Rafter1Length and Rafter2Length.
        /// </summary>
        public double Roof1RafterLength
        {
            get;
            set;
        }
        #endregion

        #region Constructor
        public FormulaGRF2(ABSymbolTree3Doc storage)
            : base(storage, FORMULA_NAME)
        {
            // The alias is read before the defaults are assigned. A non-null stored alias signals
            // that this formula was saved before and that every other tag can be read back.
            object aliasObj = GetVar(TAG_ALIAS);
            DfltName = Alias = RS.PCF_GBL_ROOF;
            // restore from storage initially
            if (aliasObj != null)
            {
                Alias = (String)GetVar(TAG_ALIAS);
                Roof1Length = (double)GetMeasurementVar(TAG_ROOF1_LENGTH);
                Roof1LengthCalc = (string)GetVar(TAG_ROOF1_LENGTH_CALC);
                Roof1RafterLength = (double)GetMeasurementVar(TAG_ROOF1_RAFTER_LENGTH);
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
                // GetVar returns an object, so these casts unbox. The stored value must be a boxed
                // double or bool of exactly that type, and a missing tag throws rather than
                // falling back to a default.
                Bundle = (double)GetVar(TAG_BUNDLE);
                IsRoof1TieIn = (bool)GetVar(TAG_IS_ROOF1_TIE_IN);
                IsRoof2TieIn = (bool)GetVar(TAG_IS_ROOF2_TIE_IN);
            }
            else
            {
                // For a fresh formula, the calc strings start empty and every dimension starts at
                // its minimum. Both tie-in flags keep their default of false, so only roof 1
                // counts until a caller sets them.
                Roof1LengthCalc = "";
                Roof2LengthCalc = "";
                Roof2WidthCalc = "";
                Roof3LengthCalc = "";
                Roof3WidthCalc = "";
                Roof1Length = MIN_ROOF_LEN;
                Roof1RafterLength = MIN_MAIN_RAFTER_LENGTH;
                Roof2Length = MIN_ROOF_LEN;
                Roof2Width = MIN_ROOF_WID;
                Roof2RafterLength = MIN_OTHER_RAFTER_LENGTH;
                Roof3Length = MIN_ROOF_LEN;
                Roof3Width = MIN_ROOF_WID;
                Roof3RafterLength = MIN_OTHER_RAFTER_LENGTH;
                Bundle = MIN_BUN;
            }
        }
        #endregion

        #region Private Methods

        /**
         * Set the specific variable
         */
        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF1_LENGTH, Roof1Length);
            // A null calc string is saved as an empty string, so the string casts in the
            // constructor get a value on reload.
            SetVar(TAG_ROOF1_LENGTH_CALC, Roof1LengthCalc ?? "");
            SetVar(TAG_ROOF1_RAFTER_LENGTH, Roof1RafterLength);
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
            // The tie-in flags are saved as well, matching the constructor, so roofs 2 and 3 stay
            // included after a reload.
            SetVar(TAG_BUNDLE,Bundle);
            SetVar(TAG_IS_ROOF1_TIE_IN, IsRoof1TieIn);
            SetVar(TAG_IS_ROOF2_TIE_IN, IsRoof2TieIn);
        }
        #endregion

        public override double Calculate()
        {
            // A zero bundle returns 0 before any area is computed and leaves Answer as it was.
            if (Bundle == 0)
            {
                return 0;
            }
            // Each roof has two sides, so the area is length times rafter length, doubled.
            // Example: length 10 and rafter 12 give 240.
            double flat1 = 2 * Roof1Length * Roof1RafterLength;
            double flat2 = 0;
            double flat3 = 0;
            if (IsRoof1TieIn)
            {
                flat2 = 2 * Roof2Length * Roof2RafterLength;
            }
            if (this.IsRoof2TieIn)
            {
                flat3 = 2 * Roof3Length * Roof3RafterLength;
            }

            double totalFlat = flat1 + flat2 + flat3;
            if (Bundle != 0)
            {
                // Adds 10%, divides by 100 and rounds up to whole 1/Bundle steps. Example: a total
                // of 240 with Bundle 3 gives ceil(2.64*3) = ceil(7.92) = 8, so Answer is 8/3,
                // about 2.67.
                Answer = Math.Ceiling(totalFlat * 1.1 / 100 * Bundle) / Bundle;
            }
            else
            {
                Answer = 0;
            }
            return Answer;
        }

        public override FormulaType FormulaType
        {
            get { return FormulaType.Gable; }
        }

    }
}
