/*
 * Estimates concrete for a single rectangular slab: length times width times thickness, converted
 * to cubic yards and rounded up to a quarter. When an alias is stored, the constructor reloads the
 * three dimensions and the length and width Calc strings from the storage document. Otherwise it
 * starts the dimensions at their minimums, and the Calc strings keep their initial values.
 * SetFormulaVars writes the same values back under the same tags, and FormulaSLProperties exposes
 * the limits scaled by 1524.0 with one shared step size.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
	public class FormulaSL : BaseFormula
	{
		private const string FORMULA_NAME  = "SL";

		private const string TAG_LENGTH = "LEN";
		private const string TAG_LENGTH_CALC = "LENCalc";
		private const string TAG_WIDTH = "WID";
        private const string TAG_WIDTH_CALC = "WIDCalc";
        private const string TAG_THICK = "THK";

        public static double MIN_LEN = ConvertToFeet(1, 0);
        public static double MAX_LEN = ConvertToFeet(10000, 0);

        public static double MIN_WID = ConvertToFeet(1, 0);
        public static double MAX_WID = ConvertToFeet(10000, 0);

        public static double MIN_THK = ConvertToFeet(0, 2);
        public static double MAX_THK = ConvertToFeet(2, 0);

        private double _length;
		private double _width;
		private double _thick;

		public double Length
		{
			get{return _length;}
			set{_length = value;}
		}
		public double Width
		{
			get{return _width;}
			set{_width = value;}
        }

        private string _widthCalc = "";
        public string WidthCalc
        {
            get { return _widthCalc; }
            set { _widthCalc = value; }
        }

        public double Thick
		{
			get{return _thick;}
			set{_thick = value;}
		}

        public FormulaSL (ABSymbolTree3Doc storage)
			: base (storage, FORMULA_NAME)
		{
			object v = GetVar (TAG_ALIAS);
			DfltName = Alias = RS.PCF_SLAB;
			if (v != null)
			{
				Alias = (string) GetVar (TAG_ALIAS);
				_length = (double)GetMeasurementVar (TAG_LENGTH);
				_lengthCalc = (string) GetVar (TAG_LENGTH_CALC);
                _width = (double)GetMeasurementVar (TAG_WIDTH);
				_widthCalc = (string) GetVar (TAG_WIDTH_CALC);
				_thick = (double)GetMeasurementVar (TAG_THICK);
			}
			else
			{
				_length = MIN_LEN;
				_width	= MIN_WID;
				_thick	= MIN_THK;
			}
		}
		/// <summary>
		/// A null Calc string is saved as an empty string, so each Calc tag always holds a string
		/// that the constructor's string cast can read back.
		/// </summary>
		protected override void SetFormulaVars()
		{
			SetVar (TAG_LENGTH, _length);
            SetVar (TAG_LENGTH_CALC, _lengthCalc ?? "");
            SetVar (TAG_WIDTH, _width);
			SetVar (TAG_WIDTH_CALC, _widthCalc ?? "");
            SetVar (TAG_THICK, _thick);
		}
		/// <summary>
		/// There are 27 cubic feet in a cubic yard. Multiplying by 4, taking the ceiling and
		/// dividing by 4 rounds up to the next quarter. Example: 20×10×0.5 = 100, /27 ≈ 3.704, ×4 ≈
		/// 14.81 → 15, /4 = 3.75. An exact quarter such as 3.5 stays unchanged, and a zero
		/// dimension gives 0.
		/// </summary>
		public override double Calculate()
		{
			double area =  _length * _width * _thick / 27.0;   // cubic yards
			Answer = Math.Ceiling (area * 4.0) / 4.00;
			return Answer;
		}
		public override FormulaType FormulaType
		{
			get{return FormulaType.SlabConcrete;}
		}
	}
	public class FormulaSLProperties
	{
		public static double MaxLengthProperty		{get { return (FormulaSL.MAX_LEN  * 1524.0);}}
		public static double MinLengthProperty		{get { return (FormulaSL.MIN_LEN  * 1524.0);}}
		public static double MaxWidthProperty		{get { return (FormulaSL.MAX_WID  * 1524.0);}}
		public static double MinWidthProperty		{get { return (FormulaSL.MIN_WID  * 1524.0);}}
		public static double MaxThicknessProperty	{get { return (FormulaSL.MAX_THK  * 1524.0);}}
		public static double MinThicknessProperty	{get { return (FormulaSL.MIN_THK  * 1524.0);}}
		public static double IncrementProperty		{get{return 254.0;}}
	}
}
