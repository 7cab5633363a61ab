/*
 * Estimates vaulted-roof framing from roof width, fascia length, rise, a slope value, rafter width
 * and spacing, and a count of doubled rafters. The constructor restores these inputs from the
 * symbol-tree storage when an alias is stored there, or otherwise starts from the minimum limits.
 * SetFormulaVars saves the same seven tags the constructor reads, so a new input must be added to
 * both. Calculate combines a main rafter run, a second run derived from rise and slope, and extras
 * that grow with the fascia length; FormulaVRFTProperties exposes the limits and step sizes.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaVRFT : BaseFormula
    {
        [NotNull]
        private const string FORMULA_NAME = "VRFT";


        //Settings
        [NotNull]
        private const string TAG_ROOF_WIDTH = "WID";
        [NotNull]
        private const string TAG_FASCIA_LENGTH = "FasciaLEN";
        [NotNull]
        private const string TAG_RISE = "Rise";
        [NotNull]
        private const string TAG_RAFTER_WIDTH = "RftWID";
        [NotNull]
        private const string TAG_RAFTER_CENTER = "RftCTR";
        [NotNull]
        private const string TAG_COUNT = "cDblRft";
        [NotNull]
        private const string TAG_SLOPE = "MRoofSlope";

        /// <summary>
        /// This field has no initializer, so it is 0, which is both the starting doubled-rafter
        /// count and the reported minimum.
        /// </summary>
        public static double MIN_CNT;

        public static double MIN_ROOF_WID = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_ROOF_WID = BaseFormula.ConvertToFeet(999, 0);
        
        public static double MIN_FASCIA_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_FASCIA_LEN = BaseFormula.ConvertToFeet(999, 0);

        public static double MIN_RISE = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_RISE = BaseFormula.ConvertToFeet(25, 0);

        public static double MAX_CNT = 99;

        /// <summary>
        /// The slope limits are plain numbers not passed through ConvertToFeet, and the Properties
        /// class reports them unscaled.
        /// </summary>
        public static double MIN_SLOPE = 2;
        public static double MAX_SLOPE = 20;

        public static double MIN_RAFTER_WIDTH = BaseFormula.ConvertToFeet(0, 4);

        public static double MIN_RAFTER_CENTER = BaseFormula.ConvertToFeet(0, 12);


        //Backing fields
        private double
            _roofWidth,
            _fasciaLength,
            _rise,
            _rafterWidth,
            _rafterCenter,
            _count,
            _slope;


        //Calculation inputs
        public double RoofWidth { get { return _roofWidth; } set { _roofWidth = value; } }
        public double FasciaLength { get { return _fasciaLength; } set { _fasciaLength = value; } }
        public double Rise { get { return _rise; } set { _rise = value; } }
        public double RafterWidth { get { return _rafterWidth; } set { _rafterWidth = value; } }
        public double RafterCenter { get { return _rafterCenter; } set { _rafterCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }
        public double Slope { get { return _slope; } set { _slope = value; } }


        public FormulaVRFT(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object alias = GetVar(BaseFormula.TAG_ALIAS);
            DfltName = Alias = RS.PCF_ROOF;
            
            if (alias != null)
            {
                //Settings
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                _roofWidth = (double)(this.GetMeasurementVar(TAG_ROOF_WIDTH));
                _fasciaLength = (double)(this.GetMeasurementVar(TAG_FASCIA_LENGTH));
                _rise = (double)(this.GetMeasurementVar(TAG_RISE));
                _rafterWidth = (double)(this.GetMeasurementVar(TAG_RAFTER_WIDTH));
                _rafterCenter = (double)(this.GetMeasurementVar(TAG_RAFTER_CENTER));
                _count = (double)(GetVar(TAG_COUNT));
                // Count and slope are read with GetVar rather than GetMeasurementVar and then
                // unboxed, so each must be stored as a boxed double.
                _slope = (double)(GetVar(TAG_SLOPE));
            }
            else
            {
                _roofWidth = MIN_ROOF_WID;
                _fasciaLength = MIN_FASCIA_LEN;
                _rise = MIN_RISE;
                _rafterWidth = MIN_RAFTER_WIDTH;
                _rafterCenter = MIN_RAFTER_CENTER;
                _count = MIN_CNT;
                _slope = MIN_SLOPE;
            }
        }


        protected override void SetFormulaVars()
        {
            //Settings
            SetVar(TAG_ROOF_WIDTH, _roofWidth);
            SetVar(TAG_FASCIA_LENGTH, _fasciaLength);
            SetVar(TAG_RISE, _rise);
            SetVar(TAG_RAFTER_WIDTH, _rafterWidth);
            SetVar(TAG_RAFTER_CENTER, _rafterCenter);
            SetVar(TAG_COUNT, _count);
            SetVar(TAG_SLOPE, _slope);
        }


        public override double Calculate()
        {
            // _slope divides into l, and _rafterCenter divides into r2 and rafter, so a zero in
            // either ends the calculation early with 0.
            if(_rafterCenter == 0 || _slope == 0)
                return 0;
             
            // r is the hypotenuse of the rise and half the roof width, and r1 rounds it up to an
            // even number; l is rise * 6 / slope, rounded up and doubled; l2 to l4 turn the
            // hypotenuse of l and r into an even length and a board total. With rise 4, width 6
            // and slope 4: r = 5, r1 = 6, l = ceil(24 / 4) * 2 = 12, l2 = sqrt(144 + 25) = 13 and
            // l3 = 14.
            double
                r = Math.Sqrt(_rise * _rise + ((0.25) * _roofWidth * _roofWidth)),
                r1 = (Math.Ceiling(r / 2.0) * 2.0),
                r2 = (Math.Ceiling((_fasciaLength / _rafterCenter) + 1.0) * 2.0) + _count,
                dblfasrt = Math.Ceiling((_fasciaLength / 2)) * ((_rafterWidth * 12.0) + 2.0),
                miscrft = Math.Ceiling((_fasciaLength / 2.0)) * 8.0 * _rafterWidth,
                l = Math.Ceiling(_rise * 6.0 / _slope) * 2.0,
                l2 = Math.Sqrt(l * l + r * r),
                l3 = Math.Ceiling(l2 / 2.0) * 2.0,
                l4 = (l3 * ((_rafterWidth * 12.0) + 2.0)) / 3.0,
                rafter = Math.Ceiling(l / _rafterCenter) + r2,
                rafterpcs = r1 * rafter * 2.0 * _rafterWidth;

            // Continuing with fascia 10, spacing 2, rafter width 0.5 and count 1: r2 = ceil(5 + 1)
            // * 2 + 1 = 13, dblfasrt = 5 * 8 = 40, miscrft = 20, l4 = 14 * 8 / 3 ≈ 37.33, rafter =
            // ceil(12 / 2) + 13 = 19 and rafterpcs = 6 * 19 * 2 * 0.5 = 114. The sum, 211.33,
            // rounds up to 212.
            Answer = Math.Ceiling(dblfasrt + miscrft + l4 + rafterpcs);
            return Answer;
        }


        public override FormulaType FormulaType
        {
            get { return FormulaType.VaultedCeilingTieIn; }
        }

    }


    /// <summary>
    /// Width, fascia and rise limits are scaled by 1524 as in the other formulas, while the slope
    /// and count limits and all increments are returned as they are.
    /// </summary>
    public class FormulaVRFTProperties
    {
        //Informational
        public static double MaxRoofWidthProperty { get { return FormulaVRFT.MAX_ROOF_WID * 1524; } }
        public static double MinRoofWidthProperty { get { return FormulaVRFT.MIN_ROOF_WID * 1524; } }

        public static double MaxFasciaLengthProperty { get { return FormulaVRFT.MAX_FASCIA_LEN * 1524; } }
        public static double MinFasciaLengthProperty { get { return FormulaVRFT.MIN_FASCIA_LEN * 1524; } }

        public static double MaxRiseProperty { get { return FormulaVRFT.MAX_RISE * 1524; } }
        public static double MinRiseProperty { get { return FormulaVRFT.MIN_RISE * 1524; } }

        public static double MaxSlopeProperty { get { return FormulaVRFT.MAX_SLOPE; } }
        public static double MinSlopeProperty { get { return FormulaVRFT.MIN_SLOPE; } }

        public static double MaxDoubledRafterCountProperty { get { return FormulaVRFT.MAX_CNT; } }
        public static double MinDoubledRafterCountProperty { get { return FormulaVRFT.MIN_CNT; } }

        public static double RoofWidthIncrementProperty { get { return 762; } }
        public static double FasciaLengthIncrementProperty { get { return 762; } }
        public static double RiseIncrementProperty { get { return 254; } }
        public static double SlopeIncrementProperty { get { return 1; } }
        public static double DoubledRafterCountIncrementProperty { get { return 1; } }
    }
}
