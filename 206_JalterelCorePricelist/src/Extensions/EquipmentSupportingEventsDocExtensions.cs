/*
 * Copies lists of equipment supporting events, looks one up by exact code, and finds the highest
 * ID in use; the Get overload with an out parameter returns false and null when nothing matches.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class EquipmentSupportingEventsDocExtensions
	{
		public static void CopyTo( this IEquipmentSupportingEventsDoc source, IEquipmentSupportingEventsDoc dest )
		{
			dest.Items.Clear();
			foreach( var si in source.Items )
			{
				var di = dest.CreateItem();
				si.CopyTo( di );
				dest.Items.Add( di );
			}
		}

		public static bool Get( this IEquipmentSupportingEventsDoc doc, string code, out IEquipmentSupportingEventDoc result )
		{
			result = doc.Get( code );
			return result != null;
		}

		public static IEquipmentSupportingEventDoc Get( this IEquipmentSupportingEventsDoc doc, string code )
		{
			return doc.Items.FirstOrDefault( d => d.Code == code );
		}

		/// <summary>
		/// Starts from 0, so an empty list or IDs all at or below zero yield 0.
		/// </summary>
		public static int GetLastUsedId( this IEquipmentSupportingEventsDoc self )
		{
			int id = 0;

			foreach (var doc in self.Items)
				if (doc.ID > id)
					id = doc.ID;

			return id;
		}
	}
}
