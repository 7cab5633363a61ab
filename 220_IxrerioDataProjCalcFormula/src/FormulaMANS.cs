/*
 * Computes a mansard-roof amount from the lower-roof footprint, rafter length, upper-roof
 * footprint, a waste percentage and a bundle count. The result is area divided by 100 with waste
 * added, rounded up to a multiple of 1/_bundle. The constructor reloads every dimension, calc
 * string, bundle count and waste value from document storage when a stored alias exists, and
 * otherwise starts from the minimum constants. SetFormulaVars writes the same tags back for the
 * next load, and Calculate derives Answer from the current fields. FormulaMANSProperties exposes
 * the limits, with the length, width and rafter bounds scaled by 1524.0.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaMANSProperties
    {
        /// <summary>
        /// Dimension bounds are multiplied by 1524.0; the bundle and waste bounds pass through
        /// unscaled.
        /// </summary>
        public static double MaxLengthProperty { get { return (FormulaMANS.MAX_ROOF_LEN) * 1524.0; } }
        public static double MinLengthProperty { get { return (FormulaMANS.MIN_ROOF_LEN) * 1524.0; } }
        public static double MaxWidthProperty { get { return (FormulaMANS.MAX_ROOF_WID) * 1524.0; } }
        public static double MinWidthProperty { get { return (FormulaMANS.MIN_ROOF_WID) * 1524.0; } }
        public static double MaxRafterLengthProperty { get { return (FormulaMANS.MAX_RAFTER_LEN) * 1524.0; } }
        public static double MinRafterLengthProperty { get { return (FormulaMANS.MIN_RAFTER_LEN) * 1524.0; } }
        public static double MaxBundlesProperty { get { return FormulaMANS.MAX_BUN; } }
        public static double MinBundlesProperty { get { return FormulaMANS.MIN_BUN; } }

        public static double MaxWasteProperty { get { return FormulaMANS.MAX_WST; } }
        public static double MinWasteProperty { get { return FormulaMANS.MIN_WST; } }

        /// <summary>
        /// A fixed step value, independent of the MIN and MAX constants.
        /// </summary>
        public static double IncrementProperty { get { return (254.0); } }
    }


    public class FormulaMANS : BaseFormula
    {
        private const string FORMULA_NAME = "MANS";
        public static double MIN_ROOF_LEN = BaseFormula.ConvertToFeet(2, 0);
        public static double MAX_ROOF_LEN = BaseFormula.ConvertToFeet(10000, 0);
        public static double MIN_ROOF_WID = BaseFormula.ConvertToFeet(2, 0);
        public static double MAX_ROOF_WID = BaseFormula.ConvertToFeet(10000, 0);
        public static double MIN_RAFTER_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_RAFTER_LEN = BaseFormula.ConvertToFeet(26, 0);
        /// <summary>
        /// Bundle counts range from 2 to 5, and waste from 0 to 35 percent.
        /// </summary>
        public static double MIN_BUN = 2;
        public static double MAX_BUN = 5;
        public static double MAX_WST = 35;
        public static double MIN_WST = 0;

        private const string TAG_LROOF_LENGTH = "LRoofLEN";
        private const string TAG_LROOF_WIDTH = "LRoofWID";
        private const string TAG_LROOF_LENGTH_CALC = "LRoofLENCalc";
        private const string TAG_LROOF_WIDTH_CALC = "LRoofWIDCalc";
        private const string TAG_RAFTER_LENGTH = "RftLEN";
        private const string TAG_UROOF_LENGTH = "URoofLEN";
        private const string TAG_UROOF_WIDTH = "URoofWID";
        private const string TAG_UROOF_LENGTH_CALC = "URoofLENCalc";
        private const string TAG_UROOF_WIDTH_CALC = "URoofWIDCalc";
        /// <summary>
        /// These two tags hold plain numbers read with GetVar, unlike the dimension tags, which go
        /// through GetMeasurementVar.
        /// </summary>
        private const string TAG_BUNDLE = "cBundles";
        private const string TAG_WASTE = "Waste";

        private double _lowerRoofLength;
        private double _lowerRoofWidth;
        private double _rafterLength;
        private double _upperRoofLength;
        private double _upperRoofWidth;
        private double _bundle;
        private double _waste;
        public double LowerRoofLength { get { return _lowerRoofLength; } set { _lowerRoofLength = value; } }
        public double LowerRoofWidth { get { return _lowerRoofWidth; } set { _lowerRoofWidth = value; } }
        public string LowerRoofLengthCalc { get { return _lowerRoofLengthCalc; } set { _lowerRoofLengthCalc = value; } }
        public string LowerRoofWidthCalc { get { return _lowerRoofWidthCalc; } set { _lowerRoofWidthCalc = value; } }
        public double RafterLength { get { return _rafterLength; } set { _rafterLength = value; } }
        public double UpperRoofLength { get { return _upperRoofLength; } set { _upperRoofLength = value; } }
        public double UpperRoofWidth { get { return _upperRoofWidth; } set { _upperRoofWidth = value; } }
        public string UpperRoofLengthCalc { get { return _upperRoofLengthCalc; } set { _upperRoofLengthCalc = value; } }
        public string UpperRoofWidthCalc { get { return _upperRoofWidthCalc; } set { _upperRoofWidthCalc = value; } }
        public double Bundle { get { return _bundle; } set { _bundle = value; } }
        public double Waste { get { return _waste; } set { _waste = value; } }

        /// <summary>
        /// The calc strings start empty for a new formula; the constructor replaces them when saved
        /// values exist.
        /// </summary>
        private string _lowerRoofLengthCalc = "";
        private string _lowerRoofWidthCalc = "";
        private string _upperRoofLengthCalc = "";
        private string _upperRoofWidthCalc = "";

        public FormulaMANS(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {

            // og is read before Alias is set below; a non-null value marks a saved formula.
            object og = GetVar(BaseFormula.TAG_ALIAS);

            DfltName = Alias = RS.PCF_ROOF;

            if (og != null)
            {
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                // Each entry is unboxed by a cast, so dimension, bundle and waste tags must hold
                // boxed doubles and the alias and calc tags must hold strings.
                _lowerRoofLength = (double)GetMeasurementVar(TAG_LROOF_LENGTH);
                _lowerRoofLengthCalc = (string)GetVar(TAG_LROOF_LENGTH_CALC);
                _lowerRoofWidth = (double)GetMeasurementVar(TAG_LROOF_WIDTH);
                _lowerRoofWidthCalc = (string)GetVar(TAG_LROOF_WIDTH_CALC);
                _rafterLength = (double)GetMeasurementVar(TAG_RAFTER_LENGTH);
                _upperRoofLength = (double)GetMeasurementVar(TAG_UROOF_LENGTH);
                _upperRoofLengthCalc = (string)GetVar(TAG_UROOF_LENGTH_CALC);
                _upperRoofWidth = (double)GetMeasurementVar(TAG_UROOF_WIDTH);
                _upperRoofWidthCalc = (string)GetVar(TAG_UROOF_WIDTH_CALC);
                _bundle = (double)GetVar(TAG_BUNDLE);
                _waste = (double)GetVar(TAG_WASTE);
            }
            else
            {
                // The upper roof reuses the lower roof's minimum length and width; waste starts at
                // 0 and bundles at 2.
                _lowerRoofLength = MIN_ROOF_LEN;
                _lowerRoofWidth = MIN_ROOF_WID;
                _rafterLength = MIN_RAFTER_LEN;
                _upperRoofLength = MIN_ROOF_LEN;
                _upperRoofWidth = MIN_ROOF_WID;
                _bundle = MIN_BUN;
                _waste = MIN_WST;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LROOF_LENGTH, _lowerRoofLength);
            // Null calc strings are written as empty strings.
            SetVar(TAG_LROOF_LENGTH_CALC, _lowerRoofLengthCalc ?? "");
            SetVar(TAG_LROOF_WIDTH, _lowerRoofWidth);
            SetVar(TAG_LROOF_WIDTH_CALC, _lowerRoofWidthCalc ?? "");
            SetVar(TAG_RAFTER_LENGTH, _rafterLength);
            SetVar(TAG_UROOF_LENGTH, _upperRoofLength);
            SetVar(TAG_UROOF_LENGTH_CALC, _upperRoofLengthCalc ?? "");
            SetVar(TAG_UROOF_WIDTH, _upperRoofWidth);
            SetVar(TAG_UROOF_WIDTH_CALC, _upperRoofWidthCalc ?? "");
            SetVar(TAG_BUNDLE, _bundle);
            SetVar(TAG_WASTE, _waste);
        }

        public override double Calculate()
        {
            // A zero bundle count would divide by zero in the final rounding, so 0 is returned and
            // Answer is left unchanged.
            if (_bundle == 0) { return 0.0; }

            //YIELD
            double frontBackSlopeArea = 2.0 * (_lowerRoofLength * _rafterLength + _lowerRoofWidth * _rafterLength);
            // The sloped area is the rafter length times the lower perimeter, 2*(L*R + W*R), and
            // the cupola adds the flat upper footprint; for example, L 30, W 20, R 10 and an upper
            // roof of 20 by 10 give 1000 + 200 = 1200.
            double cupolaArea = _upperRoofLength * _upperRoofWidth;

            // Waste is given as a percentage, so 10 becomes 0.10.
            double wasteRatio = _waste / 100.0;
            double totalArea = frontBackSlopeArea + cupolaArea;
            // Continuing the example with waste 10 and bundle 3: 1200*1.1 = 1320, /100 = 13.2,
            // times 3 = 39.6, ceiling 40, /3 ≈ 13.333.
            Answer = Math.Ceiling((totalArea * (1.0 + wasteRatio)) / 100.0 * _bundle) / _bundle;


            return Answer;
        }

        public override FormulaType FormulaType { get { return FormulaType.MansardRoof; } }
    }


}
