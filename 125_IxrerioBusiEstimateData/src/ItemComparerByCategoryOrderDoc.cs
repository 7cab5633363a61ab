/*
 * Orders item resequence entries and price list categories for line renumbering. Compare sorts
 * entries with no item last. It then resolves each entry's summary item and orders first by
 * coverage: building, then contents, then the rest by coverage id. Ties are broken by custom
 * category sort value, labor minimum status and grouping id, in an order that depends on whether
 * both coverages are contents, and finally by the summary items' own comparison. CompareCat orders
 * categories by the same sort values, with categories absent from the order info placed after all
 * listed ones.
 */
using System;
using System.Linq;
using Core.Sys.NoRes;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Extensions.EstimateDoc;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Resequence;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;

namespace Ixrerio.Busi.EstimateData
{
	public class ItemComparerByCategoryOrderDoc
	{
		private readonly CategoriesOrderInfoDoc _catsOrderInfo;
		private readonly EstData _estData;
		private readonly LaborMinimumVirtualizor _labMinVirtualizor;


		public ItemComparerByCategoryOrderDoc(
			EstData estData,
			LaborMinimumVirtualizor laborMinVirtualizor,
			CategoriesOrderInfoDoc catsOrderInfo)
		{
			_catsOrderInfo = catsOrderInfo;
			_estData = estData;
			_labMinVirtualizor = laborMinVirtualizor;
		}

		/// <summary>
		/// Null categories sort after non-null ones; otherwise only the custom sort values of the
		/// category ids decide.
		/// </summary>
		public int CompareCat(ICategoryDoc cat1, ICategoryDoc cat2)
		{
			if (cat1 == null && cat2 == null)
			{
				return 0;
			}
			if (cat1 == null)
			{
				return 1;
			}
			if (cat2 == null)
			{
				return -1;
			}
			return CompareId(cat1.CatId, cat2.CatId);
		}

		/// <summary>
		/// A positive result places itemData1 after itemData2, so a null entry or null item, and an
		/// entry whose summary item cannot be resolved, sorts to the end.
		/// </summary>
		public int Compare(IItemResequenceData? itemData1, IItemResequenceData? itemData2)
		{
			if (itemData1?.Item is null && itemData2?.Item is null)
			{
				return 0;
			}

			if (itemData1?.Item is null)
			{
				return 1;
			}

			if (itemData2?.Item is null)
			{
				return -1;
			}

			if (IsMetLaborMinimum(itemData1) && IsMetLaborMinimum(itemData2))
			{
				return CompareMetLaborMinimums(itemData1.LaborMinimum, itemData2.LaborMinimum);
			}

			var sumItem1 = GetSummaryItemFromItemData(itemData1);
			var sumItem2 = GetSummaryItemFromItemData(itemData2);

			if (sumItem1 == null && sumItem2 == null)
			{
				return 0;
			}

			if (sumItem1 == null)
			{
				return 1;
			}

			if (sumItem2 == null)
			{
				return -1;
			}
			
			// Coverage decides first; the out flag then selects which tie-break chain runs.
			var compare = CompareCoverages(sumItem1.CoverageID, sumItem2.CoverageID, out bool areContentsCoverages);

			if (compare != 0)
			{
				return compare;
			}

			if (areContentsCoverages)
			{
				compare = DoContentsComparison(itemData1, itemData2, sumItem1.CatId, sumItem2.CatId);

				if (compare != 0)
				{
					return compare;
				}
			}
			else
			{
				compare = DoStandardComparison(itemData1, itemData2, sumItem1.CatId, sumItem2.CatId);

				if (compare != 0)
				{
					return compare;
				}
			}

			return sumItem1.Compare(sumItem2);
		}

