/*
 * Computes a per-dormer total from ridge, fascia, rafter, wall, stud and header measurements, then
 * multiplies it by the dormer count. Values are stored under the formula name DRM. When Alias
 * exists the constructor restores the eleven measurements through inch rounding plus the raw
 * count. Otherwise it starts the ridge, fascia, rafter, wall and stud values at their minimums.
 * Calculate adds separate rafter, stud and header terms, rounds the sum up, and only then applies
 * the count. FormulaDRMProperties exposes the bounds multiplied by 1524 with one shared step.
 */
using System;
using Ixrerio.Data;
using Ixrerio.Data.ProjCalcFormula;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
    #region FormulaDRM
    public class FormulaDRM: BaseFormula
    {
        const string FORMULA_NAME      = "DRM";
        //---
        const string TAG_RIDGE_LENGTH  = "RidgeLEN";
        const string TAG_FASCIA_LENGTH = "FasciaLEN";
        const string TAG_RAFTER_WIDTH  = "RftWID";
        const string TAG_RAFTER_LENGTH = "RftLEN";
        const string TAG_RAFTER_CENTER = "RftCTR";
        /// <summary>
        /// Wall width and height use the WID and HI tag names, which are read and written under the
        /// DRM filter.
        /// </summary>
        const string TAG_WALL_WIDTH    = "WID";
        const string TAG_WALL_HEIGHT   = "HI";
        const string TAG_STUD_WIDTH    = "StudWID";
        const string TAG_STUD_CENTER   = "StudCTR";
        const string TAG_HEADER_LENGTH = "HdrLEN";
        const string TAG_HEADER_WIDTH  = "HdrWID";
        const string TAG_COUNT         = "cDormer";
        //---
        public static double MIN_DORMER_NUMBER = 0;
        //---
        double    _ridgeLength        = 0;        //Ridge Detail
        double    _fasciaLength       = 0;        //Ridge Detail
        double    _rafterWidth        = 0;        //Rafter Detail
        double    _rafterLength       = 0;        //Rafter Detail
        /// <summary>
        /// Spacing between rafters in feet. Calculate divides the ridge length by it and returns 0
        /// when it is zero.
        /// </summary>
        double    _rafterCenter       = 0;     
        double    _wallWidth          = 0;        //Wall Detail
        double    _wallHeight         = 0;        //Wall Detail
        double    _studWidth          = 0;        //Stud Detail
        /// <summary>
        /// Spacing between studs in feet. It divides both the wall width and the fascia length in
        /// Calculate.
        /// </summary>
        double    _studCenter         = 0;     
        double    _headerLength       = 0;        //Header Detail
        double    _headerWidth        = 0;        //Header Detail
        double    _count              = 0;
        //---
        public double  RidgeLength
        {
            get{ return _ridgeLength; }
            set{ _ridgeLength = value;}
        }
        public double  FasciaLength
        {
            get{ return _fasciaLength; }
            set{ _fasciaLength = value;}
        }
        public double  RafterWidth
        {
            get{ return _rafterWidth; }
            set{ _rafterWidth = value;}
        }
        public double  RafterLength
        {
            get{ return _rafterLength; }
            set{ _rafterLength = value;}
        }
        public double  RafterCenter
        {
            get{ return _rafterCenter; }
            set{ _rafterCenter = value;}
        }

        public double WallWidth
        {
            get { return _wallWidth; }
            set { _wallWidth = value; }
        }
        public double  WallHeight
        {
            get{ return _wallHeight; }
            set{ _wallHeight = value;}
        }
        public double  StudWidth
        {
            get{ return _studWidth; }
            set{ _studWidth = value;}
        }
        public double  StudCenter
        {
            get{ return _studCenter; }
            set{ _studCenter = value;}
        }
        public double  HeaderLength
        {
            get{ return _headerLength; }
            set{ _headerLength = value;}
        }
        public double  HeaderWidth
        {
            get{ return _headerWidth; }
            set{ _headerWidth = value;}
        }
        public double  Count
        {
            get{ return _count; }
            set{ _count = value;}
        }
        //---
        public FormulaDRM(ABSymbolTree3Doc storage) : base(storage, FORMULA_NAME)
        {
            object o = GetVar(BaseFormula.TAG_ALIAS);
            // Both names take the resource string, and a saved Alias then overrides Alias only.
            DfltName = this.Alias = Res.RS.PCF_DORMER;
            if (null != o)  //Storage Previously Saved
            {
                Alias         = (string)GetVar(BaseFormula.TAG_ALIAS);    
                // Every measurement, the two spacings included, goes through inch rounding, and
                // only the count is read raw. Each tag must hold a double for the cast.
                _ridgeLength  = (double)GetMeasurementVar(TAG_RIDGE_LENGTH);
                _fasciaLength = (double)GetMeasurementVar(TAG_FASCIA_LENGTH);
                _rafterWidth  = (double)GetMeasurementVar(TAG_RAFTER_WIDTH);
                _rafterLength = (double)GetMeasurementVar(TAG_RAFTER_LENGTH);
                _rafterCenter = (double)GetMeasurementVar(TAG_RAFTER_CENTER);
                _wallWidth    = (double)GetMeasurementVar(TAG_WALL_WIDTH);
                _wallHeight   = (double)GetMeasurementVar(TAG_WALL_HEIGHT);
                _studWidth    = (double)GetMeasurementVar(TAG_STUD_WIDTH);
                _studCenter   = (double)GetMeasurementVar(TAG_STUD_CENTER);
                _headerLength = (double)GetMeasurementVar(TAG_HEADER_LENGTH);
                _headerWidth  = (double)GetMeasurementVar(TAG_HEADER_WIDTH);
                _count        = (double)GetVar(TAG_COUNT);
            }
            else
            {
                // Header length, header width and the count keep their 0 initializers. The header
                // term is therefore 0, and the result stays 0 until a count is set.
                _ridgeLength  = MIN_RIDGE_LENGTH;
                _fasciaLength = MIN_FASCIA_LENGTH;
                _rafterWidth  = MIN_RAFTER_WIDTH;
                _rafterLength = MIN_RAFTER_LENGTH;
                _rafterCenter = MIN_RAFTER_CENTER;
                _wallWidth    = MIN_DORMER_WIDTH;
                _wallHeight   = MIN_DORMER_HEIGHT;
                _studWidth    = MIN_STUD_WIDTH;
                _studCenter   = MIN_STUD_CENTER;
            }
        }

        protected override void SetFormulaVars()
        {
            SetVar(TAG_RIDGE_LENGTH  , _ridgeLength  );
            SetVar(TAG_FASCIA_LENGTH , _fasciaLength );
            SetVar(TAG_RAFTER_WIDTH  , _rafterWidth  );
            SetVar(TAG_RAFTER_LENGTH , _rafterLength );
            SetVar(TAG_RAFTER_CENTER , _rafterCenter );
            SetVar(TAG_WALL_WIDTH    , _wallWidth    );
            SetVar(TAG_WALL_HEIGHT   , _wallHeight   );
            SetVar(TAG_STUD_WIDTH    , _studWidth    );
            SetVar(TAG_STUD_CENTER   , _studCenter   );
            SetVar(TAG_HEADER_LENGTH , _headerLength );
            SetVar(TAG_HEADER_WIDTH  , _headerWidth  );
            SetVar(TAG_COUNT         , _count        );
        }
        #region Calculate Methods
        public override double Calculate()
        {
            // Both spacings are divisors below. A zero returns 0 at once and leaves Answer at its
            // previous value.
            if(0.0 == _rafterCenter || 0.0 == _studCenter)
                return 0;
            // Counts rafters on both sides of the ridge without rounding to whole pieces. Ridge 10
            // with spacing 1 gives (10 + 1) × 2 = 22.
            double totalRafters = (_ridgeLength / _rafterCenter + 1.0) * 2.0;
            // Scales with rafter count, width and length. With 22 rafters, width 1/3 and length 4
            // this is 22 × (1/3) × 2 × 4 = 58.67.
            double raftersA = totalRafters * _rafterWidth * 2.0 * _rafterLength;
            // Converts the rafter width to inches and adds 2 before applying the ridge length.
            // Width 1/3 gives 4 + 2 = 6, so ridge 10 contributes 10 × 6 / 6 = 10.
            double raftersB = (_ridgeLength * ((_rafterWidth*12.0) + 2.0)) / 6.0;
            // Also uses the unrounded rafter count, here multiplied by the wall width and divided
            // by 3.
            double raftersC = (totalRafters * _wallWidth) / 3.0;
            double raftersD = (_fasciaLength * _rafterWidth) * 8.0;
            double raftersE = raftersA + raftersB + raftersC + raftersD;
            ////---------------
            double hypotenuse = Math.Sqrt((_wallHeight * _wallHeight * 144.0) + (_fasciaLength * _fasciaLength * 144.0)) / 12.0;
            double studsA = hypotenuse * _studWidth * 4.0;
            // Follows the rafter pattern of length / spacing + 1 along the wall width, then the
            // fascia length, each doubled. Wall width 2 with spacing 1 gives 3 per side.
            double studsB = (_wallWidth / _studCenter + 1.0) * _wallHeight * _studWidth * 2.0;
            double studsC = (_fasciaLength / _studCenter + 1.0) * _wallHeight * _studWidth * 2.0;
            // studsD is kept out of studsE and added separately in the final sum. Its first part
            // multiplies wall width by 3 without stud width.
            double studsD = _wallWidth * 3.0 + _fasciaLength * _studWidth * 8.0;
            double studsE = studsA + studsB + studsC;
            ////---------------
            double headerA = _headerWidth * 4.0 * _headerLength;
            ////---------------
            double ans     = raftersE + studsE;
            // The ceiling is taken on one dormer's total before multiplying by the count. So 100.2
            // per dormer with a count of 2 yields 101 × 2 = 202.
            Answer         = Math.Ceiling(studsD + headerA + ans) * _count;
            return Answer;
        }
        #endregion Calculate Methods
        //---
        public override FormulaType FormulaType { get{ return FormulaType.Dormer;} }
        //---
        public static double MIN_DORMER_WIDTH    = BaseFormula.ConvertToFeet (  2,  0);
        /// <summary>
        /// Bounds are in feet. Rafter width, rafter spacing, stud width and stud spacing have only
        /// minimums here, of 4 or 12 inches.
        /// </summary>
        public static double MAX_DORMER_WIDTH    = BaseFormula.ConvertToFeet ( 20,  0);
        public static double MIN_DORMER_HEIGHT   = BaseFormula.ConvertToFeet (  3,  0);
        public static double MAX_DORMER_HEIGHT   = BaseFormula.ConvertToFeet (  10,  0);
        public static double MAX_DORMER_NUMBER   = 10;
        public static double MIN_RIDGE_LENGTH    = BaseFormula.ConvertToFeet (  4,  0);
        public static double MAX_RIDGE_LENGTH    = BaseFormula.ConvertToFeet ( 40,  0);
        public static double MIN_FASCIA_LENGTH   = BaseFormula.ConvertToFeet (  4,  0);
        public static double MAX_FASCIA_LENGTH   = BaseFormula.ConvertToFeet ( 18,  0);
        /// <summary>
        /// A header length of 0 is allowed, which makes headerA 0.
        /// </summary>
        public static double MIN_HEADER_LENGTH   = BaseFormula.ConvertToFeet (  0, 0);
        public static double MAX_HEADER_LENGTH   = BaseFormula.ConvertToFeet ( 20,  0);
        public static double MIN_RAFTER_LENGTH   = BaseFormula.ConvertToFeet (  4,  0);
        public static double MAX_RAFTER_LENGTH   = BaseFormula.ConvertToFeet ( 20,  0);
        public static double MIN_RAFTER_WIDTH    = BaseFormula.ConvertToFeet (  0,  4);
        /// <summary>
        /// ConvertToFeet(0, 12) is exactly 1 foot, so the default spacings get past the zero check
        /// in Calculate.
        /// </summary>
        public static double MIN_RAFTER_CENTER   = BaseFormula.ConvertToFeet (  0,  12);
        public static double MIN_STUD_WIDTH      = BaseFormula.ConvertToFeet (  0,  4);
        public static double MIN_STUD_CENTER     = BaseFormula.ConvertToFeet (  0,  12);
    }
    #endregion FormulaDRM

    #region FormulaDRM Storage
    public class FormulaDRMProperties
    {
        /// <summary>
        /// The dimension bounds are multiplied by 1524, while the dormer count bounds are returned
        /// as they are.
        /// </summary>
        public static double MaxDormerWidthProperty   { get{ return FormulaDRM.MAX_DORMER_WIDTH  * 1524;        } } 
        public static double MinDormerWidthProperty   { get{ return FormulaDRM.MIN_DORMER_WIDTH  * 1524;        } }
        public static double MaxDormerHeightProperty  { get{ return FormulaDRM.MAX_DORMER_HEIGHT * 1524;        } }
        public static double MinDormerHeightProperty  { get{ return FormulaDRM.MIN_DORMER_HEIGHT * 1524;        } }

        public static double MaxDormerNumberProperty  { get{ return FormulaDRM.MAX_DORMER_NUMBER;    } } 
        public static double MinDormerNumberProperty  { get{ return FormulaDRM.MIN_DORMER_NUMBER;    } }
        public static double MaxRidgeLengthProperty   { get{ return FormulaDRM.MAX_RIDGE_LENGTH  * 1524;        } } 
        public static double MinRidgeLengthProperty   { get{ return FormulaDRM.MIN_RIDGE_LENGTH  * 1524;        } }
        public static double MaxFasciaLengthProperty  { get{ return FormulaDRM.MAX_FASCIA_LENGTH * 1524;        } } 
        public static double MinFasciaLengthProperty  { get{ return FormulaDRM.MIN_FASCIA_LENGTH * 1524;        } }
        public static double MaxHeaderLengthProperty  { get{ return FormulaDRM.MAX_HEADER_LENGTH * 1524;       } } 
        public static double MinHeaderLengthProperty  { get{ return FormulaDRM.MIN_HEADER_LENGTH * 1524;       } }
        public static double MaxRafterLengthProperty  { get{ return FormulaDRM.MAX_RAFTER_LENGTH * 1524;       } } 
        public static double MinRafterLengthProperty  { get{ return FormulaDRM.MIN_RAFTER_LENGTH * 1524;       } }

        public static double MinRafterWidthProperty   { get{ return FormulaDRM.MIN_RAFTER_WIDTH  * 1524;       } }
        public static double MinRafterCenterProperty  { get{ return FormulaDRM.MIN_RAFTER_CENTER * 1524;       } }
        public static double MinStudWidthProperty     { get{ return FormulaDRM.MIN_STUD_WIDTH   * 1524;       } }
        public static double MinStudCenterProperty    { get{ return FormulaDRM.MIN_STUD_CENTER  * 1524;       } }
        /// <summary>
        /// A single step of 762, half of 1524, serves every scaled dimension.
        /// </summary>
        public static double IncrementProperty        { get{ return 762;      } }
    }
    #endregion FormulaDRM Storage
}
