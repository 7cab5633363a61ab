/*
 * Computes a whole-number total from an area in square feet, a thickness in feet and a waste
 * percentage, stored under the formula name DK. When Alias exists the constructor restores the
 * saved values, passing only thickness through inch rounding and keeping the area as stored.
 * Otherwise it starts at the minimum area and thickness with 0 waste. SetFormulaVars writes the
 * four values back, storing a null SQFTCalc as an empty string. FormulaDKProperties scales only
 * the thickness bounds by 1524.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    #region FormulaDK
    public class FormulaDK: BaseFormula
    {
        const string FORMULA_NAME      = "DK";
        //---
        const string TAG_SQFEET        = "SQFT";
        const string TAG_SQFEET_CALC   = "SQFTCalc";
        const string TAG_THICK         = "THK";
        const string TAG_WASTE         = "Wst";
        //---
        public static double  MIN_WST = 0;
        //---
        double        _sqFeet        = 0;
        double        _thick         = 0;
        double        _waste         = 0;
        //---
        private string _sqFeetCalc           = "";
        //---
        public double  SQFeet
        {
            get{ return _sqFeet; }
            set{ _sqFeet = value;}
        }
        /// <summary>
        /// Text kept beside the area and saved under SQFTCalc. Calculate does not read it.
        /// </summary>
        public string      SQFeetCalc
        {
            get{ return _sqFeetCalc; }
            set{ _sqFeetCalc = value;}
        }

        public double  Thick
        {
            get{ return _thick; }
            set{ _thick = value;}
        }
        public double  Waste
        {
            get{ return _waste; }
            set{ _waste = value;}
        }
        //---
        public FormulaDK(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object o = GetVar(BaseFormula.TAG_ALIAS);
            DfltName = Alias = Ixrerio.Data.Res.RS.PCF_DECK;
            if(null != o)  //Storage Previously Saved
            {
                Alias               = (string)GetVar(BaseFormula.TAG_ALIAS);    
                // The area is read with GetVar, so unlike thickness it is not rounded at inch
                // scale.
                _sqFeet             = (double)GetVar(TAG_SQFEET);
                _sqFeetCalc         = (string)GetVar(TAG_SQFEET_CALC);
                _thick              = (double)GetMeasurementVar(TAG_THICK);
                _waste              = (double)GetVar(TAG_WASTE);
            }
            else
            {
                _sqFeetCalc          = "";
                _sqFeet              = MIN_SQFT;
                _thick               = MIN_THK;
                // Waste starts at its minimum of 0, so a fresh formula calculates with no added
                // percentage.
                _waste               = MIN_WST;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_SQFEET       , _sqFeet    );
            SetVar(TAG_SQFEET_CALC  , (null == _sqFeetCalc) ? "" : _sqFeetCalc);
            SetVar(TAG_THICK        , _thick     );
            SetVar(TAG_WASTE        , _waste     );
        }

        #region Calculate Methods
        public override double Calculate()
        {
            // Waste is a percentage added on top, and any fraction rounds up. For example area
            // 100, thickness 0.25 and waste 25 give 100 × 0.25 × 12 × 1.25 = 375.
            Answer = Math.Ceiling(_sqFeet * _thick * 12.0 * (1.0 + (_waste / 100.0)));
            return Answer;
        }
        #endregion Calculate Methods

        //---
        public override FormulaType FormulaType { get{ return FormulaType.Deck;} }
        //---
        public static double  MIN_SQFT = BaseFormula.ConvertToFeet(   1,  0);
        /// <summary>
        /// The area runs from 1 to 10000, since ConvertToFeet adds no inches here. Thickness runs
        /// from 1 to 6 inches and waste from 0 to 30.
        /// </summary>
        public static double  MAX_SQFT = BaseFormula.ConvertToFeet(10000,  0);
        public static double  MIN_THK  = BaseFormula.ConvertToFeet(   0,  1);
        public static double  MAX_THK  = BaseFormula.ConvertToFeet(   0,  6);
        public static double  MAX_WST  = 30;
    }
    #endregion FormulaDK

    #region FormulaDK Storage
    public class FormulaDKProperties
    {
        /// <summary>
        /// The area and waste bounds are returned unscaled and only thickness is multiplied by
        /// 1524. The thickness step of 127 is 1524 / 12.
        /// </summary>
        public static double   MaxSquareFeetProperty      { get{ return FormulaDK.MAX_SQFT      ; } } 
        public static double   MinSquareFeetProperty      { get{ return FormulaDK.MIN_SQFT      ; } }
        public static double   MaxThicknessProperty       { get{ return FormulaDK.MAX_THK   * 1524; } }   
        public static double   MinThicknessProperty       { get{ return FormulaDK.MIN_THK   * 1524; } }
        public static double   MaxWasteProperty           { get{ return FormulaDK.MAX_WST       ; } } 
        public static double   MinWasteProperty           { get{ return FormulaDK.MIN_WST       ; } }
        public static double   SquareFeetIncrementProperty{ get{ return 1                       ; } }
        public static double   ThicknessIncrementProperty { get{ return 127                     ; } }
        public static double   WasteIncrementProperty     { get{ return 5                       ; } }
    }
    #endregion FormulaDK Storage
}