		/// <summary>
		/// Tie-break order is category sort value, then labor minimum status, then grouping id.
		/// </summary>
		private int DoStandardComparison([NotNull] IItemResequenceData itemData1, [NotNull] IItemResequenceData itemData2,
			string catId1, string catId2)
		{
			var compare = CompareId(catId1, catId2);

			if (compare != 0)
			{
				return compare;
			}

			compare = CompareUnmetLaborMinimums(itemData1.Item.ID, itemData2.Item.ID);

			if (compare == 0)
			{
				return CompareGroups(itemData1, itemData2);
			}

			return compare;
		}

		/// <summary>
		/// For two contents coverages, labor minimum status and grouping id are checked before the
		/// category, so category order only separates items within the same group.
		/// </summary>
		private int DoContentsComparison([NotNull] IItemResequenceData itemData1, [NotNull] IItemResequenceData itemData2,
			string catId1, string catId2)
		{
			var compare = CompareUnmetLaborMinimums(itemData1.Item.ID, itemData2.Item.ID);

			if (compare != 0)
			{
				return compare;
			}

			compare = CompareGroups(itemData1, itemData2);

			if (compare == 0)
			{
				return CompareId(catId1, catId2);
			}

			return compare;
		}

		private int CompareId(string catId1, string catId2)
		{
			var sortValue1 = GetCategorySortValue(catId1);
			var sortValue2 = GetCategorySortValue(catId2);
			return sortValue1.CompareTo(sortValue2);
		}

		/// <summary>
		/// An item that is a labor minimum sorts after one that is not; two of the same kind return
		/// 0. The minimum id out value is not used.
		/// </summary>
		private int CompareUnmetLaborMinimums(int item1Id, int item2Id)
		{
			var item1IsLaborMin = _labMinVirtualizor.IsItemLaborMinimum(item1Id, out int minimumId);
			var item2IsLaborMin = _labMinVirtualizor.IsItemLaborMinimum(item2Id, out minimumId);

			if (item1IsLaborMin && !item2IsLaborMin)
			{
				return 1;
			}

			if (!item1IsLaborMin && item2IsLaborMin)
			{
				return -1;
			}

			return 0;
		}

		/// <summary>
		/// Null minimums sort last; otherwise the category and selector strings are joined and
		/// compared ordinally, so "AB" + "C" and "A" + "BC" are equal.
		/// </summary>
		private static int CompareMetLaborMinimums(IMinimumDoc? min1, IMinimumDoc? min2)
		{
			if (min1 == null && min2 == null)
			{
				return 0;
			}

			if (min1 is null)
			{
				return 1;
			}

			if (min2 is null)
			{
				return -1;
			}

			string? catSelectorMin1 = min1.Category + min1.Selector;
			string? catSelectorMin2 = min2.Category + min2.Selector;

			return string.CompareOrdinal(catSelectorMin1, catSelectorMin2);
		}

		private int CompareGroups([NotNull] IItemResequenceData itemData1, [NotNull] IItemResequenceData itemData2)
		{
			int groupId1 = _estData.GetGroupingIDForItem(itemData1.Item.ID);
			int groupId2 = _estData.GetGroupingIDForItem(itemData2.Item.ID);

			return groupId1.CompareTo(groupId2);
		}

		/// <summary>
		/// A coverage id that the estimate cannot resolve sorts after a resolved one. Example:
		/// Building vs Contents gives -1; two other types with ids 7 and 3 give 1.
		/// </summary>
		private int CompareCoverages(int covId1, int covId2, out bool areContentsCoverages)
		{
			areContentsCoverages = false;
			_estData.EstimateDoc.Get(covId1, out CoverageDoc? cov1);
			_estData.EstimateDoc.Get(covId2, out CoverageDoc? cov2);

			if (cov1 is null && cov2 is null)
			{
				return 0;
			}

			if (cov1 is null)
			{
				return 1;
			}

			if (cov2 is null)
			{
				return -1;
			}

			// The flag is set before the equal-id exit, so an item compared with another in the
			// same contents coverage still uses the contents chain.
			areContentsCoverages = cov1.Type == CovBaseType.Contents && cov1.Type == cov2.Type;

			// exit early, equal Ids mean same coverage
			if (covId1 == covId2)
			{
				return 0;
			}

			// Building first
			if (cov1.Type == CovBaseType.Building && cov2.Type != CovBaseType.Building) return -1;
			if (cov1.Type != CovBaseType.Building && cov2.Type == CovBaseType.Building) return 1;

			// other special standard placement types second; So far its just contents
			if (cov1.Type == CovBaseType.Contents && cov2.Type != CovBaseType.Contents) return -1;
			if (cov1.Type != CovBaseType.Contents && cov2.Type == CovBaseType.Contents) return 1;

			// everything else that isn't special
			return covId1.CompareTo(covId2);
		}

