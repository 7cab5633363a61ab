using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// A labor minimum from the estimate set beside its price-list counterpart; an entry missing
	/// from the price list counts as NotInPL.
	/// </summary>
	public class VariationLaborMin
	{
		public string Code { get; set; }

		public string Description { get; set; }

		public string PriceListDescription { get; set; }

		public double BaseAmount { get; set; }

		public double PriceListBaseAmount { get;  set; }

		public double AdjustedAmount { get; set; }

		public bool ExistsInPriceList { get; set; }

		public VariationTypeEnum VariationType
		{
			get { return ExistsInPriceList ? VariationTypeEnum.Basic : VariationTypeEnum.NotInPL; }
		}

		/// <summary>
		/// Requires both an equal base amount and an identical description; a description-only
		/// change still counts as different.
		/// </summary>
		public bool SameAsPriceList()
		{
			return SysMath.CompareDoubles(BaseAmount, PriceListBaseAmount) == 0 && SameDescriptionAsPriceList();
		}

		public bool SameDescriptionAsPriceList()
		{
			return Description == PriceListDescription;
		}

		/// <summary>
		/// Keeps the estimate's adjustment (base minus adjusted) and applies it to the price-list
		/// base, floored at zero. Example: base 100, adjusted 80, price-list base 90 gives 70.
		/// Returns 0 when the item is not in the price list; matching bases give the adjusted amount.
		/// </summary>
		public double GetPriceListAdjustedAmount()
		{
			if (ExistsInPriceList && !SysMath.IsZero(BaseAmount - PriceListBaseAmount))
			{
				return SysMath.AtLeastZero(SysMath.Round(PriceListBaseAmount - (BaseAmount - AdjustedAmount), 2));
			}
			return ExistsInPriceList ? AdjustedAmount : 0;
		}

		public double GetVariationAmount()
		{
			return SysMath.Round(AdjustedAmount - GetPriceListAdjustedAmount(), 2);
		}
	}
}
