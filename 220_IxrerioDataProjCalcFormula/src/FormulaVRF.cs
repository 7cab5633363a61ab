/*
 * Estimates framing material for a vaulted roof from its length, width, rise, rafter width and
 * spacing, and a count of doubled rafters. The constructor either restores these inputs from the
 * symbol-tree storage, keyed by the tag constants, or sets them to the minimum limits.
 * SetFormulaVars writes the same inputs back under the same tags, including the two free-text calc
 * strings. Calculate derives a side length from rise and half-width, multiplies it by a rafter
 * count and adds terms that grow with length, rounding up at several steps; FormulaVRFProperties
 * reports the limits and step sizes.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaVRF : BaseFormula
    {
        private const string FORMULA_NAME = "VRF";


        //Settings
        private const string TAG_LENGTH = "LEN";
        private const string TAG_LENGTH_CALC = "LENCalc";
        private const string TAG_WIDTH = "WID";
        private const string TAG_WIDTH_CALC = "WIDCalc";
        private const string TAG_RISE = "Rise";
        private const string TAG_RAFTER_WIDTH = "RftWID";
        private const string TAG_RAFTER_CENTER = "RftCTR";
        private const string TAG_COUNT = "cDblRft";

        /// <summary>
        /// This field has no initializer, so it is 0: a new formula starts with no doubled rafters,
        /// and the reported minimum count is 0 unless something assigns the field.
        /// </summary>
        public static double MIN_CNT;

        public static double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
        
        public static double MIN_WID = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_WID = BaseFormula.ConvertToFeet(10000, 0);
        
        public static double MIN_RISE = BaseFormula.ConvertToFeet(0, 1);
        public static double MAX_RISE = BaseFormula.ConvertToFeet(20, 0);

        public static double MAX_CNT = 99;

        public static double MIN_RAFTER_WIDTH = BaseFormula.ConvertToFeet(0, 4);

        public static double MIN_RAFTER_CENTER = BaseFormula.ConvertToFeet(0, 12);


        //Backing fields
        private double
            _length,
            _width,
            _rise,
            _rafterWidth,
            _rafterCenter,
            _count;
        private string
            _widthCalc = "";           
            

        //Calculation inputs
        public double Length { get { return _length; } set { _length = value; } }
        public double Width { get { return _width; } set { _width = value; } }
        public string WidthCalc { get { return _widthCalc; } set { _widthCalc = value; } }
        public double Rise { get { return _rise; } set { _rise = value; } }
        public double RafterWidth { get { return _rafterWidth; } set { _rafterWidth = value; } }
        public double RafterCenter { get { return _rafterCenter; } set { _rafterCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }


        public FormulaVRF(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object alias = GetVar(BaseFormula.TAG_ALIAS);
            DfltName = Alias = RS.PCF_ROOF;
            
            if (alias != null)
            {
                //Settings
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                _length = (double)(this.GetMeasurementVar(TAG_LENGTH));
                _lengthCalc = (string)(GetVar(TAG_LENGTH_CALC));
                _width = (double)(this.GetMeasurementVar(TAG_WIDTH));
                // A null stored object casts to a null string without error; SetFormulaVars later
                // saves that null as an empty string.
                _widthCalc = (string)(GetVar(TAG_WIDTH_CALC));
                _rise = (double)(this.GetMeasurementVar(TAG_RISE));
                _rafterWidth = (double)(this.GetMeasurementVar(TAG_RAFTER_WIDTH));
                _rafterCenter = (double)(this.GetMeasurementVar(TAG_RAFTER_CENTER));
                // This unboxes GetVar's object result, so the count must be stored as a boxed
                // double or the cast throws.
                _count = (double)(GetVar(TAG_COUNT));
            }
            else
            {
                // No calc string is set on this path, so _widthCalc keeps its empty initializer.
                _length = MIN_LEN;
                _rafterWidth = MIN_RAFTER_WIDTH;
                _width = MIN_WID;
                _rafterCenter = MIN_RAFTER_CENTER;
                _rise = MIN_RISE;
                _count = MIN_CNT;
            }
        }


        protected override void SetFormulaVars()
        {
            //Settings
            SetVar(TAG_LENGTH, _length);
            SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar(TAG_WIDTH, _width);
            SetVar(TAG_WIDTH_CALC, _widthCalc ?? "");
            SetVar(TAG_RISE, _rise);
            SetVar(TAG_RAFTER_WIDTH, _rafterWidth);
            SetVar(TAG_RAFTER_CENTER, _rafterCenter);                
            SetVar(TAG_COUNT, _count);
        }


        public override double Calculate()
        {
            // d is the hypotenuse of the rise and half the width, and ftx rounds d up to the next
            // even number: rise 4 and width 6 give d = sqrt(16 + 9) = 5 and ftx = ceil(2.5) * 2 =
            // 6.
            double
                d = Math.Sqrt(_rise * _rise + ((0.25) * _width * _width)),
                ftx = Math.Ceiling(d / 2.0) * 2.0,
                rfts = (Math.Ceiling((_length / _rafterCenter) + 2.0) * 2.0) + _count,
                dblfasrt = (Math.Ceiling((_length / 2)) * ((_rafterWidth * 12.0) + 2.0)),
                miscrft = Math.Ceiling((_length / 2.0)) * 8.0 * _rafterWidth,
                lf = (ftx * rfts * 2.0 * _rafterWidth);
            
            // Continuing with length 10, spacing 2, rafter width 0.5 and count 1: rfts = ceil(10 /
            // 2 + 2) * 2 + 1 = 15, dblfasrt = ceil(5) * (0.5 * 12 + 2) = 40, miscrft = 5 * 8 * 0.5
            // = 20 and lf = 6 * 15 * 2 * 0.5 = 90, so Answer = ceil(150) = 150, which is stored as
            // well as returned.
            Answer = Math.Ceiling(dblfasrt + miscrft + lf);
            return Answer;
        }


        public override FormulaType FormulaType
        {
            get { return FormulaType.VaultedCeiling; }
        }

    }


    /// <summary>
    /// Reports the VRF length, width and rise limits times 1524, with counts and increments passed
    /// through unscaled; the doubled-rafter minimum reads MIN_CNT, which is 0 unless assigned.
    /// </summary>
    public class FormulaVRFProperties
    {
        //Informational
        public static double MaxRoofLengthProperty { get { return FormulaVRF.MAX_LEN * 1524; } }
        public static double MinRoofLengthProperty { get { return FormulaVRF.MIN_LEN * 1524; } }

        public static double MaxRoofWidthProperty { get { return FormulaVRF.MAX_WID * 1524; } }
        public static double MinRoofWidthProperty { get { return FormulaVRF.MIN_WID * 1524; } }

        public static double MaxRiseProperty { get { return FormulaVRF.MAX_RISE * 1524; } }
        public static double MinRiseProperty { get { return FormulaVRF.MIN_RISE * 1524; } }

        public static double MaxDoubledRafterCountProperty { get { return FormulaVRF.MAX_CNT; } }
        public static double MinDoubledRafterCountProperty { get { return FormulaVRF.MIN_CNT; } }

        public static double RoofLengthIncrementProperty { get { return 127; } }
        public static double RoofWidthIncrementProperty { get { return 127; } }
        public static double RiseIncrementProperty { get { return 254; } }
        public static double DoubledRafterCountIncrementProperty { get { return 1; } }
    }
}
