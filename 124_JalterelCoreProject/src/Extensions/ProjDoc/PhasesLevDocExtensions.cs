/*
 * Collection helpers for phase level entries keyed by ID: a full copy, an add that merges on a
 * matching ID, and lookup by ID.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class PhasesLevDocExtensions
	{
		public static void CopyTo( this IPhasesLevDoc source, IPhasesLevDoc dest )
		{
			dest.Items.Clear();
			foreach ( IPhaseLevDoc item in source.Items )
			{
				IPhaseLevDoc destItem = dest.CreateItem() as IPhaseLevDoc;
				item.CopyTo( destItem );
				dest.Items.Add( destItem );
			}
		}

		public static void Add( this IPhasesLevDoc self,
			IPhaseLevDoc phaseLevDoc )
		{
			// If an entry with the same ID exists, only its PredID is updated and the passed
			// object is not added, so adding through here keeps IDs unique.
			IPhaseLevDoc duplicateDoc = self.Items.FirstOrDefault(
				x => x.ID == phaseLevDoc.ID );
			if ( duplicateDoc == null )
			{
				self.Items.Add( phaseLevDoc );
				return;
			}
			duplicateDoc.PredID = phaseLevDoc.PredID;
		}

		public static bool GetFromID( this IPhasesLevDoc self, int id,
			out IPhaseLevDoc doc )
		{
			doc = self.Items.FirstOrDefault( x => x.ID == id );
			return doc != null;
		}
	}
}
