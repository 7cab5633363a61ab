/*
 * Holds the shared machinery for the calculator formulas, plus the beam formula that builds on it.
 * Each formula is bound to an ABSymbolTree3Doc and a formula name. Setting Xpert builds a one-pair
 * filter, and every later variable read and write passes that filter to the storage. A subclass
 * constructor probes the stored Alias to choose between loading saved values and starting from its
 * minimum bounds. SetAllVars writes the common tags first and then the subclass tags through
 * SetVar. Calculate reads only the in-memory fields, so values persist only after SetAllVars.
 * FormulaCBProperties exposes the beam bounds multiplied by 1524, plus fixed step sizes.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    public abstract class BaseFormula
    {
        /// <summary>
        /// These tags are shared by every formula. SetAllVars writes all three before any subclass
        /// tag, and subclass constructors read TAG_ALIAS to detect saved state.
        /// </summary>
        [NotNull]
        protected static string TAG_ANSWER = "Answer";
        [NotNull]
        protected static string TAG_ALIAS = "Alias";
        [NotNull]
        protected static string TAG_DEFAULT_NAME = "DfltName";
        //---
        ABSymbolTree3Doc _storage;
        string _xpert;
        /// <summary>
        /// The Xpert setter rebuilds this set with the single pair Xpert=formula name, and it is
        /// passed to every GetAnswer and SaveAnswer below. Since the base constructor assigns
        /// Xpert, the set is not null once construction finishes.
        /// </summary>
        ABPairSet _filter;
        double _answer;
        string _dfltName;
        string _alias;
        /// <summary>
        /// FormulaCB reads and writes this field under LENCalc, and its SetFormulaVars stores null
        /// as an empty string.
        /// </summary>
        protected string _lengthCalc = "";
        //---
        public abstract double Calculate();
        protected abstract void SetFormulaVars();
        //---
        public abstract FormulaType FormulaType {get;}
        //---
        public double Answer
        {
          get{ return _answer; }
          set{ _answer = value; }
        }
        public string DfltName
        {
          get{ return _dfltName; }
          set{ _dfltName = value; }
        }
        public string Alias
        {
          [NotNull()]
          get{ return _alias;}
          [NotNull()]
          set{ _alias = value;}
        }
        public string LengthCalc
        {
          [NotNull()]
          get{ return _lengthCalc;}
          [NotNull()]
          set{ _lengthCalc = value;}
        }
        protected BaseFormula(ABSymbolTree3Doc storage, string xpert)
        {
            _storage = storage;
            // This assigns through the Xpert property rather than the field, which builds the
            // filter and saves the Xpert pair. That lets subclass constructors call GetVar as soon
            // as base(...) returns.
            Xpert = xpert;
        }

        //---Global
        public object GetMeasurementVar([NotNull()]string varName)
        {
            // The answer starts as a boxed int 0. A failed lookup returns null, so callers that
            // cast the result to double need the tag stored as a double.
            ABPair p = new ABPair(new ABQuestion(varName), new ABAnswer((object)0));
            if(null != _filter && !_storage.GetAnswer(_filter, p))
                return null;
            // Only double answers are normalized. The value goes to inches, is passed to
            // SysMath.Round with 2, and is brought back to feet, so rounding acts at inch scale
            // rather than foot scale.
            if(p.Answer.Answer is double)
            {
                double d = (double)p.Answer.Answer;
                d = d * 12.0;//feet to inches
                d = Core.Sys.SysMath.Round(d, 2);
                d = d / 12.0;//inches to feet
                return d;
            }
            return p.Answer.Answer;
        }
        public object GetVar([NotNull()]string varName)
        {
            // This is the same filtered lookup as GetMeasurementVar without the inch rounding.
            // Counts, text and square feet are read through it.
            ABPair p = new ABPair(new ABQuestion(varName), new ABAnswer((object)0));
            if(null != _filter && !_storage.GetAnswer(_filter, p))
                return null;
            return p.Answer.Answer;
        }


        public void SetVar(string varName, [NotNull()]object answer)
        {
            // A null name or a null filter makes the call a silent no-op, and every value is
            // written under the current Xpert filter.
            if(null != varName)
            {
                ABPair p = new ABPair(new ABQuestion(varName), new ABAnswer(answer));
                if(null != _filter)
                {
                    _storage.SaveAnswer(_filter, p);
                }
            }
        }

        public string Xpert
        {
            get{ return _xpert; }
            set
            {
                _xpert = value;
                // A fresh set replaces the old one, so changing Xpert re-scopes all later reads
                // and writes instead of adding a second pair.
                _filter = new ABPairSet();
                ABPair p = new ABPair(new ABQuestion("Xpert"), new ABAnswer((object)_xpert));
                _filter.AddPairToTail(p);
                // The Xpert pair itself is saved without a filter.
                _storage.SaveAnswer(p);  // This is done when the formula is first instanced
            }
        }

        #region Convert Feet & Inches
        /// <summary>
        /// Returns whole feet plus inches as a fraction of a foot. For example (0, 6) gives 0.5 and
        /// (2, 3) gives 2.25. Every MIN_ and MAX_ bound below is built with it.
        /// </summary>
        public static double ConvertToFeet(int feet, int inches = 0)
        {
            return feet + ((double)inches / (double)12);
        }
        #endregion Convert Feet & Inches

        #region General Setting of Variables for All Formulas
        /// <summary>
        /// Writes the current in-memory state. A null Alias or DfltName is saved as "", so after
        /// one call the Alias tag exists and the next constructor takes its saved-state branch.
        /// Subclass tags are written last.
        /// </summary>
        public void SetAllVars()
        {
            SetVar(TAG_ALIAS, (null == _alias) ? "" : _alias);
            SetVar(TAG_DEFAULT_NAME, (null == _dfltName) ? "" : _dfltName);
            SetVar(TAG_ANSWER, _answer);
            SetFormulaVars();
        }
        #endregion General Setting of Variables for All Formulas
    }

    #region FormulaCB
    public class FormulaCB: BaseFormula
    {
        const string FORMULA_NAME   = "CB";
        //---
        const string TAG_LENGTH     = "LEN";
        const string TAG_LENGTH_CALC = "LENCalc";
        const string TAG_WIDTH      = "WID";
        const string TAG_HEIGHT     = "HI";
        const string TAG_COUNT      = "cBeam";
        //---
        public static double  MIN_CNT = 0;
        //---
        double        _length      = 0;
        double        _width       = 0;
        double        _height      = 0;
        double        _count       = 0;
        //---
        public double  Length
        {
            get{ return _length; }
            set{ _length = value;}
        }
        public double  Width
        {
            get{ return _width; }
            set{ _width = value;}
        }
        public double  Height
        {
            get{ return _height; }
            set{ _height = value;}
        }
        public double  Count
        {
            get{ return _count; }
            set{ _count = value;}
        }
        //---
        public FormulaCB(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object o = GetVar(BaseFormula.TAG_ALIAS);
            // Both names start as the beam resource string. The saved branch then overwrites only
            // Alias, so DfltName comes from the resource either way.
            DfltName = this.Alias = Res.RS.PCF_BEAM;
            // o was read before any assignment. SetAllVars writes Alias on every call, so its
            // presence marks a formula that was saved earlier.
            if(null != o)  //Storage Previously Saved
            {
                Alias   = (string)GetVar(BaseFormula.TAG_ALIAS);    
                // The dimensions go through inch rounding, while the count is read raw. Each cast
                // requires the tag to be stored as a double.
                _length = (double)GetMeasurementVar(TAG_LENGTH);
                _lengthCalc = (string)GetVar(TAG_LENGTH_CALC);
                _width  = (double)GetMeasurementVar(TAG_WIDTH );
                _height = (double)GetMeasurementVar(TAG_HEIGHT);
                _count  = (double)GetVar(TAG_COUNT );
            }
            else
            {
                // A new formula starts at the minimum dimensions. Count keeps its initializer of
                // 0, so Calculate returns 0 until a count is set.
                _lengthCalc = "";
                _length = MIN_LEN;
                _width  = MIN_WID;
                _height = MIN_HGT;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH     , _length );
            SetVar(TAG_LENGTH_CALC , (null == _lengthCalc) ? "" : _lengthCalc);
            SetVar(TAG_WIDTH      , _width  );
            SetVar(TAG_HEIGHT     , _height );
            SetVar(TAG_COUNT      , _count  );
        }
        #region Calculate Methods
        public override double Calculate()
        {
            // Multiplies the four inputs, divides by 27 and rounds up to the next quarter. For
            // example 10 × 1 × 1 × 2 / 27 = 0.7407, × 4 = 2.963, ceiling 3, / 4 = 0.75. The result
            // is also kept in Answer.
            double ans =
                (_length * _width * _height * _count) / 27.0;
            ans = Math.Ceiling(ans * 4.0);
            Answer = ans / 4.0;
            return Answer;
        }
        #endregion Calculate Methods
        //---
        public override FormulaType FormulaType { get{ return FormulaType.ConcreteBeam;} }
        //---
        public static double  MIN_LEN = BaseFormula.ConvertToFeet( 1 , 0);
        /// <summary>
        /// Bounds are in feet: length 1 to 300, width 0.5 to 2 and height 0.5 to 4. Although they
        /// are declared after the constructor, these static fields are initialized before any
        /// instance is built.
        /// </summary>
        public static double  MAX_LEN = BaseFormula.ConvertToFeet(300 , 0);
        public static double  MIN_WID = BaseFormula.ConvertToFeet( 0 , 6);
        public static double  MAX_WID = BaseFormula.ConvertToFeet( 2 , 0);
        public static double  MIN_HGT = BaseFormula.ConvertToFeet( 0 , 6);
        public static double  MAX_HGT = BaseFormula.ConvertToFeet( 4 , 0);
        public static double  MAX_CNT = 50;
    }
    #endregion FormulaCB

    #region FormulaCB Storage
    /// <summary>
    /// Returns the beam bounds multiplied by 1524, so MaxLengthProperty is 300 × 1524 = 457200. The
    /// quantity bounds are returned unscaled.
    /// </summary>
    public class FormulaCBProperties
    {
        public static double MaxLengthProperty        { get{ return FormulaCB.MAX_LEN * 1524; } }
        public static double MinLengthProperty        { get{ return FormulaCB.MIN_LEN * 1524; } }
        public static double MaxWidthProperty         { get{ return FormulaCB.MAX_WID * 1524; } }
        public static double MinWidthProperty         { get{ return FormulaCB.MIN_WID * 1524; } }
        public static double MaxHeightProperty        { get{ return FormulaCB.MAX_HGT * 1524; } }
        public static double MinHeightProperty        { get{ return FormulaCB.MIN_HGT * 1524; } }
        public static double MaxQuantityProperty      { get{ return FormulaCB.MAX_CNT         ; } }
        public static double MinQuantityProperty      { get{ return FormulaCB.MIN_CNT         ; } }
        /// <summary>
        /// 127 × 12 = 1524, so the length step is one twelfth of a scaled foot, and the width and
        /// height step of 254 is two such twelfths.
        /// </summary>
        public static double LengthIncrementProperty  { get{ return 127                       ; } }
        public static double WidthIncrementProperty   { get{ return 254                       ; } }
        public static double HeightIncrementProperty  { get{ return 254                       ; } }
        public static double QuantityIncrementProperty{ get{ return 1                         ; } }
    }
    #endregion FormulaCB Storage
}
