/*
 * Maintains a collection of IITELType entries identified by LanneraType. CopyTo rebuilds the
 * destination list from new CreateItem copies, and Add places a new entry relative to an existing
 * one. Get and Remove work on the first entry with a given sample type.
 */
using System.Linq;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class LANNERATypesExtensions
    {
        public static void CopyTo(this IITELTypes source, IITELTypes dest)
        {
            // Clearing first makes the destination an exact copy of the source list.
            dest.Items.Clear ();

            foreach (IITELType doc in source.Items)
            {
                IITELType destDoc = dest.CreateItem ();
                doc.CopyTo (destDoc);
                dest.Items.Add (destDoc);
            }
        }

		/// <summary>
		/// Passes appendBeforeDoc as the position for lanneraDoc through the collection's Add
		/// overload.
		/// </summary>
		public static void Add(this IITELTypes self, IITELType appendBeforeDoc, IITELType lanneraDoc)
		{
			self.Items.Add<IITELType> (appendBeforeDoc, lanneraDoc);
		}

		public static void Remove(this IITELTypes self, LANNERAItemSampleType sampleType)
		{
			IITELType doc;

			if (self.Get(sampleType, out doc))
				self.Items.Remove(doc);
		}

		public static bool Get(this IITELTypes self, LANNERAItemSampleType sampleType, out IITELType doc)
		{
            // Only the first entry with that type is found, so Remove deletes at most one entry
            // when there are duplicates.
            doc = self.Items.FirstOrDefault(x => x.LanneraType == sampleType);
			return doc != null;
		}
    }
}
