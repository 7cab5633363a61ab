/*
 * Computes a masonry-wall quantity from wall length, height and segment count, with the values
 * kept in document storage under fixed tags. The constructor reloads the length, height,
 * thickness, count and their calc strings when a stored alias exists, and otherwise uses the
 * minimum constants. SetFormulaVars writes the same tags back, and Calculate sets Answer from the
 * current fields. FormulaMASWALLProperties exposes the limits, with the length and height bounds
 * scaled by 1524.0 and fixed step sizes.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaMASWALLProperties
    {
        /// <summary>
        /// Length and height bounds are multiplied by 1524.0; the segment count bounds pass through
        /// unscaled, from 1 to 50.
        /// </summary>
        public static double MaxLengthProperty { get { return (FormulaMASWALL.MAX_LEN) * 1524.0; } }
        public static double MinLengthProperty { get { return (FormulaMASWALL.MIN_LEN) * 1524.0; } }
        public static double MaxHeightProperty { get { return (FormulaMASWALL.MAX_HGT) * 1524.0; } }
        public static double MinHeightProperty { get { return (FormulaMASWALL.MIN_HGT) * 1524.0; } }
        public static double MaxSegmentCountProperty { get { return FormulaMASWALL.MAX_CNT; } }
        public static double MinSegmentCountProperty { get { return FormulaMASWALL.MIN_CNT; } }

        /// <summary>
        /// The step sizes are fixed values, independent of the MIN and MAX constants.
        /// </summary>
        public static double LengthIncrementProperty { get { return (127.0); } }
        public static double HeightIncrementProperty { get { return (127.0); } }
        public static double SegmentCountIncrementProperty { get { return (1.0); } }
    }


    public class FormulaMASWALL : BaseFormula
    {
        private const string FORMULA_NAME = "MASWALL";
        public static double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
        public static double MIN_HGT = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_HGT = BaseFormula.ConvertToFeet(40, 0);
        public static double MIN_CNT = 1;
        public static double MAX_CNT = 50;
        public static double MIN_THICKNESS = BaseFormula.ConvertToFeet(0, 12);

        private const string TAG_LENGTH = "LEN";
        private const string TAG_LENGTH_CALC = "LENCalc";
        private const string TAG_HEIGHT = "HI";
        private const string TAG_HEIGHT_CALC = "HICalc";
        private const string TAG_THICK = "THK";
        private const string TAG_COUNT = "cWall";

        private double _length;
        private double _height;
        private double _thick;
        private double _count;

        public double Length { get { return _length; } set { _length = value; } }
        public double Height { get { return _height; } set { _height = value; } }
        public string HeightCalc { get { return _heightCalc; } set { _heightCalc = value; } }
        public double Thick { get { return _thick; } set { _thick = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        /// <summary>
        /// Starts empty for a new formula; the constructor replaces it when saved values exist.
        /// </summary>
        private string _heightCalc = "";

        public FormulaMASWALL(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {

            // og is read before Alias is set below; a non-null value marks a saved formula whose
            // fields are reloaded.
            object og = GetVar(BaseFormula.TAG_ALIAS);

            DfltName = Alias = RS.PCF_MAS_WALL;

            if (og != null)
            {
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                // The casts unbox stored entries, so measurement and count tags must hold boxed
                // doubles and the alias and calc tags must hold strings.
                _length = (double)GetMeasurementVar(TAG_LENGTH);
                _lengthCalc = (string)GetVar(TAG_LENGTH_CALC);
                _height = (double)GetMeasurementVar(TAG_HEIGHT);
                _heightCalc = (string)GetVar(TAG_HEIGHT_CALC);
                _thick = (double)GetMeasurementVar(TAG_THICK);
                _count = (double)GetVar(TAG_COUNT);
            }
            else
            {
                // New formulas start at the minimum length, height and thickness, with one
                // segment.
                _length = MIN_LEN;
                _height = MIN_HGT;
                _thick = MIN_THICKNESS;
                _count = MIN_CNT;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH, _length);
            // Null calc strings are written as empty strings, so storage never receives null for
            // these tags.
            SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar(TAG_HEIGHT, _height);
            SetVar(TAG_HEIGHT_CALC, _heightCalc ?? "");
            SetVar(TAG_THICK, _thick);
            SetVar(TAG_COUNT, _count);
        }

        public override double Calculate()
        {
            // Nothing is divided, so no zero guard is needed; a zero factor yields 0. The product
            // is rounded up to a whole number, so length 10.3, height 8 and count 1 give
            // ceil(82.4) = 83.
            Answer = Math.Ceiling(_length * _height * _count);
            return (Answer);
        }



        public override FormulaType FormulaType { get { return FormulaType.MasonryWall; } }
    }


}
