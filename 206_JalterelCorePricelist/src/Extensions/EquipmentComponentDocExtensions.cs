/*
 * Copies an equipment component onto another and can zero its unit price. Tags are copied as new
 * TagNameAndValue objects in a new list, so later edits to one component's tags leave the other's
 * unchanged.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class EquipmentComponentDocExtensions
	{
		public static void CopyTo( this IEquipmentComponentDoc source, IEquipmentComponentDoc dest )
		{
			dest.Unit = source.Unit;
			dest.UnitPrice = source.UnitPrice;
			dest.ID = source.ID;
			dest.Code = source.Code;
			dest.Desc = source.Desc;
			dest.Taxable = source.Taxable;
			dest.PLFeeTags = source.PLFeeTags;
			dest.Tags = source.Tags.Select( i => new TagNameAndValue( i ) ).ToList();
		}

		public static void EmptyCosts( this IEquipmentComponentDoc doc )
		{
			doc.UnitPrice = 0;
		}
	}
}
