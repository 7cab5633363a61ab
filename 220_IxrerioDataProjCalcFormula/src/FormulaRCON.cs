/*
 * Estimates roofing for a conical roof from a diameter, a length, a waste percentage and a bundle
 * count. The constructor reloads the four values from the storage document when an alias is
 * stored, and otherwise starts each at its minimum. SetFormulaVars writes them back under the same
 * tags, and Calculate converts them to an amount rounded up to a multiple of 1/bundle.
 * FormulaRCONProperties exposes the limits, taking the length limits from the diameter fields,
 * which hold the same numbers.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
	public class FormulaRCON : BaseFormula
	{
		private const string FORMULA_NAME  = "RCON";
		private const string TAG_DIAMETER = "RoofDia";
		private const string TAG_LENGTH = "RftLEN";
		private const string TAG_WASTE = "Waste";
		private const string TAG_BUNDLE = "cBundles";

		public static double MIN_DIA = ConvertToFeet (10,0);
		public static double MAX_DIA = ConvertToFeet (900,0);
		public static double MIN_LEN = ConvertToFeet (10,0);
		public static double MAX_LEN = ConvertToFeet (900,0);

		public static double MIN_WST = 0.0;
		public static double MAX_WST = 30.0;

		public static double MIN_BUN = 2;
		public static double MAX_BUN = 5;

		private double _diameter;
		private double _length;
		private double _waste;
		private double _bundle;

		public double Diameter
		{
			get{return _diameter;}
			set{_diameter = value;}
		}
		public double Length
		{
			get{return _length;}
			set{_length = value;}
		}
		public double Waste
		{
			get{return _waste;}
			set{_waste = value;}
		}
		public double Bundle
		{
			get{return _bundle;}
			set{_bundle = value;}
		}

		public FormulaRCON (ABSymbolTree3Doc storage)
			: base (storage, FORMULA_NAME)
		{
			object v = GetVar (TAG_ALIAS);
			DfltName = Alias = RS.PCF_CON_ROOF;
			if (v != null)
			{
				Alias = (string) GetVar (TAG_ALIAS);
				_diameter = (double)GetMeasurementVar (TAG_DIAMETER);
				_length = (double)GetMeasurementVar (TAG_LENGTH);
				_waste = (double) GetVar (TAG_WASTE);
				_bundle = (double) GetVar (TAG_BUNDLE);
			}
			else
			{
				_diameter = MIN_DIA;
				_length = MIN_LEN;
				_waste = MIN_WST;
				_bundle = MIN_BUN;
			}
		}
		protected override void SetFormulaVars()
		{
			SetVar (TAG_DIAMETER, _diameter);
			SetVar (TAG_LENGTH, _length);
			SetVar (TAG_WASTE, _waste);
			SetVar (TAG_BUNDLE, _bundle);
		}
		/// <summary>
		/// The area is PI × diameter × length / 2, rounded to a whole number (ties go to even). It
		/// is then raised by the waste percentage and divided by 100, and the final step rounds up
		/// to a multiple of 1/_bundle. Example: diameter 20, length 15, waste 0, bundle 2: PI×150 ≈
		/// 471.24 → 471, /100 = 4.71, ×2 = 9.42 → 10, /2 = 5.0.
		/// </summary>
		public override double Calculate ()
		{
			// A zero bundle count returns 0 instead of the NaN that 0/0 would give in the last
			// step.
			if (_bundle == 0)
				return 0;

			double areaNeeded = Math.Round (Math.PI * _diameter * _length / 2.0);   // square feet
			double squaresNeeded = areaNeeded * (1.0 + _waste / 100.0) / 100.0;
			Answer = Math.Ceiling (squaresNeeded * _bundle) / _bundle;
			return Answer;
		}
		public override FormulaType FormulaType
		{
			get{return FormulaType.RoofConical;}
		}
	}
	public class FormulaRCONProperties
	{
		public static double MaxDiameterProperty	{get { return (FormulaRCON.MAX_DIA * 1524.0);}}
		public static double MinDiameterProperty	{get { return (FormulaRCON.MIN_DIA * 1524.0);}}
		public static double MaxLengthProperty	{get { return (FormulaRCON.MAX_DIA * 1524.0);}}
		public static double MinLengthProperty	{get { return (FormulaRCON.MIN_DIA * 1524.0);}}
		public static double MaxWasteProperty		{get{ return FormulaRCON.MAX_WST;}}
		public static double MinWasteProperty		{get{ return FormulaRCON.MIN_WST;}}
		public static double MaxBundlesProperty		{get{ return FormulaRCON.MAX_BUN;}}
		public static double MinBundlesProperty		{get{ return FormulaRCON.MIN_BUN;}}
		public static double IncrementProperty		{get { return 254.0;}}
	}
}
