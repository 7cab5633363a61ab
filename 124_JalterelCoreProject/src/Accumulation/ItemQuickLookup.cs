/*
 * Indexes a group tree once, when the object is built, so that summary-ref items and their
 * attached notes can be looked up by summary ID. The constructor walks the root group and every
 * nested group recursively. It fills one dictionary of summary-ref items, keyed by the summary
 * they reference. It fills a second dictionary of attached notes, keyed by the ID of the
 * summary-ref item they follow. GetNotes goes through both maps: summary ID, then summary-ref
 * items, then notes. Changes to the tree after construction are not seen, and unknown IDs yield an
 * empty sequence.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	internal class ItemQuickLookup
	{
		private readonly Dictionary<int, List<IItemDoc>> _summaryRefDocs = new Dictionary<int, List<IItemDoc>>();
		private readonly Dictionary<int, List<IItemDoc>> _noteDocs = new Dictionary<int, List<IItemDoc>>();
		private IGroupingDoc _rootGroup;

		public ItemQuickLookup(IGroupingDoc rootGroup)
		{
			_rootGroup = rootGroup;
			SetUpItemCache();
		}

		public IEnumerable<IItemDoc> GetItems(int sumID)
		{
			return GetFromDict(_summaryRefDocs, sumID);
		}

		public IEnumerable<IItemNoteDoc> GetNotes(int sumID)
		{
			// Notes whose GetNote fails are skipped silently.
			foreach (var itemDoc in GetFromSummaryID(_noteDocs, sumID))
			{
				IItemNoteDoc note;
				if (itemDoc.GetNote(out note))
				{
					yield return note;
				}
			}
		}

		/// <summary>
		/// Two hops: the summary ID finds summary-ref items, and each item's own ID finds its
		/// entries in dict.
		/// </summary>
		private IEnumerable<IItemDoc> GetFromSummaryID(Dictionary<int, List<IItemDoc>> dict, int sumID)
		{
			foreach (var item in GetItems(sumID))
			{
				foreach (var itemDoc in GetFromDict(dict, item.ID))
				{
					yield return itemDoc;
				}
			}
		}

		private static IEnumerable<IItemDoc> GetFromDict(Dictionary<int, List<IItemDoc>> dict, int id)
		{
			List<IItemDoc> itemDocs;
			if (dict.TryGetValue(id, out itemDocs))
			{
				foreach (var itemDoc in itemDocs)
				{
					yield return itemDoc;
				}
			}
		}

		private void SetUpItemCache()
		{
			SetUpItemCache(_rootGroup);
		}

		private void SetUpItemCache(IGroupingDoc grp)
		{
			// -1 means no summary-ref is open. The value is local to each group, so a note never
			// attaches to a summary-ref in a parent or sibling group.
			var lastSumRefItemIDinGroup = -1;
			foreach (var itemDoc in grp.Items.Items)
			{
				switch (itemDoc.Type)
				{
					case ItemDocType.SummaryRef:
						lastSumRefItemIDinGroup = itemDoc.ID;
						// The key is the summary the item points to (SumRef), not the item's own
						// ID.
						AddToListDictionary(_summaryRefDocs, GetSumRefIDForItem(itemDoc), itemDoc);
						break;
					case ItemDocType.Note:
						// Passed by ref so that a non-attached note can close the run for the
						// notes after it.
						AddIfAttached(ref lastSumRefItemIDinGroup, _noteDocs, itemDoc);
						break;
					default:
						continue;
				}
			}

			foreach (var group in grp.GroupingItems)
			{
				SetUpItemCache(group);
			}
		}

		private static int GetSumRefIDForItem(IItemDoc item)
		{
			IItemSummaryRefDoc sumRef;
			item.GetSummaryRef(out sumRef);
			return sumRef.SumRef;
		}

		private void AddToListDictionary<TKey, TValue>(Dictionary<TKey, List<TValue>> dict, TKey key, TValue value)
		{
			List<TValue> list;
			if (!dict.TryGetValue(key, out list))
			{
				list = new List<TValue>();
				dict[key] = list;
			}
			list.Add(value);
		}

		/// <summary>
		/// Example: SummaryRef ID 7, attached note A, attached note B, unattached note C, attached
		/// note D. A and B are stored under 7. C resets parentID to -1, so D is dropped until the
		/// next SummaryRef opens a new run.
		/// </summary>
		private void AddIfAttached(ref int parentID, Dictionary<int, List<IItemDoc>> dict, IItemDoc item)
		{
			if (parentID == -1)
			{
				return;
			}

			if (item.Attached)
			{
				AddToListDictionary(dict, parentID, item);
				return;
			}

			parentID = -1;
		}
	}
}
