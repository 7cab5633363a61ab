/*
 * Computes a total for a set of pieces, each made of a rectangular part from length, width and
 * thickness plus a round part from diameter and height. The per-piece sum is multiplied by the
 * count and rounded up to a quarter. Values are stored under the formula name COL. The constructor
 * loads saved values when Alias is present and otherwise starts every dimension at its minimum.
 * SetFormulaVars writes the six values back during SetAllVars. FormulaCOLProperties exposes the
 * bounds multiplied by 1524.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    #region FormulaCOL
    public class FormulaCOL : BaseFormula
    {
        const string FORMULA_NAME = "COL";
        //---
        const string TAG_LENGTH   = "LEN";
        const string TAG_WIDTH    = "WID";
        const string TAG_THICK    = "THK";
        const string TAG_DIAMETER = "DIA";
        const string TAG_HEIGHT   = "HI";
        const string TAG_COUNT    = "cCol";
        //---
        public static double  MIN_CNT = 0;
        //---
        double     _length      = 0;
        double     _width       = 0;
        double     _thick       = 0;
        double     _diameter    = 0;
        double     _height      = 0;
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
        public double  Diameter
        {
            get{ return _diameter; }
            set{ _diameter = value;}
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
        public FormulaCOL(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object o = GetVar(BaseFormula.TAG_ALIAS);
            // Both names take the resource string, and a saved Alias then overrides Alias only.
            DfltName = this.Alias = Res.RS.PCF_COL_FNTG;
            if (null != o)  //Storage Previously Saved
            {   
                Alias     = (string)GetVar(BaseFormula.TAG_ALIAS);   
                // All five dimensions pass through inch rounding, while the count is read raw.
                // Each tag must hold a double for the cast.
                _length   = (double)GetMeasurementVar(TAG_LENGTH );
                _width    = (double)GetMeasurementVar(TAG_WIDTH  );
                _thick    = (double)GetMeasurementVar(TAG_THICK  );
                _diameter = (double)GetMeasurementVar(TAG_DIAMETER);
                _height   = (double)GetMeasurementVar(TAG_HEIGHT )   ;
                _count    = (double)GetVar(TAG_COUNT  )   ;
            }
            else
            {
                // Count stays 0, so a fresh formula calculates 0 until a count is set.
                _length   = MIN_LEN;
                _width    = MIN_WID;
                _thick    = MIN_THK;
                _diameter = MIN_DIA;
                _height   = MIN_HGT;
            }
        }
        protected override void SetFormulaVars()
        {
            SetVar(TAG_LENGTH   , _length   );
            SetVar(TAG_WIDTH    , _width    );
            SetVar(TAG_THICK    , _thick    );
            SetVar(TAG_DIAMETER , _diameter );
            SetVar(TAG_HEIGHT   , _height   );
            SetVar(TAG_COUNT    , _count    );
        }
        #region Calculate Methods
        public override double Calculate()
        {
            // The diameter is in feet, so × 12 puts it in inches before squaring.
            double dia12   = _diameter * 12;
            // The rectangular part is the product of its three dimensions in feet divided by 27.
            // Length 2, width 2 and thickness 1 give 4 / 27 = 0.1481.
            double volume  = (_length * _width * _thick) / 27.0;
            // This is .7854 times the squared inch diameter. A 1 foot diameter gives dia12 = 12
            // and sqDia = 113.0976.
            double sqDia   = .7854 * (dia12 * dia12);
            // The round part: with height 4 this is 452.3904 / 3888 = 0.1164.
            double empw    = (sqDia * _height) / 3888;
            double ans     = (empw + volume) * _count;
            // Rounds up to the next quarter. Continuing the example, 0.1481 + 0.1164 = 0.2645 with
            // count 1, × 4 = 1.058, ceiling 2, / 4 = 0.5.
            Answer         = Math.Ceiling(ans * 4.0) / 4;
            return Answer;
        }
        #endregion Calculate Methods
        //---
        public override FormulaType FormulaType { get{ return FormulaType.Column;} }
        //---
        public static double  MIN_LEN = BaseFormula.ConvertToFeet(1, 0);
        /// <summary>
        /// Bounds are in feet: length and width 1 to 4, thickness and diameter 0.5 to 2 and height
        /// 0.5 to 16, with up to 50 pieces.
        /// </summary>
        public static double  MAX_LEN = BaseFormula.ConvertToFeet(4, 0);
        public static double  MIN_WID = BaseFormula.ConvertToFeet(1, 0);
        public static double  MAX_WID = BaseFormula.ConvertToFeet(4, 0);
        public static double  MIN_THK = BaseFormula.ConvertToFeet(0, 6);
        public static double  MAX_THK = BaseFormula.ConvertToFeet(2, 0);
        public static double  MIN_DIA = BaseFormula.ConvertToFeet(0, 6);
        public static double  MAX_DIA = BaseFormula.ConvertToFeet(2, 0);
        public static double  MIN_HGT = BaseFormula.ConvertToFeet(0, 6);
        public static double  MAX_HGT = BaseFormula.ConvertToFeet(16, 0);
        public static double  MAX_CNT = 50;
    }
    #endregion FormulaCOL

    #region FormulaCOL Storage
    public class FormulaCOLProperties
    {
        public static double MaxLengthProperty       { get{ return FormulaCOL.MAX_LEN * 1524; } }
        public static double MinLengthProperty       { get{ return FormulaCOL.MIN_LEN * 1524; } }
        public static double MaxWidthProperty        { get{ return FormulaCOL.MAX_WID * 1524; } }
        public static double MinWidthProperty        { get{ return FormulaCOL.MIN_WID * 1524; } }
        public static double MaxThicknessProperty    { get{ return FormulaCOL.MAX_THK * 1524; } }   
        public static double MinThicknessProperty    { get{ return FormulaCOL.MIN_THK * 1524; } }
        public static double MaxHeightProperty       { get{ return FormulaCOL.MAX_HGT * 1524; } }
        public static double MinHeightProperty       { get{ return FormulaCOL.MIN_HGT * 1524; } }
        public static double MaxDiameterProperty     { get{ return FormulaCOL.MAX_DIA * 1524; } } 
        public static double MinDiameterProperty     { get{ return FormulaCOL.MIN_DIA * 1524; } } 
        public static double MaxQuantityProperty     { get{ return FormulaCOL.MAX_CNT        ; } } 
        public static double MinQuantityProperty     { get{ return FormulaCOL.MIN_CNT        ; } }
        /// <summary>
        /// 762 is half of 1524, so length, width and height step by half a scaled foot. Thickness
        /// and diameter use 254, one sixth of a scaled foot.
        /// </summary>
        public static double LengthIncrementProperty { get{ return 762                      ; } }
        public static double WidthIncrementProperty  { get{ return 762                      ; } }
        public static double ThicknessIncrementProperty { get{ return 254                   ; } }
        public static double HeightIncrementProperty { get{ return 762                      ; } }
        public static double DiameterIncrementProperty { get{ return 254                    ; } }
        public static double QuantityIncrementProperty { get{ return 1                      ; } }
    }
    #endregion FormulaCOL Storage
}
