/*
 * Estimates roofing for a circular roof from its diameter, a waste percentage and a bundle count.
 * The constructor reloads these three values from the storage document when an alias is stored,
 * and otherwise starts each at its minimum. SetFormulaVars saves them under the same tags, and
 * Calculate turns them into an amount rounded up to a multiple of 1/bundle.
 */
using System;
using Ixrerio.Data.Res;
using Core.Sys;

namespace Ixrerio.Data.ProjCalcFormula
{
	public class FormulaRCIR : BaseFormula
	{
		private const string FORMULA_NAME  = "RCIR";
		private const string TAG_DIAMETER = "RoofDia";
		private const string TAG_WASTE = "Waste";
		private const string TAG_BUNDLE = "cBundles";

		public static double MIN_DIA = ConvertToFeet (10,0);
		public static double MAX_DIA = ConvertToFeet (900,0);
		
		public static double MIN_WST = 0.0;
		public static double MAX_WST = 30.0;

		public static double MIN_BUN = 2;
		public static double MAX_BUN = 5;

		private double _diameter;
		private double _waste;
		private double _bundle;

		public double Diameter
		{
			get{return _diameter;}
			set{_diameter = value;}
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

		public FormulaRCIR (ABSymbolTree3Doc storage)
			: base (storage, FORMULA_NAME)
		{
			object v = GetVar (TAG_ALIAS);
			DfltName = Alias = RS.PCF_CIRC_ROOF;
			if (v != null)
			{
				Alias = (string) GetVar (TAG_ALIAS);
				_diameter = (double)GetMeasurementVar (TAG_DIAMETER);
				_waste = (double) GetVar (TAG_WASTE);
				_bundle = (double) GetVar (TAG_BUNDLE);
			}
			else
			{
				_diameter = MIN_DIA;
				_waste = MIN_WST;
				_bundle = MIN_BUN;
			}
		}
		protected override void SetFormulaVars()
		{
			SetVar (TAG_DIAMETER, _diameter);
			SetVar (TAG_WASTE, _waste);
			SetVar (TAG_BUNDLE, _bundle);
		}
		/// <summary>
		/// The area is PI times half the diameter squared, rounded with Math.Round (ties go to
		/// even). The waste percentage is then added and the result divided by 100, and the last
		/// step rounds up to a multiple of 1/_bundle. Example: diameter 20, waste 10, bundle 3:
		/// PI×100 ≈ 314.16 → 314, ×1.1/100 = 3.454, ×3 ≈ 10.36 → 11, /3 ≈ 3.667.
		/// </summary>
		public override double Calculate ()
		{
			// Without this check the final step would compute 0/0 and return NaN.
			if (_bundle == 0)
				return 0;

			double squaresCovered = 0.5 * _diameter;
			double areaNeeded = Math.Round (Math.PI * (squaresCovered * squaresCovered));   // square feet
			double squaresNeeded = areaNeeded * (1.0 + _waste / 100.0) / 100.0;
			Answer = Math.Ceiling (squaresNeeded * _bundle) / _bundle;
			return Answer;
		}
		public override FormulaType FormulaType
		{
			get{return FormulaType.RoofCircular;}
		}
	}
	public class FormulaRCIRProperties
	{
		public static double MaxDiameterProperty	{get { return (FormulaRCIR.MAX_DIA * 1524.0);}}
		public static double MinDiameterProperty	{get { return (FormulaRCIR.MIN_DIA * 1524.0);}}
		public static double MaxWasteProperty		{get{ return FormulaRCIR.MAX_WST;}}
		public static double MinWasteProperty		{get{ return FormulaRCIR.MIN_WST;}}
		public static double MaxBundlesProperty		{get{ return FormulaRCIR.MAX_BUN;}}
		public static double MinBundlesProperty		{get{ return FormulaRCIR.MIN_BUN;}}
		public static double IncrementProperty		{get{return 254.0;}}
	}
}
