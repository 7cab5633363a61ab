/*
 * Copies a supporting event and picks its rate or description by efficiency type. RSRWithFactor
 * uses Rate and Desc, RSRWithBreakout uses RestRate and RestDesc, and NewConstruction uses
 * TotalRate and TotalDesc. Any other type gives 0.0 or "".
 */
namespace Jalterel.Core.Pricelist.Extensions
{
    public static class LaborSupportingEventDocExtensions
    {
		public static void CopyTo(this ILaborSupportingEventDoc source, ILaborSupportingEventDoc dest)
		{
			dest.RestDesc = source.RestDesc;
			dest.RestRate = source.RestRate;
			dest.TotalDesc = source.TotalDesc;
			dest.TotalRate = source.TotalRate;
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Rate = source.Rate;
		}

		public static double GetRate(this ILaborSupportingEventDoc doc, LaborEfficienciesType type)
		{
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return doc.Rate;

				case LaborEfficienciesType.RSRWithBreakout:
					return doc.RestRate;

				case LaborEfficienciesType.NewConstruction:
					return doc.TotalRate;
			}

			return 0.0;
		}


		public static string GetDesc(this ILaborSupportingEventDoc doc, LaborEfficienciesType type)
		{
			switch (type)
			{
				case LaborEfficienciesType.RSRWithFactor:
					return doc.Desc;

				case LaborEfficienciesType.RSRWithBreakout:
					return doc.RestDesc;

				case LaborEfficienciesType.NewConstruction:
					return doc.TotalDesc;
			}

			return "";
		}
	}
}
