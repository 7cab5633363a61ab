/*
 * Renumbers estimate lines using a custom category order. PerformResequence creates one
 * virtualizor and one comparer shared by every step. It collects unattached items from the whole
 * group tree plus one entry per labor minimum, then sorts and numbers them. The result goes to
 * EstData.ResequenceLineNumbers, after which items are re-sorted within groups and the price list
 * categories are rewritten in comparer order.
 */
using IItemDoc = Jalterel.Core.Project.ProjDoc.IItemDoc;
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Resequence;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.EstimateData.Resequence
{
	public class CustomLineNumberResequencer
	{
		private EstData _estData;

		public CustomLineNumberResequencer( [NotNull] EstData estData)
		{
			_estData = estData;
		}

		public void PerformResequence(CategoriesOrderInfoDoc customCategorySortOrderInfo)
		{
			var labMinVirtualizor = new LaborMinimumVirtualizor(_estData);

			var comparer = new ItemComparerByCategoryOrderDoc(_estData, labMinVirtualizor, customCategorySortOrderInfo);

			// Line numbers are applied before the group sort and category rebuild, which reuse the
			// same comparer.
			_estData.ResequenceLineNumbers(GetSortedResequenceData(labMinVirtualizor, comparer));

			SortLineItems.SortItemsInGroup(_estData, _estData.EstimateDoc.RootGroup);

			// Sort the categories
			BuildSortedCategories(comparer);
		}

		private ResequenceData GetSortedResequenceData(LaborMinimumVirtualizor labMinVirtualizor, ItemComparerByCategoryOrderDoc comparer)
		{
			var itemResequenceData = new List<IItemResequenceData>();
			var metItemResequenceData = new List<IItemResequenceData>();

			PopulateItemResequenceDataFromGroup(_estData.EstimateDoc.RootGroup, itemResequenceData);

			var allLaborMins = _estData.Estimate.EmbeddedPL.Minimums.Items;

			if (labMinVirtualizor != null)
			{
				foreach (var labMinDoc in allLaborMins)
				{
					// A labor minimum with a resolved item and a nonzero adjusted amount joins the
					// main list with that item. Any other labor minimum becomes an item-less entry
					// in the met list.
					var foundLabMin = labMinVirtualizor.GetFromLaborMinID((labMinDoc).ID, out IItemDoc? item, out IGroupingDoc? _);
					var amount = _estData.QuickLookup.GetLaborMinAdjustedAmount(labMinDoc.ID);

					if (foundLabMin && !amount.IsZero())
					{
						var data = new ItemResequenceData(item)
						{
							LaborMinimum = labMinDoc
						};
						itemResequenceData.Add(data);
					}
					else
					{
						var metData = new ItemResequenceData(null)
						{
							LaborMinimum = labMinDoc
						};
						metItemResequenceData.Add(metData);
					}
				}
			}

			// Sort the items got so far.
			if (itemResequenceData.Count > 1)
			{
				itemResequenceData.Sort(comparer.Compare);
			}

			// Numbers are 1-based and continuous across both lists. Example: five main entries get
			// 1 to 5, and two met entries then get 6 and 7.
			int currentLineNumber = 0;
			itemResequenceData.ForEach(itemData => itemData.LineNumber = ++currentLineNumber);

			var resequenceData = new ResequenceData(itemResequenceData);

			if (metItemResequenceData.Any())
			{
				if (metItemResequenceData.Count > 1)
				{
					metItemResequenceData.Sort(comparer.Compare);
				}

				metItemResequenceData.ForEach(metData => metData.LineNumber = ++currentLineNumber);
				// MetLaborMinimumData is left unset when no labor minimum is met.
				resequenceData.MetLaborMinimumData = metItemResequenceData;
			}
			
			return resequenceData;
		}

		/// <summary>
		/// Depth-first recursion: a group's unattached items are added before those of its
		/// subgroups, and attached items are skipped.
		/// </summary>
		private static void PopulateItemResequenceDataFromGroup(GroupingDoc group, ICollection<IItemResequenceData> sortInfo)
		{
			foreach (IItemDoc item in group.Items)
			{
				if (!item.Attached)
				{
					sortInfo.Add(new ItemResequenceData(item));
				}
			}

			foreach (var itm in group.GroupingItems)
			{
				if (itm is GroupingDoc grp)
				{
					PopulateItemResequenceDataFromGroup(grp, sortInfo);
				}
			}
		}

		/// <summary>
		/// Returns unchanged if the estimate, price list or categories are missing. Otherwise it
		/// copies each CategoryDoc, sorts the copies, and clears and refills the same collection,
		/// dropping entries that are not CategoryDoc.
		/// </summary>
		private void BuildSortedCategories(ItemComparerByCategoryOrderDoc comparer)
		{
			var currentCategories = _estData.EstimateDoc?.EmbeddedPL?.Categories;

			if (currentCategories is null)
			{
				return;
			}

			var categories = currentCategories.Items
				.Where(cat => cat is CategoryDoc)
				.Select(cat => new CategoryDoc(cat as CategoryDoc))
				.ToList();

			categories.Sort(comparer.CompareCat);

			currentCategories.Items.Clear();

			categories.ForEach(newCategory =>
			{
				currentCategories.Items.Add(newCategory);
			});
		}
	}
}
