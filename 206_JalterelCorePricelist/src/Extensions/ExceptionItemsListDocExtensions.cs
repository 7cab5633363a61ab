/*
 * Copies lists of named exception item sets, looks a set up by exact name, and derives a name that
 * no set in the list uses yet.
 */
using System.Linq;

namespace Jalterel.Core.Pricelist.Extensions
{
	public static class ExceptionItemsListDocExtensions
	{
		public static void CopyTo( this IExceptionItemsListDoc source, IExceptionItemsListDoc dest )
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
		/// Increments the name through XStrings.IncrementCode, passing 40, until Get finds no set
		/// with that name. The do-while increments at least once, so the given name itself is never
		/// returned, even when it is unused.
		/// </summary>
		public static string GetNextAvailExceptionName( this IExceptionItemsListDoc doc, string name )
		{
			var newName = name;

			IExceptionItemsDoc exceptionItemsList;
			do
			{
				Jalterel.Core.Calculations.XStrings.IncrementCode( ref newName, 40 );
			}
			while( doc.Get( newName, out exceptionItemsList ) );

			return newName;
		}

		public static bool Get( this IExceptionItemsListDoc doc, string name, out IExceptionItemsDoc result )
		{
			result = doc.Get( name );
			return result != null;
		}

		public static IExceptionItemsDoc Get( this IExceptionItemsListDoc doc, string name )
		{
			return doc.Items.FirstOrDefault( d => d.Name == name );
		}
	}
}
