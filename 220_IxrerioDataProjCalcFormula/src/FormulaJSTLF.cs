/*
 * Computes a lineal total for a joist system from its length, width, joist spacing and span count,
 * kept in document storage under fixed tags. The constructor reloads the saved values when a
 * stored alias exists and otherwise uses the minimum constants. SetFormulaVars writes the same
 * tags back. Calculate combines joist runs and end-cap planks into Answer. FormulaJSTLFProperties
 * exposes the limits, with the length and width bounds scaled by 1524.0.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaJSTLFProperties
    {
        public static double MaxSystemLengthProperty { get { return (FormulaJSTLF.MAX_LEN * 1524.0); } }
        public static double MinSystemLengthProperty { get { return (FormulaJSTLF.MIN_LEN * 1524.0); } }
        public static double MaxSystemWidthProperty { get { return (FormulaJSTLF.MAX_WID * 1524.0); } }
        public static double MinSystemWidthProperty { get { return (FormulaJSTLF.MIN_WID * 1524.0); } }
        public static double MaxSpanCountProperty { get { return FormulaJSTLF.MAX_CNT; } }
        public static double MinSpanCountProperty { get { return FormulaJSTLF.MIN_CNT; } }

        /// <summary>
        /// The step sizes are fixed values, independent of the MIN and MAX constants.
        /// </summary>
        public static double SystemLengthIncrementProperty { get { return (127.0); } }
        public static double SystemWidthIncrementProperty { get { return (127.0); } }
        public static double SpanCountIncrementProperty { get { return (1.0); } }
    }

    public class FormulaJSTLF : BaseFormula
    {
        private const string FORMULA_NAME = "JSTLF";
        public static double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
        public static double MIN_WID = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_WID = BaseFormula.ConvertToFeet(500, 0);
        public static double MIN_CNT = 1;
        public static double MAX_CNT = 20;
        public static double MIN_JOIST_CENTER = BaseFormula.ConvertToFeet(0, 12);

        private const string TAG_LENGTH = "LEN";
        private const string TAG_LENGTH_CALC = "LENCalc";
        private const string TAG_WIDTH = "WID";
        private const string TAG_WIDTH_CALC = "WIDCalc";
        private const string TAG_JOIST_CENTER = "JstCTR";
        private const string TAG_COUNT = "cSpan";

        private double _length;
        private double _width;
        private double _joistCenter;
        private double _count;

        public double Length { get { return _length; } set { _length = value; } }
        public double Width { get { return _width; } set { _width = value; } }
        public string WidthCalc { get { return _widthCalc; } set { _widthCalc = value; } }
        public double JoistCenter { get { return _joistCenter; } set { _joistCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        private string _widthCalc = string.Empty;
        public FormulaJSTLF(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {

            // og is read before Alias is set below; a non-null value marks a saved formula whose
            // fields are reloaded.
            object og = GetVar(BaseFormula.TAG_ALIAS);

            DfltName = Alias = RS.PCF_JST_SYS;

            if (og != null)
            {
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                // The casts unbox the stored entries, so measurement tags must hold boxed doubles
                // and the alias and calc tags must hold strings.
                _length = (double)GetMeasurementVar(TAG_LENGTH);
                _lengthCalc = (string)GetVar(TAG_LENGTH_CALC);
                _width = (double)GetMeasurementVar(TAG_WIDTH);
                _widthCalc = (string)GetVar(TAG_WIDTH_CALC);
                _joistCenter = (double)GetMeasurementVar(TAG_JOIST_CENTER);
                _count = (double)GetVar(TAG_COUNT);
            }
            else
            {
                // New formulas start at the minimum length, width and spacing, with one span.
                _length = MIN_LEN;
                _width = MIN_WID;
                _joistCenter = MIN_JOIST_CENTER;
                _count = MIN_CNT;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH, _length);
            // Null calc strings are written as empty strings.
            SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar(TAG_WIDTH, _width);
            SetVar(TAG_WIDTH_CALC, _widthCalc ?? "");
            SetVar(TAG_JOIST_CENTER, _joistCenter);
            SetVar(TAG_COUNT, _count);
        }

        public override double Calculate()
        {
            // Guards the two divisors below; a zero spacing or span count returns 0 and leaves
            // Answer unchanged.
            if (_joistCenter == 0.0 || _count == 0.0) { return 0.0; }

            // Example: length 20, spacing 1, 2 spans gives ceil(21)*2 = 42 joists.
            double numJoist = Math.Ceiling(_length / _joistCenter + 1) * _count;
            // The width per span is rounded up to an even whole number; width 15 over 2 spans
            // gives ceil(3.75)*2 = 8.
            double numEndCapSpan = Math.Ceiling(_width / _count / 2.0) * 2.0;
            // Length 20 with 2 spans gives ceil(20*3) = 60.
            double numEndCapPlank = Math.Ceiling(_length * (_count + 1));          //END CAP PLANKS

            // No final rounding is applied; the example gives 42*8 + 60 = 396.
            Answer = (numJoist * numEndCapSpan + numEndCapPlank);

            return Answer;
        }

        public override FormulaType FormulaType { get { return FormulaType.JoistLinealFeet; } }
    }


}
