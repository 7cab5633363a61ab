/*
 * Holds the pieces of an estimate total. The constructor builds a ProjExtendedPriceCalculator from
 * the given estimate data, creates two empty ExtendedPriceData objects and two empty lists, and
 * leaves every numeric amount at 0. Callers fill the numbers in afterwards; no arithmetic happens
 * here.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using System.Collections.Generic;

namespace XV
{
	public class Subtotals
	{

		///////////////////////////////////////////////////////
		// Constructor
		///////////////////////////////////////////////////////
		public Subtotals([NotNull] EstData estData)
		{
			// estData is marked NotNull and goes straight into the calculator's constructor; this
			// object keeps no other reference to it.
			EPC = new ProjExtendedPriceCalculator(estData);

			TotalEPD = new Ixrerio.Busi.Transfer.ExtendedPriceData();
			ArchBaseEPD = new Ixrerio.Busi.Transfer.ExtendedPriceData();
			
			// The header and total lists are separate, and nothing here keeps them the same
			// length.
			BDHeaders = new List<string>();
			BDTotals = new List<double>();
		}

		///////////////////////////////////////////////////////
		// Public Properties
		///////////////////////////////////////////////////////
		
		[NotNull]
		public Ixrerio.Busi.Transfer.ExtendedPriceData ArchBaseEPD { get; set; }

		[NotNull]
		public ProjExtendedPriceCalculator EPC { get; set; }

		[NotNull]
		public Ixrerio.Busi.Transfer.ExtendedPriceData TotalEPD { get; set; }

		public double ArchFees { get; set; }

		public double OP { get; set; }

		[NotNull]
		public List<string> BDHeaders { get; set; }

		[NotNull]
		public List<double> BDTotals { get; set; }

		public double Permit { get; set; }

		public double SalesTax { get; set; }

		public double Subtotal { get; set; }

		public double Total { get; set; }
	}
}
