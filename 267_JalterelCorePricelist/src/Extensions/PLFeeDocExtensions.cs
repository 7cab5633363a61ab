/*
 * Copies the listed fee settings from one fee document onto another, one property at a time. Any
 * property not assigned here keeps the destination's own value.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	using Jalterel.Core.Calculations;

	public static class PLFeeDocExtensions
	{
		public static void CopyTo(this IPLFeeDoc source, IPLFeeDoc dest)
		{
			dest.CalculationType = source.CalculationType;
			dest.QtyFactor = source.QtyFactor;
			dest.QtyRounding = source.QtyRounding;
			dest.ID = source.ID;
			dest.Description = source.Description;
			dest.TaxAsType = source.TaxAsType;
			dest.Amount = source.Amount;
			dest.Max = source.Max;
			dest.TagName = source.TagName;
			dest.ApplyAddons = source.ApplyAddons;
			dest.ReadOnly = source.ReadOnly;
			dest.AmountDescription = source.AmountDescription;
			dest.ConsumptionDescription = source.ConsumptionDescription;
		}
	}
}
