/*
 * Copies equipment component lists, finds a component by exact code, and reports the highest ID in
 * use.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class EquipmentComponentsDocExtensions
	{
		public static void CopyTo( this IEquipmentComponentsDoc source, IEquipmentComponentsDoc dest )
		{
			dest.Items.Clear();
			foreach( var si in source.Items )
			{
				var di = dest.CreateItem();
				si.CopyTo( di );
				dest.Items.Add( di );
			}
		}

		public static bool Get( this IEquipmentComponentsDoc doc, string code, out IEquipmentComponentDoc result )
		{
			result = doc.Get( code );
			return result != null;
		}

		public static IEquipmentComponentDoc Get( this IEquipmentComponentsDoc doc, string code )
		{
			return doc.Items.FirstOrDefault( d => d.Code == code );
		}

		/// <summary>
		/// Scans every item for the largest ID; e.g. IDs 3, 7, 5 give 7. Starting from 0 means an
		/// empty list, or IDs all at or below zero, give 0.
		/// </summary>
		public static int GetLastUsedId( this IEquipmentComponentsDoc self )
		{
			int id = 0;

			foreach (var doc in self.Items)
				if (doc.ID > id)
					id = doc.ID;

			return id;
		}
	}
}
