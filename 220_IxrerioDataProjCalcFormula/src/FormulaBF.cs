/*
 * Computes a whole-number board total for lumber from thickness, width and length in feet and a
 * piece count, stored under the formula name BF. The constructor loads saved values when the Alias
 * tag exists and otherwise starts at the minimum dimensions. SetFormulaVars writes the four values
 * back when SetAllVars runs. FormulaBFProperties exposes the bounds multiplied by 1524.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    #region FormulaBF
    public class FormulaBF: BaseFormula
    {
        const string FORMULA_NAME = "BF";
        //---
        const string TAG_LENGTH   = "LEN";
        const string TAG_WIDTH    = "WID";
        const string TAG_THICK    = "THK";
        const string TAG_COUNT    = "cPiece";
        //---
        public static double  MIN_CNT = 0;
        //---
        double     _length      = 0;
        double     _width       = 0;
        double     _thick       = 0;
        double     _count       = 0;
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
        public double  Thick
        {
            get{ return _thick; }
            set{ _thick = value;}
        }
        public double  Count
        {
            get{ return _count; }
            set{ _count = value;}
        }
        //---
        public FormulaBF(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object o = GetVar(BaseFormula.TAG_ALIAS);
            // Alias and DfltName both take the resource string first, and a saved Alias then
            // replaces Alias only.
            DfltName = this.Alias = Res.RS.PCF_BRD_MEM;
            if(null != o)  //Storage Previously Saved
            {
                Alias   = (string)GetVar(BaseFormula.TAG_ALIAS);    
                // The three dimensions pass through inch rounding and the count is read raw. Each
                // cast requires the tag to hold a double.
                _length = (double)GetMeasurementVar(TAG_LENGTH);
                _width  = (double)GetMeasurementVar(TAG_WIDTH );
                _thick  = (double)GetMeasurementVar(TAG_THICK );
                _count  = (double)GetVar(TAG_COUNT );
            }
            else
            {
                // Count keeps its initializer of 0, so Calculate yields 0 until it is set.
                _length = MIN_LEN;
                _width  = MIN_WID;
                _thick  = MIN_THK;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH     , _length );
            SetVar(TAG_WIDTH      , _width  );
            SetVar(TAG_THICK      , _thick  );
            SetVar(TAG_COUNT      , _count  );
        }

        #region Calculate Methods
        public override double Calculate()
        {
            // Multiplies the four inputs and 12, then rounds any fraction up to a whole number.
            // For example thickness 0.25, width 0.5, length 8 and count 1 give 0.25 × 0.5 × 12 × 8
            // × 1 = 12.
            Answer = Math.Ceiling(_thick * _width * 12 * _length * _count);
            return Answer;
        }
        #endregion Calculate Methods

        //---
        public override FormulaType FormulaType { get{ return FormulaType.BoardFeet;} }
        //---
        public static double  MIN_LEN = BaseFormula.ConvertToFeet (2, 0);
        /// <summary>
        /// Bounds are in feet: length 2 to 99, width 2 inches to 4 feet and thickness 2 inches to 1
        /// foot, with up to 9999 pieces.
        /// </summary>
        public static double  MAX_LEN = BaseFormula.ConvertToFeet(99, 0);
        public static double  MIN_WID = BaseFormula.ConvertToFeet(0, 2);
        public static double  MAX_WID = BaseFormula.ConvertToFeet(4, 0);
        public static double  MIN_THK = BaseFormula.ConvertToFeet(0, 2);
        public static double  MAX_THK = BaseFormula.ConvertToFeet(1, 0);
        public static double  MAX_CNT = 9999;
    }
    #endregion FormulaBF

    #region FormulaBF Storage
    public class FormulaBFProperties
    {
        /// <summary>
        /// The dimension bounds are scaled by 1524 and the quantity bounds are not. Each dimension
        /// step of 254 is 1524 / 6, which is two twelfths of a scaled foot.
        /// </summary>
        public static double MaxLengthProperty        { get{ return FormulaBF.MAX_LEN * 1524;} } 
        public static double MinLengthProperty        { get{ return FormulaBF.MIN_LEN * 1524; } }
        public static double MaxWidthProperty         { get{ return FormulaBF.MAX_WID * 1524; } }
        public static double MinWidthProperty         { get{ return FormulaBF.MIN_WID * 1524; } }
        public static double MaxThicknessProperty     { get{ return FormulaBF.MAX_THK * 1524; } }   
        public static double MinThicknessProperty     { get{ return FormulaBF.MIN_THK * 1524; } }  
        public static double MaxQuantityProperty      { get{ return FormulaBF.MAX_CNT        ; } } 
        public static double MinQuantityProperty      { get{ return FormulaBF.MIN_CNT        ; } }
        public static double LengthIncrementProperty  { get{ return 254                      ; }}
        public static double WidthIncrementProperty   { get{ return 254                      ; } }
        public static double ThicknessIncrementProperty{ get{ return 254                     ; } }
        public static double QuantityIncrementProperty{ get{ return 1                        ; } }
    }
    #endregion FormulaBF Storage
}
