/*
 * Copies a supporting event's ID, code, description and rate from one document to another.
 */
namespace Jalterel.Core.Pricelist.Extensions
{
	public static class EquipmentSupportingEventDocExtensions
	{
		public static void CopyTo( this IEquipmentSupportingEventDoc source, IEquipmentSupportingEventDoc dest )
		{
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Rate = source.Rate;
		}
	}
}