		/// <summary>
		/// A labor minimum entry is resolved only through the virtualizor by minimum id; if that
		/// fails it returns null without trying the item.
		/// </summary>
		private ISumItemDoc? GetSummaryItemFromItemData(IItemResequenceData itemData)
		{
			if (itemData is null)
			{
				return null;
			}

			ISumItemDoc? sumItem;

			if (itemData.LaborMinimum != null)
			{
				var gotFromLaborMin = _labMinVirtualizor.GetFromLaborMinID(itemData.LaborMinimum.ID, out sumItem);
				if (gotFromLaborMin && sumItem != null)
				{
					return sumItem;
				}
			}
			else if (itemData.Item != null)
			{
				var sumItems = _estData.EstimateDoc.EmbeddedPL.SumItems;
				var gotSumItemDoc = GetSumItemDoc(itemData.Item, sumItems, out sumItem);
				if (gotSumItemDoc && sumItem != null)
				{
					return sumItem;
				}
			}

			return null;
		}

		/// <summary>
		/// Each call scans the order info linearly. An id not listed gets the last sort value plus
		/// one, so all unlisted categories tie with each other.
		/// </summary>
		private int GetCategorySortValue(string catId)
		{
			var sortInfo = _catsOrderInfo.FirstOrDefault(i => i.Id == catId);

			if (sortInfo is not null)
			{
				return sortInfo.SortValue;
			}

			return GetLastSortOrder();
		}

		/// <summary>
		/// Example: if the highest listed sort value is 10, unlisted categories get 11. With empty
		/// order info this returns -1, and every lookup then falls here. checked makes a maximum of
		/// int.MaxValue throw OverflowException instead of wrapping.
		/// </summary>
		private int GetLastSortOrder()
		{
			var lastSortInfo = _catsOrderInfo
				.OrderByDescending(x => x.SortValue)
				.FirstOrDefault();

			if (lastSortInfo is not null)
			{
				return checked(lastSortInfo.SortValue + 1);
			}

			return -1;
		}

		/// <summary>
		/// Calculation items are never matched. The summary id mapped from the line id is tried
		/// first; the item's summary reference, resolved by the virtualizor, is the fallback.
		/// </summary>
		private bool GetSumItemDoc(IItemDoc item, ISumItemsDoc? sumItems, out ISumItemDoc? sumItem)
		{
			if (item is not null && item.Type != ItemDocType.Calculation && sumItems is not null)
			{
				sumItem = sumItems.GetFromID(_estData.EstimateDoc.GetSumIDFromLinID(item.ID));

				if (sumItem is not null)
				{
					return true;
				}

				if (item.GetSummaryRef(out IItemSummaryRefDoc summaryRef) &&
				    _labMinVirtualizor.Get(summaryRef.SumRef, out sumItem) &&
				    sumItem != null)
				{
					return true;
				}
			}

			sumItem = null;
			return false;
		}

		/// <summary>
		/// A met labor minimum entry is one that carries a labor minimum but no item, as the
		/// resequencer builds for minimums without a nonzero adjusted amount.
		/// </summary>
		private static bool IsMetLaborMinimum(IItemResequenceData itemData)
		{
			return itemData != null && itemData.Item == null && itemData.IsLaborMinimum;
		}
	}
}
