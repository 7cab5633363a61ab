/*
 * Selects the rate field of a labor supporting event that matches a labor efficiency type.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;

	public static class LaborSupportingEventDocExtensions
	{
		public static double GetRate(this ILaborSupportingEventDoc doc, Jalterel.Core.Calculations.LaborEfficiencies.LaborEfficienciesType type)
		{
			switch (type)
			{
				case Jalterel.Core.Calculations.LaborEfficiencies.LaborEfficienciesType.RSRWithFactor: return doc.Rate;
				case Jalterel.Core.Calculations.LaborEfficiencies.LaborEfficienciesType.RSRWithBreakout: return doc.RestRate;
				case Jalterel.Core.Calculations.LaborEfficiencies.LaborEfficienciesType.NewConstruction: return doc.TotalRate;
				// Any other type value yields 0 rather than throwing, which looks the same to
				// callers as a zero rate.
				default: return 0;
			}
		}
	}
}
