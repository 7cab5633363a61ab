/*
 * Copies a unit's description, name, tags, type and value onto another unit.
 */
namespace Jalterel.Core.Pricelist.Extensions {
	public static class UnitDocExtensions
    {
		public static void CopyTo(this IUnitDoc source, IUnitDoc dest)
		{
			dest.Description = source.Description;
			dest.Name = source.Name;
			dest.Tags = source.Tags;
			dest.Type = source.Type;
            dest.Value = source.Value;
		}
	}
}
