/*
 * Copies burden tax lists and looks entries up by type; CopyTo rebuilds the destination's items
 * from the source, and both Get overloads return the first entry whose type matches exactly.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class BurdenTaxesDocExtensions
	{
		public static void CopyTo( this IBurdenTaxesDoc source, IBurdenTaxesDoc dest )
		{
			dest.Items.Clear();
			foreach( var si in source.Items )
			{
				var di = dest.CreateItem();
				si.CopyTo( di );
				dest.Items.Add( di );
			}
		}

		/// <summary>
		/// Returns false with a null result when no entry has that type.
		/// </summary>
		public static bool Get( this IBurdenTaxesDoc doc, string type, out IBurdenTaxDoc result )
		{
			result = doc.Get( type );
			return result != null;
		}

		public static IBurdenTaxDoc Get( this IBurdenTaxesDoc doc, string type )
		{
			return doc.Items.FirstOrDefault( d => d.Type == type );
		}
	}
}
