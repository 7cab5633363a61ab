/*
 * Copies a fee's calculation type, quantity factor and rounding, ID, description, tax type,
 * amount, max, tag name, add-on flag and read-only flag onto another fee.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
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
		}
	}
}
