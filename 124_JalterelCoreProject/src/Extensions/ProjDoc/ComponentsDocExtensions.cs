using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Pricelist;
using IComponentsDoc = Jalterel.Core.Project.ProjDoc.IComponentsDoc;
using IComponentDoc = Jalterel.Core.Project.ProjDoc.IComponentDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	/// <summary>
	/// Contains extension methods for <see cref="IComponentsDoc"/>.
	/// </summary>
	public static class ComponentsDocExtensions
	{
        /// <summary>
        /// Copies the source components into the destination.
        /// </summary>
        /// <param name="source">The source to copy from.</param>
        /// <param name="dest">The destination to copy to.</param>
        public static void CopyTo(this IComponentsDoc source, IComponentsDoc dest)
        {
            source.MatComponents.CopyTo(dest.MatComponents);
            source.EquComponents.CopyTo(dest.EquComponents);
            source.ContractorLabComponents.CopyTo(dest.ContractorLabComponents);
            source.HomeownerLabComponents.CopyTo(dest.HomeownerLabComponents);
        }

		/// <summary>
		/// Determines the next available ID for this Component collection.
		/// </summary>
		public static int GetNextAvailId(this IComponentsDoc doc)
		{
			// An empty collection gives 0 from each list, so the first ID handed out is 1. IDs are
			// unique across all four lists, not per list.
			return doc.GetHighestIds().Max(x => x) + 1;
		}

		private static IEnumerable<int> GetHighestIds(this IComponentsDoc doc)
		{
			yield return doc.ContractorLabComponents.GetHighestId();
			yield return doc.MatComponents.GetHighestId();
			yield return doc.EquComponents.GetHighestId();
			yield return doc.HomeownerLabComponents.GetHighestId();
		}

		/// <summary>
		/// Looks for the given component within all the collections.
		/// </summary>
		public static bool Find(this IComponentsDoc doc, IComponentDoc component, out int id, bool compareBsc)
		{
			// The first matching type decides which list is searched. An unknown type returns
			// false with id set to -1.
			if (component.IsContractorLabor())
			{
				return doc.ContractorLabComponents.Find((IContractorLabComponentDoc)component, out id, compareBsc);
			}

			if (component.IsHomeownerLabor())
			{
				return doc.HomeownerLabComponents.Find((IHomeownerLabComponentDoc)component, out id, compareBsc);
			}

			if (component.IsMaterial())
			{
				return doc.MatComponents.Find((IMatComponentDoc)component, out id, compareBsc);
			}

			if (component.IsEquipment())
			{
				return doc.EquComponents.Find((IEquComponentDoc)component, out id, compareBsc);
			}

			id = -1;
			return false;
		}

		/// <summary>
		/// Searches the appropriate collection for the component, looking for similarities.
		/// </summary>
		public static bool Find(this IComponentsDoc doc, IComponentDoc component, out int id)
		{
			// BSC values are not compared, so matches ignore BscQty and BscDesc.
			return doc.Find(component, out id, false);
		}

		/// <summary>
		/// Adds the specified component to the doc.
		/// </summary>
		public static void Add(this IComponentsDoc doc, IComponentDoc component)
		{
			// A component of no known type is silently ignored.
			if (component.IsContractorLabor())
			{
				doc.ContractorLabComponents.AddComponent((IContractorLabComponentDoc)component);
			}
			else if (component.IsHomeownerLabor())
			{
				doc.HomeownerLabComponents.AddComponent((IHomeownerLabComponentDoc)component);
			}
			else if (component.IsMaterial())
			{
				doc.MatComponents.AddComponent((IMatComponentDoc)component);
			}
			else if (component.IsEquipment())
			{
				doc.EquComponents.AddComponent((IEquComponentDoc)component);
			}
		}

		private static int GetHighestId<T>(this ICollectionDoc<T> list) where T : IComponentDoc
		{
			return list.Items.Count <= 0 ? 0 : list.Items.Max(x => x.ID);
		}

		/// <summary>
		/// Gets the component matching the specified ID.  <see langword="null"/> is returned in
		/// <paramref name="componentDoc"/> if the component with the specified ID isn't in the collection.
		/// </summary>
		/// <param name="source">The source collection to search.</param>
		/// <param name="componentId">The ID of the component to find.</param>
		/// <param name="componentDoc">The documnet containing the component.</param>
		/// <returns>True if the component was found, false otherwise.</returns>
		public static bool Get(this IComponentsDoc source, int componentId, out IComponentDoc componentDoc)
		{
			// All four lists are searched even after a hit. If the same ID appears in several
			// lists, the precedence is contractor labour, then equipment, then homeowner labour,
			// then material.
			IContractorLabComponentDoc cCmp = source.ContractorLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IEquComponentDoc eCmp = source.EquComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IHomeownerLabComponentDoc hCmp = source.HomeownerLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IMatComponentDoc mCmp = source.MatComponents.Items.FirstOrDefault(x => x.ID == componentId);

			if (cCmp != null) {componentDoc = cCmp; return true;}
			if (eCmp != null) {componentDoc = eCmp; return true;}
			if (hCmp != null) {componentDoc = hCmp; return true;}
			if (mCmp != null) {componentDoc = mCmp; return true;}

			componentDoc = null;
			return false;
		}

		/// <summary>
		/// Removes the indicated component from the source collection.
		/// </summary>
		/// <param name="source">The source collection to search.</param>
		/// <param name="componentId">The ID of the component to remove.</param>
		/// <returns>True if the component was found and removed, false otherwise.</returns>
		public static bool Remove(this IComponentsDoc source, int componentId)
		{
			// Only the first match is removed, using the same precedence as Get; any duplicates
			// with the same ID stay in place.
			IContractorLabComponentDoc cCmp = source.ContractorLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IEquComponentDoc eCmp = source.EquComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IHomeownerLabComponentDoc hCmp = source.HomeownerLabComponents.Items.FirstOrDefault(x => x.ID == componentId);
			IMatComponentDoc mCmp = source.MatComponents.Items.FirstOrDefault(x => x.ID == componentId);

			if (cCmp != null) {return source.ContractorLabComponents.Items.Remove(cCmp);}
			if (eCmp != null) {return source.EquComponents.Items.Remove(eCmp);}
			if (hCmp != null) {return source.HomeownerLabComponents.Items.Remove(hCmp);}
			if (mCmp != null) {return source.MatComponents.Items.Remove(mCmp);}
			return false;
		}
	}
}
