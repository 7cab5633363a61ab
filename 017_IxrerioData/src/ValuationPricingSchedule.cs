/*
 * Holds one row of a rate schedule: an amount range from beginningAmount to endingAmount with a
 * percentageRate. The three subclasses add no members and only give each row a distinct type.
 */
namespace Ixrerio.Data
{
	/// <summary>
	/// For handling overhead and profit, permit and architect fee rate schedules.
	/// </summary>
    [Core.Sys.ClassCertified(NoMonetaryCalculations = true)]
    public class ValuationPricingSchedule
	{
		/// <summary>
		/// All three public fields stay 0.0 when the parameterless constructor is used.
		/// </summary>
		public double beginningAmount = 0.0d;
		public double endingAmount = 0.0d;
		public double percentageRate = 0.0d;
	
		public ValuationPricingSchedule() {}
	
		public ValuationPricingSchedule (double begin, double end, double rate)
		{
			this.beginningAmount  = begin;
			this.endingAmount     = end;
			this.percentageRate   = rate;
		}
	}
	
	public class OverheadAndProfit : ValuationPricingSchedule
	{
		public OverheadAndProfit() {}
	}
	
	public class Permit : ValuationPricingSchedule
	{
		public Permit() {}
	}
	
	public class ArchitectFee : ValuationPricingSchedule
	{
		public ArchitectFee() {}
	}
}
