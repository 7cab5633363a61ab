using System.Collections.Generic;
using System.Linq;
using Core.Interface.ITables;
using Core.Sys.ScaledXML;
using Core.Trail;
using Sketch.Interface;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.CustomForms;
using Ixrerio.Data.Res;
using Ixrerio.Data.PLDoc;
using Ixrerio.Data.ProjCalcFormula;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.EstimateData
{
	public static class SortLineItems
	{
		/// <summary>
		/// sort all primarily selected items by category (trade).
		/// </summary>
		public static bool SortItemsByCategoryForMarkedGrps(this EstData estData)
		{
			// Uses |= so every marked group is sorted; the result is true if any one group
			// changed.
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByCategory(estData.EstItemsGroupMarks[i]);
			}
			return result;
		}
		/// <summary>
		/// sort all primarily selected items by division.
		/// </summary>
		public static bool SortItemsByDivisionForMarkedGrps(this EstData estData)
		{
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByDivision(estData.EstItemsGroupMarks[i]);
			}
			return result;
		}
		/// <summary>
		/// sort all primarily selected items by trade.
		/// </summary>
		public static bool SortItemsByTradeForMarkedGrps(this EstData estData)
		{
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByTrade(estData.EstItemsGroupMarks[i]);
			}
			return result;
		}
		/// <summary>
		/// sort all primarily selected items by line order.
		/// </summary>
		public static bool SortItemsByLineForMarkedGrps(this EstData estData)
		{
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByLine(estData.EstItemsGroupMarks[i]);
			}
			return result;
		}
		/// <summary>
		/// sort all primarily selected items by highest dollar impact.
		/// </summary>
		public static bool SortItemsByTotalForMarkedGrps(this EstData estData)
		{
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByTotal(estData.EstItemsGroupMarks[i]);
			}
			return result;
		}
		/// <summary>
		/// sort all primarily selected items by the value of a particular tag.
		/// </summary>
		public static bool SortItemsByTagForMarkedGrps(this EstData estData, string tagName)
		{
			var result = false;
			for (int i = 0; i < estData.EstItemsGroupMarks.Count; i++)
			{
				result |= estData.SortItemsByTag(estData.EstItemsGroupMarks[i], tagName);
			}
			return result;
		}

		/// <summary>
		/// sorts the items in a group by category (trade).
		/// </summary>
		public static bool SortItemsByCategory(this EstData estData, int grpID)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByCategory(estData, group.ID).Compare);
			// The line-item screen is refreshed only when the sort reported a change and a UI link
			// exists.
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// sorts the items in a group by division.
		/// </summary>
		public static bool SortItemsByDivision(this EstData estData, int grpID)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByDivision(estData, group.ID).Compare);
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// sorts the items in a group by trade.
		/// </summary>
		public static bool SortItemsByTrade(this EstData estData, int grpID)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByTrade(estData, group.ID).Compare);
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// sorts the items in a group by line order.
		/// </summary>
		public static bool SortItemsByLine(this EstData estData, int grpID)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByLine(estData, group.ID).Compare);
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// sorts the items in a group by highes dollar impact first.
		/// </summary>
		public static bool SortItemsByTotal(this EstData estData, int grpID)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByTotal(estData, group.ID).Compare);
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// sorts the items in a group by the value of the identified tag.
		/// </summary>
		public static bool SortItemsByTag(this EstData estData, int grpID, string tagName)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return false;
			}
			var itemsDoc = group.Items;
			var rv = itemsDoc.SortBy(new ItemComparerByTag(estData, group.ID, tagName).Compare);
			if (rv && estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
			return rv;
		}

		/// <summary>
		/// Sorts all sub group items
		/// </summary>
		public static void SortAllChildItemsByTag(this EstData estData, string tagName)
		{
			estData.SortAllChildItemsByTag(estData.RootGrpID, tagName);
		}

		/// <summary>
		/// Sorts all sub group items
		/// </summary>
		public static void SortAllChildItemsByTag(this EstData estData, int grpID, string tagName)
		{
			GroupingDoc group;
			/// if we sort, we rebuild the items collection so it is no longer valid and we should not attempt to use it.
			if (estData.EstimateDoc.Get(grpID, out group) == false)
			{
				return;
			}
			estData.SortAllChildItemsByTag(group.ID, tagName);
		}

		/// <summary>
		/// Sorts all sub group items
		/// </summary>
		public static void SortAllChildItemsByTag(this EstData estData, IGroupingDoc group, string tagName)
		{
			// Unlike the single-group sorts, this never refreshes the UI and ignores whether
			// anything changed; the caller must refresh.
			var itemsDoc = group.Items;
			itemsDoc.SortBy(new ItemComparerByTag(estData, group.ID, tagName).Compare);
			foreach (var grouping in group.GroupingItems)
			{
				// Recurses by id back through the lookup overload, so a child id that fails to
				// resolve is skipped along with its subtree.
				SortAllChildItemsByTag(estData, grouping.ID, tagName);
			}
		}

		/// <summary>
		/// sorts the items by the identified PLOrderDoc;
		/// </summary>
		public static void SortItemsByPlDoc(this EstData estData)
		{
			// Work is done inside the callback, so sorting happens only when the order document is
			// delivered.
			estData.Xm8State.CoreTables.GlobalData.GetPLOrderDoc(plOrder =>
			{
				// A null or empty order document leaves the estimate untouched and triggers no
				// refresh.
				if(plOrder != null && plOrder.Count > 0)
				{
					SortItemsByPlDoc(estData, estData.EstimateDoc.RootGroup,
						plOrder.ToDictionary());
					/// cause a refresh.
					if (estData.UIExchange != null) estData.UIExchange.EDCommRefreshLineItems();
				}
			});
		}

		private static void SortItemsByPlDoc(EstData estData, GroupingDoc grp, Dictionary<string, Dictionary<string, ItemOrderDoc>> dictionary)
		{
			var itemsDoc = grp.Items;
			// Parents are sorted before their children, and the same dictionary is shared across
			// the whole tree.
			itemsDoc.SortBy(new ItemComparerByPLOrderDoc(estData, grp, dictionary).Compare);
			/// sort any children we might have
			GroupingDoc child;
			// GetFirst/GetNext walk each child group once; a group with no children ends the
			// recursion.
			if (grp.GetFirst(out child))
			{
				do
				{
					SortItemsByPlDoc(estData, child, dictionary);
				} while (grp.GetNext(ref child));
			}
		}
	}

	/// <summary>
	/// added to support XM7 refresh of the lines.
	/// </summary>
	public class XCRefreshLineItemsMessage
	{
		/// <summary>
		/// package up the message to indicated that we want to refrest.
		/// </summary>
		public XCRefreshLineItemsMessage()
		{
		}
	}
}
