using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Class for holding and accumulating category/selector item totals.
	/// </summary>
	public class CategorySelectorList
	{
		#region construction

		/// <summary>
		/// Parse the passed summary items into a list of category/selector infos.
		/// </summary>
		/// <param name="sumItmList">The combined summary item list.</param>
		public CategorySelectorList(SummaryItemList sumItmList, LaborMinimumVirtualizor virtualizor)
		{
			_catSelList = new SysSortedList<string, SysSortedList<string, CategorySelectorInfo>>();

			foreach (var sumItmInfo in sumItmList.Values)
			{
				if (sumItmInfo == null) continue;

				ISumItemDoc sumItem;
				// Summary items the virtualizor can't resolve are skipped.
				if (!virtualizor.Get(sumItmInfo.SumID, out sumItem)) continue;

				SysSortedList<string, CategorySelectorInfo> catSelList;
				// peek is the first time so just save
				if (_catSelList.Count == 0 || !_catSelList.TryGetValue(sumItem.Cat, out catSelList))
				{
					catSelList = new SysSortedList<string, CategorySelectorInfo>();
					// A new entry copies the totals, so merging later doesn't change the summary
					// item's breakdown.
					catSelList.Add(sumItem.Sel, new CategorySelectorInfo(sumItem.Cat,
						sumItem.Sel, sumItem.Desc, sumItmInfo.SumTotals));
					_catSelList.Add(sumItem.Cat, catSelList);
				}
				else // a list, if found the same, add, else save
				{
					CategorySelectorInfo catSelInfo;
					if (!catSelList.TryGetValue(sumItem.Sel, out catSelInfo))
					{
						catSelList.Add(sumItem.Sel,
							new CategorySelectorInfo(sumItem.Cat, sumItem.Sel, sumItem.Desc, sumItmInfo.SumTotals));
					}
					else
						catSelInfo.Add(sumItmInfo.SumTotals);
				}
			}
		}

		#endregion construction

		#region member functions

		/// <summary>
		/// Tries to get the category selector information for the specified category and selector.
		/// </summary>
		/// <param name="cat">The category.</param>
		/// <param name="sel">The selector.</param>
		/// <param name="catSelInfo">The category selector information.</param>
		/// <returns></returns>
		public bool Get(string cat, string sel, out CategorySelectorInfo catSelInfo)
		{
			catSelInfo = null;

			SysSortedList<string, CategorySelectorInfo> selList;
			if (!GetSelectorList(cat, out selList))
				return false;

			return (selList.TryGetValue(sel, out catSelInfo));
		}

		/// <summary>
		/// Gets the first category/selector info with the same category.
		/// </summary>
		/// <param name="cat">The category.</param>
		/// <param name="catSelInfo">The category selector information.</param>
		/// <returns>Whether a valid item was found.</returns>
		public bool GetFirst(string cat, out CategorySelectorInfo catSelInfo)
		{
			catSelInfo = null;

			SysSortedList<string, CategorySelectorInfo> selList;
			if (GetSelectorList(cat, out selList))
			{
				// The selector list is sorted, so this is the smallest selector; GetSelectorList
				// guarantees it isn't empty.
				catSelInfo = selList.Values[0];
				return (catSelInfo != null);
			}

			return false;
		}

		/// <summary>
		/// Gets the next category selector information if found in the same category.
		/// </summary>
		/// <param name="catSel">The category and selector concatenated.</param>
		/// <param name="catSelInfo">The category selector information.</param>
		/// <returns>Whether a valid item was found and the category same as in catSel.</returns>
		public bool GetNext(string catSel, out CategorySelectorInfo catSelInfo)
		{
			catSelInfo = null;

			// The concatenated key is split as a 3-character category followed by the selector, so
			// at least one selector character is needed.
			if (catSel == null || catSel.Length < 4)
				return false;

			var cat = catSel.Substring(0, 3);
			var sel = catSel.Substring(3);

			return GetNext(cat, sel, out catSelInfo);
		}

		/// <summary>
		/// Gets the next category selector information if found in the same category.
		/// </summary>
		/// <param name="cat">The category.</param>
		/// <param name="sel">The selector.</param>
		/// <param name="catSelInfo">The category selector information.</param>
		/// <returns>Whether a valid item was found and the category same as in catSel.</returns>
		public bool GetNext(string cat, string sel, out CategorySelectorInfo catSelInfo)
		{
			catSelInfo = null;

			SysSortedList<string, CategorySelectorInfo> selList;
			if (GetSelectorList(cat, out selList))
			{
				// Returns false when the selector isn't present or is already the last one in its
				// category.
				var selInd = selList.IndexOfKey(sel);
				if (selInd != -1 &&
					selList.Count > selInd + 1)
				{
					catSelInfo = selList.Values[selInd + 1];
					return (catSelInfo != null);
				}
			}

			return false;
		}

		/// <summary>
		/// Use the category to get the selector list.
		/// </summary>
		/// <param name="cat">The category.</param>
		/// <param name="selList">out: the selector list.</param>
		/// <returns>Whether a valid selector list was found with this category.</returns>
		private bool GetSelectorList(string cat, out SysSortedList<string, CategorySelectorInfo> selList)
		{
			selList = null;

			// Null or empty categories are rejected before lookup.
			if (_catSelList.Count == 0 || string.IsNullOrEmpty(cat))
				return false;

			return (_catSelList.TryGetValue(cat, out selList) && selList.Count > 0);
		}

		#endregion member functions

		private SysSortedList<string, SysSortedList<string, CategorySelectorInfo>> _catSelList;
	}
}
