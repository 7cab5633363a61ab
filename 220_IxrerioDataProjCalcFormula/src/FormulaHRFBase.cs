/*
 * Keeps the rise, length and width of up to three roof sections plus a bundle count, and persists
 * them through the BaseFormula variable store. The constructor takes the formula name and display
 * alias from the derived class. It then either restores every field from saved tags, when an alias
 * was saved before, or fills them with the minimum limits. SetFormulaVars writes the same fields
 * back under the same tags. Derived formulas such as FormulaGRF read the protected fields directly
 * in their own Calculate, while the base Calculate only sets Answer to 0.
 */
using System;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    /// Calculate with the polygon 
    /// shape's roof
    public class FormulaHRFBase : BaseFormula
	{
        #region Variables
        /// <summary>
        /// These storage keys are shared by the constructor and SetFormulaVars; renaming one
        /// without the other leaves saved values unreadable.
        /// </summary>
        private const string TAG_ROOF1_LENGTH = "Roof1LEN";
        private const string TAG_ROOF1_WIDTH = "Roof1WID";
        private const string TAG_ROOF1_LENGTH_CALC = "Roof1LENCalc";
        private const string TAG_ROOF1_WIDTH_CALC = "Roof1WIDCalc";
        private const string TAG_ROOF1_RISE = "Roof1Rise";
        private const string TAG_ROOF2_LENGTH = "Roof2LEN";
        private const string TAG_ROOF2_WIDTH = "Roof2WID";
        private const string TAG_ROOF2_LENGTH_CALC = "Roof2LENCalc";
        private const string TAG_ROOF2_WIDTH_CALC = "Roof2WIDCalc";
        private const string TAG_ROOF2_RISE = "Roof2Rise";
        private const string TAG_ROOF3_LENGTH = "Roof3LEN";
        private const string TAG_ROOF3_WIDTH = "Roof3WID";
        private const string TAG_ROOF3_LENGTH_CALC = "Roof3LENCalc";
        private const string TAG_ROOF3_WIDTH_CALC = "Roof3WIDCalc";
        private const string TAG_ROOF3_RISE = "Roof3Rise";
        private const string TAG_BUNDLE = "BPS";

        /// <summary>
        /// These fields are protected so derived Calculate methods can read them directly; the
        /// properties below are plain pass-throughs to them.
        /// </summary>
        protected double _roof1Length;
        protected double _roof1Width;
        /// <summary>
        /// The calc strings start empty from field initialization, before the constructor body
        /// runs. The constructor then either overwrites them from storage or sets them to empty
        /// again.
        /// </summary>
        protected string _roof1LengthCalc = string.Empty;
        protected string _roof1WidthCalc = string.Empty;
        protected double _roof1Rise;
        protected double _roof2Length;
        protected double _roof2Width;
        protected string _roof2LengthCalc = string.Empty;
        protected string _roof2WidthCalc = string.Empty;
        protected double _roof2Rise;
        protected double _roof3Length;
        protected double _roof3Width;
        protected string _roof3LengthCalc = string.Empty;
        protected string _roof3WidthCalc = string.Empty;
        protected double _roof3Rise;
        /// <summary>
        /// In FormulaGRF the rounded result is divided by _bundle, and FormulaGRF returns 0 early
        /// when _bundle is 0.
        /// </summary>
        protected double _bundle;

        #region Minimum and Maximum for roof, bundle, waste
        /// <summary>
        /// These public, mutable statics supply the fresh-formula defaults; MIN_ROOF_RISE uses the
        /// two-argument ConvertToFeet overload.
        /// </summary>
        public static double MIN_ROOF_LEN = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_LEN = BaseFormula.ConvertToFeet(300);
        public static double MIN_ROOF_WID = BaseFormula.ConvertToFeet(1);
        public static double MAX_ROOF_WID = BaseFormula.ConvertToFeet(300);
        public static double MIN_ROOF_RISE = BaseFormula.ConvertToFeet(0, 1);
        public static double MAX_ROOF_RISE = BaseFormula.ConvertToFeet(20);
        /// <summary>
        /// The bundle limits are plain counts and are not converted.
        /// </summary>
        public static double MIN_BUN = 2;
        public static double MAX_BUN = 5;
        public static double MIN_WST = 0;
        public static double MAX_WST = 30;
        #endregion
        #endregion

        #region Properties

        public double Roof1Length
        {
            get { return _roof1Length; }
            set { _roof1Length = value; }
        }

        public double Roof1Width
        {
            get { return _roof1Width; }
            set { _roof1Width = value; }
        }

        public string Roof1LengthCalc
        {
            get { return _roof1LengthCalc; }
            set { _roof1LengthCalc = value; }
        }

        public string Roof1WidthCalc
        {
            get { return _roof1WidthCalc; }
            set { _roof1WidthCalc = value; }
        }

        public double Roof1Rise
        {
            get { return _roof1Rise; }
            set { _roof1Rise = value; }
        }

        public double Roof2Length
        {
            get { return _roof2Length; }
            set { _roof2Length = value; }
        }

        public double Roof2Width
        {
            get { return _roof2Width; }
            set { _roof2Width = value; }
        }

        public string Roof2LengthCalc
        {
            get { return _roof2LengthCalc; }
            set { _roof2LengthCalc = value; }
        }

        public string Roof2WidthCalc
        {
            get { return _roof2WidthCalc; }
            set { _roof2WidthCalc = value; }
        }

        public double Roof2Rise
        {
            get { return _roof2Rise; }
            set { _roof2Rise = value; }
        }

        public double Roof3Length
        {
            get { return _roof3Length; }
            set { _roof3Length = value; }
        }

        public double Roof3Width
        {
            get { return _roof3Width; }
            set { _roof3Width = value; }
        }

        public string Roof3LengthCalc
        {
            get { return _roof3LengthCalc; }
            set { _roof3LengthCalc = value; }
        }

        public string Roof3WidthCalc
        {
            get { return _roof3WidthCalc; }
            set { _roof3WidthCalc = value; }
        }

        public double Roof3Rise
        {
            get { return _roof3Rise; }
            set { _roof3Rise = value; }
        }

        public double Bundle
        {
            get { return _bundle; }
            set { _bundle = value; }
        }

        /// <summary>
        /// In FormulaGRF.Calculate, IsRoof1TieIn gates roof 2 and IsRoof2TieIn gates roof 3; both
        /// flags start false.
        /// </summary>
        private bool _isRoof1TieIn;

        public bool IsRoof1TieIn
        {
            get { return _isRoof1TieIn; }
            set { _isRoof1TieIn = value; }
        }

        private bool _isRoof2TieIn;

        public bool IsRoof2TieIn
        {
            get { return _isRoof2TieIn; }
            set { _isRoof2TieIn = value; }
        }
        #endregion

        /// <summary>
        /// The alias is the display name supplied by the derived class; it becomes DfltName and the
        /// initial Alias before any stored alias replaces it.
        /// </summary>
        public FormulaHRFBase(ABSymbolTree3Doc storage, String formulaName,string alias)
            : base(storage, formulaName)
        {
            // read alias from storage if any else create a new alias                           
            object aliasObj = GetVar(TAG_ALIAS);
            DfltName = alias;
            Alias = alias;
            // restore from storage initially
            if (aliasObj != null)
            {
                // When a stored alias is found, every field is restored. GetVar values are unboxed
                // directly, so each tag must hold a value of the cast type; a missing or
                // differently typed entry throws instead of defaulting.
                Alias = (string)GetVar(TAG_ALIAS);
                _roof1Length = (double)GetMeasurementVar(TAG_ROOF1_LENGTH);
                _roof1LengthCalc = (string)GetVar(TAG_ROOF1_LENGTH_CALC);
                _roof1Width = (double)GetMeasurementVar(TAG_ROOF1_WIDTH);
                _roof1WidthCalc = (string)GetVar(TAG_ROOF1_WIDTH_CALC);
                _roof1Rise = (double)GetMeasurementVar(TAG_ROOF1_RISE);
                _roof2Length = (double)GetMeasurementVar(TAG_ROOF2_LENGTH);
                _roof2LengthCalc = (string)GetVar(TAG_ROOF2_LENGTH_CALC);
                _roof2Width = (double)GetMeasurementVar(TAG_ROOF2_WIDTH);
                _roof2WidthCalc = (string)GetVar(TAG_ROOF2_WIDTH_CALC);
                _roof2Rise = (double)GetMeasurementVar(TAG_ROOF2_RISE);
                _roof3Length = (double)GetMeasurementVar(TAG_ROOF3_LENGTH);
                _roof3LengthCalc = (string)GetVar(TAG_ROOF3_LENGTH_CALC);
                _roof3Width = (double)GetMeasurementVar(TAG_ROOF3_WIDTH);
                _roof3WidthCalc = (string)GetVar(TAG_ROOF3_WIDTH_CALC);
                _roof3Rise = (double)GetMeasurementVar(TAG_ROOF3_RISE);
                // Bundle is read with GetVar rather than GetMeasurementVar, unlike the rise,
                // length and width values.
                _bundle = (double)GetVar(TAG_BUNDLE);
            }
            else
            {
                // For a fresh formula, the calc strings are empty, every length and width is at
                // its minimum, every rise is at MIN_ROOF_RISE, and the bundle is at MIN_BUN, which
                // is 2.
                _roof1LengthCalc = "";
                _roof1WidthCalc = "";
                _roof2LengthCalc = "";
                _roof2WidthCalc = "";
                _roof3LengthCalc = "";
                _roof3WidthCalc = "";
                _roof1Length = MIN_ROOF_LEN;
                _roof1Width = MIN_ROOF_WID;
                _roof1Rise = MIN_ROOF_RISE;
                _roof2Length = MIN_ROOF_LEN;
                _roof2Width = MIN_ROOF_WID;
                _roof2Rise = MIN_ROOF_RISE;
                _roof3Length = MIN_ROOF_LEN;
                _roof3Width = MIN_ROOF_WID;
                _roof3Rise = MIN_ROOF_RISE;
                _bundle = MIN_BUN;
            }
        }

        /// <summary>
        /// Writes each field under its tag. A null calc string is saved as an empty string, so the
        /// constructor's string casts get a value on reload.
        /// </summary>
        protected override void SetFormulaVars()
        {
            SetVar(TAG_ROOF1_LENGTH, _roof1Length);
            SetVar(TAG_ROOF1_LENGTH_CALC, _roof1LengthCalc ?? "");
            SetVar(TAG_ROOF1_WIDTH, _roof1Width);
            SetVar(TAG_ROOF1_WIDTH_CALC, _roof1WidthCalc ?? "");
            SetVar(TAG_ROOF1_RISE, _roof1Rise);
            SetVar(TAG_ROOF2_LENGTH,_roof2Length);
            SetVar(TAG_ROOF2_LENGTH_CALC, _roof2LengthCalc ?? "");
            SetVar(TAG_ROOF2_WIDTH, _roof2Width);
            SetVar(TAG_ROOF2_WIDTH_CALC, _roof2WidthCalc ?? "");
            SetVar(TAG_ROOF2_RISE, _roof2Rise);
            SetVar(TAG_ROOF3_LENGTH, _roof3Length);
            SetVar(TAG_ROOF3_LENGTH_CALC, _roof3LengthCalc ?? "");
            SetVar(TAG_ROOF3_WIDTH, _roof3Width);
            SetVar(TAG_ROOF3_WIDTH_CALC, _roof3WidthCalc ?? "");
            SetVar(TAG_ROOF3_RISE, _roof3Rise);
            SetVar(TAG_BUNDLE, _bundle);
        }

        public override double Calculate()
        {
            // The base result is 0; subclasses such as FormulaGRF override this with the actual
            // computation.
            Answer = 0;
            return Answer;
        }

        public override FormulaType FormulaType
        {
            // FormulaGRF overrides this with GableSlope, so HipRoofSlope applies only to this
            // class and to any subclass that does not override it.
            get { return FormulaType.HipRoofSlope; }
        }
	}
}
