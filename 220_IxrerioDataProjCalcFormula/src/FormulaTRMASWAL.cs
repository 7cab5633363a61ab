/*
 * Estimates a trapezoid-shaped masonry wall from a length, a thickness, two end heights and a wall
 * count. The constructor either restores these inputs from the symbol-tree storage or starts them
 * at the minimum limits. SetFormulaVars writes them back under the same tag constants, so load and
 * save must share a constant for a value to round-trip. Calculate turns the inputs into a
 * rounded-up area total, and FormulaTRMASWALProperties reports the static limits, scaled by 1524,
 * plus fixed step sizes.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaTRMASWAL : BaseFormula
    {
        private const string FORMULA_NAME = "TRMASWAL";
        
        
        //Settings
        private const string TAG_LENGTH = "LEN";
        private const string TAG_LENGTH_CALC = "LENCALC";
        private const string TAG_THICK = "TALLHI";
        private const string TAG_TALL_HEIGHT = "SHORTHI";
        private const string TAG_SHORT_HEIGHT = "THK";
        private const string TAG_COUNT = "CWALL";
               

        /// <summary>
        /// The limits are public static and not readonly, so the Properties class below reads their
        /// current values on every call.
        /// </summary>
        public static double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
        
        public static double MIN_HI = BaseFormula.ConvertToFeet(0, 2);
        public static double MAX_HI = BaseFormula.ConvertToFeet(20, 0);
            
        public static double MIN_CNT = 1;
        public static double MAX_CNT = 50;

        public static double MIN_THICKNESS = BaseFormula.ConvertToFeet(0, 6);
       


        //Backing fields
        private double
            _length,
            _thick,
            _tallHeight,
            _shortHeight,
            _count;
            

        //Calculation inputs
        public double Length { get { return _length; } set { _length = value; } }
        public double Thick { get { return _thick; } set { _thick = value; } }
        public double TallHeight { get { return _tallHeight; } set { _tallHeight = value; } }
        public double ShortHeight { get { return _shortHeight; } set { _shortHeight = value; } }
        public double Count { get { return _count; } set { _count = value; } }


        /// <summary>
        /// Reading the alias first decides the path: a stored alias means this storage already
        /// holds saved settings, so every input is read back; otherwise the inputs start at their
        /// minimums.
        /// </summary>
        public FormulaTRMASWAL(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object alias = GetVar(BaseFormula.TAG_ALIAS);
            // Both names start as the resource default; Alias is replaced below only when a stored
            // alias exists, while DfltName keeps the default.
            DfltName = Alias = RS.PCF_MAS_WALL;
            
            if (alias != null)
            {
                //Settings
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                _length = (double)(this.GetMeasurementVar(TAG_LENGTH));
                _lengthCalc = (string)(GetVar(TAG_LENGTH_CALC));
                _thick = (double)(this.GetMeasurementVar(TAG_THICK));
                _tallHeight = (double)(this.GetMeasurementVar(TAG_TALL_HEIGHT));
                _shortHeight = (double)(this.GetMeasurementVar(TAG_SHORT_HEIGHT));
                // GetVar returns object, so this unboxes: a null count throws
                // NullReferenceException and a value boxed as anything but double throws
                // InvalidCastException.
                _count = (double)(GetVar(TAG_COUNT));
            }
            else
            {
                _length = MIN_LEN;
                _thick = MIN_THICKNESS;
                _tallHeight = MIN_HI;
                _shortHeight = MIN_HI;
                _count = MIN_CNT;
            }

        }


        protected override void SetFormulaVars()
        {
            //Settings
            SetVar(TAG_LENGTH, _length);
            // A null calc string is saved as an empty string, so the tag always holds a string.
            SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar(TAG_THICK, _thick);            
            SetVar(TAG_TALL_HEIGHT, _tallHeight);
            SetVar(TAG_SHORT_HEIGHT, _shortHeight);
            SetVar(TAG_COUNT, _count);
        }


        public override double Calculate()
        {
            // The length times the mean of the two end heights, times the count, rounded up:
            // length 10, heights 4 and 2 and count 3 give 10 * 6 / 2 * 3 = 90, and length 10.5
            // gives 94.5, which rounds up to 95.
            Answer = Math.Ceiling(_length * (_tallHeight + _shortHeight) / 2.0 * _count);
            return Answer;
        }


        public override FormulaType FormulaType
        {
            get { return FormulaType.TrapezoidMasonry; }
        }
    }


    /// <summary>
    /// Reports each input's range as the formula's current limit times 1524, plus fixed increments;
    /// both end heights share the MIN_HI/MAX_HI pair, and the count is reported unscaled.
    /// </summary>
    public class FormulaTRMASWALProperties
    {
        //Informational
        public static double MaxLengthProperty { get { return FormulaTRMASWAL.MAX_LEN * 1524; } }
        public static double MinLengthProperty { get { return FormulaTRMASWAL.MIN_LEN * 1524; } }

        public static double MaxTallestEndHeightProperty { get { return FormulaTRMASWAL.MAX_HI * 1524; } }
        public static double MinTallestEndHeightProperty { get { return FormulaTRMASWAL.MIN_HI * 1524; } }

        public static double MaxShortestEndHeightProperty { get { return FormulaTRMASWAL.MAX_HI * 1524; } }
        public static double MinShortestEndHeightProperty { get { return FormulaTRMASWAL.MIN_HI * 1524; } }

        public static double MaxSegmentCountProperty { get { return FormulaTRMASWAL.MAX_CNT; } }
        public static double MinSegmentCountProperty { get { return FormulaTRMASWAL.MIN_CNT; } }

        public static double LengthIncrementProperty { get { return 127; } }
        public static double TallestEndHeightIncrementProperty { get { return 762; } }
        public static double ShortestEndHeightIncrementProperty { get { return 762; } }
        public static double SegmentCountIncrementProperty { get { return 1; } }
    }
}
