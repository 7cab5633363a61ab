/*
 * Estimates the concrete volume of a monolithic slab as three rectangular boxes: the slab itself,
 * a perimeter footing and an interior footing, each length times width times depth. The
 * constructor reloads all nine dimensions and four free-text Calc strings from the
 * ABSymbolTree3Doc through the base class's GetVar and GetMeasurementVar. When no alias is stored,
 * it instead starts every dimension at its minimum. SetFormulaVars writes the same fields back
 * under the same tags, and Calculate combines them into one volume rounded up to a quarter.
 * FormulaMONOProperties exposes the static limits multiplied by 1524.0, plus fixed step sizes.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
	public class FormulaMONO : BaseFormula
	{
		private const string FORMULA_NAME  = "MONO";

		/// <summary>
		/// These are storage keys, so the constructor and SetFormulaVars must use the same string
		/// for each field or a saved value will not be found on reload. The Calc tags cover only
		/// slab length, slab width and the two footing lengths; the thickness, depth and footing
		/// width values have no companion string.
		/// </summary>
		private const string TAG_SLAB_LENGTH = "LEN";
		private const string TAG_SLAB_WIDTH = "WID";
		private const string TAG_SLAB_LENGTH_CALC = "LENCalc";
		private const string TAG_SLAB_WIDTH_CALC = "WIDCalc";
		private const string TAG_SLAB_THICK = "THK";
		private const string TAG_PER_LENGTH = "PerFtgLEN";
		private const string TAG_PER_WIDTH = "PerFtgWID";
		private const string TAG_PER_LENGTH_CALC = "PerFtgLENCalc";
		private const string TAG_PER_DEEP = "PerFtgDEP";
		private const string TAG_INT_LENGTH = "IntFtgLEN";
		private const string TAG_INT_WIDTH = "IntFtgWID";
		private const string TAG_INT_LENGTH_CALC = "IntFtgLENCalc";
		private const string TAG_INT_DEEP = "IntFtgDEP";

		/// <summary>
		/// The limits are public static fields computed once through the base ConvertToFeet. The
		/// constructor uses the MIN_ values as defaults, and FormulaMONOProperties reads them
		/// scaled. MIN_LEN and MAX_LEN bound all three lengths: slab, perimeter and interior.
		/// </summary>
		public static double MIN_LEN = ConvertToFeet (1,0);
		public static double MAX_LEN = ConvertToFeet (10000,0);

		public static double MIN_SLAB_WID = ConvertToFeet (1,0);
		public static double MAX_SLAB_WID = ConvertToFeet (10000,0);

		public static double MIN_THK = ConvertToFeet (0,2);
		public static double MAX_THK = ConvertToFeet (1,0);

		public static double MIN_PER_WID = ConvertToFeet (0,1);
		public static double MAX_PER_WID = ConvertToFeet (2,0);

		public static double MIN_PER_DEP = ConvertToFeet (0,1);
		public static double MAX_PER_DEP = ConvertToFeet (2,0);

		public static double MIN_INT_WID = ConvertToFeet (0,1);
		public static double MAX_INT_WID = ConvertToFeet (2,0);

		public static double MIN_INT_DEP = ConvertToFeet (0,1);
		public static double MAX_INT_DEP = ConvertToFeet (2,0);

		private double _slabLength;
		private double _slabWidth;
		private double _slabThick;
		private double _perLength;
		private double _perWidth;
		private double _perDepth;
		private double _intLength;
		private double _intWidth;
		private double _intDepth;

		public double SlabLength
		{
			get{return _slabLength;}
			set{_slabLength = value;}
		}

		public double SlabWidth
		{
			get{return _slabWidth;}
			set{_slabWidth = value;}
        }

        /// <summary>
        /// Calc strings are kept alongside the numeric values and saved as they are. Calculate
        /// never reads them.
        /// </summary>
        private string _slabLengthCalc = "";
        public string SlabLengthCalc
        {
            get { return _slabLengthCalc; }
            set { _slabLengthCalc = value; }
        }

        private string _slabWidthCalc = "";
        public string SlabWidthCalc
        {
            get { return _slabWidthCalc; }
            set { _slabWidthCalc = value; }
        }

        public double SlabThick
        {
            get { return _slabThick; }
            set { _slabThick = value; }
        }

        public double PerLength
        {
            get { return _perLength; }
            set { _perLength = value; }
        }

        public double PerWidth
        {
            get{return _perWidth;}
			set{_perWidth = value;}
		}

        private string _perLengthCalc = "";
        public string PerLengthCalc
        {
            get{return _perLengthCalc;}
			set{_perLengthCalc = value;}
		}

		public double PerDepth
		{
			get{return _perDepth;}
			set{_perDepth = value;}
		}

		public double IntLength
		{
			get{return _intLength;}
			set{_intLength = value;}
        }

		public double IntWidth
		{
			get{return _intWidth;}
			set{_intWidth = value;}
		}

        private string _intLengthCalc = "";
        public string IntLengthCalc
        {
            get { return _intLengthCalc; }
            set { _intLengthCalc = value; }
        }

        public double IntDepth
		{
			get{return _intDepth;}
			set{_intDepth = value;}
		}

		/// <summary>
		/// The alias tag decides between reloading and defaults. DfltName and Alias are first set
		/// to the resource name, and Alias is replaced by the stored one when present. On reload
		/// each numeric value is cast to double and each Calc value to string, so every tag must
		/// hold that type, as SetFormulaVars writes it.
		/// </summary>
		public FormulaMONO (ABSymbolTree3Doc storage)
			: base (storage, FORMULA_NAME)
		{
			object v = GetVar (TAG_ALIAS);
			DfltName = Alias = RS.PCF_SLAB;
			if (v != null)
			{
				Alias = (string) GetVar (TAG_ALIAS);
				_slabLength = (double)GetMeasurementVar (TAG_SLAB_LENGTH);
                _slabLengthCalc = (string) GetVar(TAG_SLAB_LENGTH_CALC);
                _slabWidth =  (double)GetMeasurementVar	(TAG_SLAB_WIDTH);
                _slabWidthCalc = (string)GetVar(TAG_SLAB_WIDTH_CALC);
                _slabThick = (double)GetMeasurementVar (TAG_SLAB_THICK);
				_perLength = (double)GetMeasurementVar (TAG_PER_LENGTH);
                _perLengthCalc = (string)GetVar(TAG_PER_LENGTH_CALC);
                _perWidth = (double)GetMeasurementVar(TAG_PER_WIDTH);
                _perDepth = (double)GetMeasurementVar(TAG_PER_DEEP);
                _intLength = (double)GetMeasurementVar(TAG_INT_LENGTH);
                _intLengthCalc = (string)GetVar(TAG_INT_LENGTH_CALC);
                _intWidth = (double)GetMeasurementVar(TAG_INT_WIDTH);
                _intDepth = (double)GetMeasurementVar(TAG_INT_DEEP);
			}
			else
			{
				// For a fresh formula every dimension starts at its lower limit, and the Calc
				// strings keep their empty initial values.
				_slabLength = MIN_LEN;
				_slabWidth	= MIN_SLAB_WID;
				_slabThick = MIN_THK;
				_perLength	= MIN_LEN;
				_perWidth	= MIN_PER_WID;
				_perDepth	= MIN_PER_DEP;
				_intLength	= MIN_LEN;
				_intWidth	= MIN_INT_WID;
				_intDepth	= MIN_INT_DEP;
			}
		}
		/// <summary>
		/// Writes each field under the tag the constructor reads it from. A null Calc string is
		/// saved as an empty string, so each Calc tag always holds a string.
		/// </summary>
		protected override void SetFormulaVars()
		{
			SetVar (TAG_SLAB_LENGTH, _slabLength);
            SetVar (TAG_SLAB_LENGTH_CALC, _slabLengthCalc ?? "");
            SetVar (TAG_SLAB_WIDTH, _slabWidth);
            SetVar (TAG_SLAB_WIDTH_CALC, _slabWidthCalc ?? "");
            SetVar (TAG_SLAB_THICK, _slabThick);

			SetVar (TAG_PER_LENGTH, _perLength);
            SetVar (TAG_PER_LENGTH_CALC, _perLengthCalc ?? "");
            SetVar (TAG_PER_WIDTH, _perWidth);			
			SetVar (TAG_PER_DEEP, _perDepth); 

			SetVar (TAG_INT_LENGTH, _intLength);
            SetVar (TAG_INT_LENGTH_CALC, _intLengthCalc ?? "");
            SetVar (TAG_INT_WIDTH, _intWidth);
			SetVar (TAG_INT_DEEP, _intDepth);
		}
		/// <summary>
		/// Sums the three box volumes before rounding, so the quarter round-up is applied once to
		/// the total. Example: slab 20×10×0.5 = 100, perimeter 60×1×1 = 60, interior 10×1×1 = 10;
		/// 170/27 ≈ 6.296, ×4 ≈ 25.19, ceiling 26, /4 = 6.5. A zero in any dimension just drops
		/// that box, and no division depends on the inputs.
		/// </summary>
		public override double Calculate()
		{
			double areaSlab =  _slabLength * _slabWidth * _slabThick / 27.0; // cubic yards
            double areaPer = _perLength * _perWidth * _perDepth / 27.0; // cubic yards
            double areaInt = _intLength * _intWidth * _intDepth / 27.0; // cubic yards
			double totArea = areaSlab + areaPer + areaInt;
			Answer = Math.Ceiling (totArea * 4.0) / 4.00;  // round up to the nearest quarter yard
			return Answer;
		}
		public override FormulaType FormulaType
		{
			get{return FormulaType.MonolithicSlab;}
		}
	}
	/// <summary>
	/// Each min or max is the matching FormulaMONO static multiplied by 1524.0. It is read at call
	/// time, so it follows any change to that field. Slab, perimeter and interior lengths all share
	/// MIN_LEN and MAX_LEN.
	/// </summary>
	public class FormulaMONOProperties
	{
		public static double MaxSlabLengthProperty		{get { return (FormulaMONO.MAX_LEN  * 1524.0);}}
		public static double MinSlabLengthProperty		{get { return (FormulaMONO.MIN_LEN  * 1524.0);}}
		public static double MaxSlabWidthProperty		{get { return (FormulaMONO.MAX_SLAB_WID  * 1524.0);}}
		public static double MinSlabWidthProperty		{get { return (FormulaMONO.MIN_SLAB_WID  * 1524.0);}}
		public static double MaxSlabThicknessProperty	{get { return (FormulaMONO.MAX_THK  * 1524.0);}}
		public static double MinSlabThicknessProperty	{get { return (FormulaMONO.MIN_THK  * 1524.0);}}

        public static double MaxPerimeterLengthProperty { get { return (FormulaMONO.MAX_LEN * 1524.0);}}
        public static double MinPerimeterLengthProperty { get { return (FormulaMONO.MIN_LEN * 1524.0);}}

        public static double MaxInteriorLengthProperty  { get { return (FormulaMONO.MAX_LEN * 1524.0);}}
        public static double MinInteriorLengthProperty	{get { return (FormulaMONO.MIN_LEN  * 1524.0);}}


		public static double MaxPerimeterWidthProperty	{get { return (FormulaMONO.MAX_PER_WID * 1524.0);}}
		public static double MinPerimeterWidthProperty	{get { return (FormulaMONO.MIN_PER_WID * 1524.0);}}
		public static double MaxPerimeterDepthProperty	{get { return (FormulaMONO.MAX_PER_DEP * 1524.0);}}
		public static double MinPerimeterDepthProperty	{get { return (FormulaMONO.MIN_PER_DEP * 1524.0);}}

		public static double MaxInteriorWidthProperty	{get { return (FormulaMONO.MAX_INT_WID * 1524.0);}}
		public static double MinInteriorWidthProperty	{get { return (FormulaMONO.MIN_INT_WID * 1524.0);}}
		public static double MaxInteriorDepthProperty	{get { return (FormulaMONO.MAX_INT_DEP * 1524.0);}}
		public static double MinInteriorDepthProperty	{get { return (FormulaMONO.MIN_INT_DEP * 1524.0);}}

		/// <summary>
		/// Step sizes are fixed numbers returned as they are, not scaled like the limits. Slab
		/// thickness uses 254.0, and every other step uses 127.0.
		/// </summary>
		public static double SlabLengthIncrementProperty	{get{ return 127.0;}}
		public static double SlabWidthIncrementProperty		{get{ return 127.0;}}
		public static double SlabThicknessIncrementProperty	{get{ return 254.0;}}

		public static double PerimeterLengthIncrementProperty	{get{ return 127.0;}}
		public static double PerimeterWidthIncrementProperty	{get{ return 127.0;}}
		public static double PerimeterDepthIncrementProperty	{get{ return 127.0;}}

		public static double InteriorLengthIncrementProperty	{get{ return 127.0;}}
		public static double InteriorWidthIncrementProperty		{get{ return 127.0;}}
		public static double InteriorDepthIncrementProperty		{get{ return 127.0;}}

	}
}
