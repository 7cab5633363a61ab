/*
 * Computes a board-feet figure for a joist system from its length, width, joist width, joist
 * spacing and span count. All of these values are kept in document storage under fixed tags. The
 * constructor either reloads the saved measurements and calc strings, when a stored alias exists,
 * or starts from the minimum constants. SetFormulaVars writes the same tags back. Calculate
 * derives Answer from the current fields. FormulaJSTBFProperties exposes the length and width
 * limits scaled by 1524.0, together with fixed step sizes.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Core.Sys;


namespace Ixrerio.Data.ProjCalcFormula
{
    public class FormulaJSTBFProperties
    {
        public static double MaxSystemLengthProperty { get { return (FormulaJSTBF.MAX_LEN * 1524.0); } }
        public static double MinSystemLengthProperty { get { return (FormulaJSTBF.MIN_LEN * 1524.0); } }
        public static double MaxSystemWidthProperty { get { return (FormulaJSTBF.MAX_WID * 1524.0); } }
        public static double MinSystemWidthProperty { get { return (FormulaJSTBF.MIN_WID * 1524.0); } }
        public static double MaxSpanCountProperty { get { return FormulaJSTBF.MAX_CNT; } }
        public static double MinSpanCountProperty { get { return FormulaJSTBF.MIN_CNT; } }

        /// <summary>
        /// The step sizes are fixed values, independent of the MIN and MAX constants.
        /// </summary>
        public static double SystemLengthIncrementProperty { get { return (127.0); } }
        public static double SystemWidthIncrementProperty { get { return (127.0); } }
        public static double SpanCountIncrementProperty { get { return (1.0); } }
    }


    public class FormulaJSTBF : BaseFormula
    {
        private const string FORMULA_NAME = "JSTBF";
        public static double MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_LEN = BaseFormula.ConvertToFeet(10000, 0);
        public static double MIN_WID = BaseFormula.ConvertToFeet(1, 0);
        public static double MAX_WID = BaseFormula.ConvertToFeet(500, 0);
        public static double MIN_CNT = 1;
        public static double MAX_CNT = 20;
        public static double MIN_JOIST_WIDTH = BaseFormula.ConvertToFeet(0, 4);
        public static double MIN_JOIST_CENTER = BaseFormula.ConvertToFeet(0, 12);

        private const string TAG_LENGTH = "LEN";
        private const string TAG_LENGTH_CALC = "LENCalc";
        private const string TAG_WIDTH = "WID";
        private const string TAG_WIDTH_CALC = "WIDCalc";
        private const string TAG_JOIST_WIDTH = "JstWID";
        private const string TAG_JOIST_CENTER = "JstCTR";
        private const string TAG_COUNT = "cSpan";

        private double _length;
        private double _width;
        private double _joistWidth;
        private double _joistCenter;
        private double _count;
        public double Length { get { return _length; } set { _length = value; } }
        public double Width { get { return _width; } set { _width = value; } }
        public string WidthCalc { get { return _widthCalc; } set { _widthCalc = value; } }
        public double JoistWidth { get { return _joistWidth; } set { _joistWidth = value; } }
        public double JoistCenter { get { return _joistCenter; } set { _joistCenter = value; } }
        public double Count { get { return _count; } set { _count = value; } }

        private string _widthCalc = "";
        public FormulaJSTBF(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {

            // og is captured before Alias is assigned below, so the check reflects what storage
            // held when construction began.
            object og = GetVar(BaseFormula.TAG_ALIAS);

            DfltName = Alias = RS.PCF_JST_SYS;

            if (og != null)
            {
                Alias = (string)GetVar(BaseFormula.TAG_ALIAS);
                // Each value is unboxed by a cast: measurement tags must hold boxed doubles, and
                // the alias and calc tags must hold strings.
                _length = (double)GetMeasurementVar(TAG_LENGTH);
                _lengthCalc = (string)GetVar(TAG_LENGTH_CALC);
                _width = (double)GetMeasurementVar(TAG_WIDTH);
                _widthCalc = (string)GetVar(TAG_WIDTH_CALC);
                _joistWidth = (double)GetMeasurementVar(TAG_JOIST_WIDTH);
                _joistCenter = (double)GetMeasurementVar(TAG_JOIST_CENTER);
                _count = (double)GetVar(TAG_COUNT);
            }
            else
            {
                // New formulas start at the smallest allowed length, width, joist width and
                // spacing, with a single span.
                _length = MIN_LEN;
                _width = MIN_WID;
                _joistWidth = MIN_JOIST_WIDTH;
                _joistCenter = MIN_JOIST_CENTER;
                _count = MIN_CNT;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH, _length);
            // A null calc string is written as an empty string, so storage never receives null for
            // these tags.
            SetVar(TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar(TAG_WIDTH, _width);
            SetVar(TAG_WIDTH_CALC, _widthCalc ?? "");
            SetVar(TAG_JOIST_WIDTH, _joistWidth);
            SetVar(TAG_JOIST_CENTER, _joistCenter);
            SetVar(TAG_COUNT, _count);
        }

        public override double Calculate()
        {
            // Both divisors are guarded: a zero spacing or span count returns 0 without changing
            // Answer.
            if (_joistCenter == 0.0 || _count == 0.0) { return 0.0; }

            // Joists per span are the length over the spacing, plus one, rounded up, then
            // multiplied by the span count; for example, length 20, spacing 1 and 2 spans give
            // ceil(21)*2 = 42.
            double numJoist = Math.Ceiling(_length / _joistCenter + 1) * _count;
            // The width per span is halved, rounded up and doubled, so the result is always an
            // even whole number; width 15 over 2 spans gives ceil(3.75)*2 = 8.
            double numEndCapSpan = Math.Ceiling(_width / _count / 2.0) * 2.0;
            // Continuing the example, length 20 with 2 spans gives ceil(20*3) = 60.
            double numEndCapPlank = Math.Ceiling(_length * (_count + 1));          //END CAP PLANKS

            double linealFt = (numJoist * numEndCapSpan + numEndCapPlank);
            // 42*8 + 60 = 396 lineal units; with a joist width of 0.25 the answer is
            // ceil(396*2*0.25) = 198, always a whole number.
            Answer = Math.Ceiling(linealFt * 2.0 * _joistWidth);

            return Answer;
        }

        public override FormulaType FormulaType { get { return FormulaType.JoistBoardFeet; } }
    }


}
