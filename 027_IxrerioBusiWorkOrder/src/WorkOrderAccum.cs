using System;
using System.IO;
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Busi.Transfer;
using Core.Interface.ITables;

namespace Ixrerio.Busi.WorkOrder
{
	/// <summary>
	/// Totals one work order, or the estimate when there is no work order, by category, and
	/// separates items that take addons from those that do not.
	/// </summary>
	public class WorkOrderAccum : CategoryList
	{
		private WorkOrderData _woData;
		private System.Collections.Generic.List<GroupingInfo> _grouping;
		/// <remarks>_catSpecificAddons contains all the categories which
		/// use their own addon rate instead of the default rate.</remarks>
		private System.Collections.Generic.List<WorkOrderCategoryInfo> _catSpecificAddons;
		/// <remarks>_noncatSpecificAddOn is treated speciallly
		/// because one row needs to be presented on the 
		/// page views (scr/rpt) to include all the nonSpecificAddOn
		/// categories and the labor base amount.</remarks>
		private WorkOrderCategoryInfo _nonSpecificAddOn;
		// this _itemTotal depend on what the _woData specifies for the
		// work order.
		// _itemAddonTotal and _itemNonAddonTotal are calculated
		// as items (_catItems and thier extended prices and
		// _cat hour totals) are accumulated
		private double _itemTotalAddon;
		/// <summary>
		/// Both item totals are set only once, in the constructor; nothing later changes them.
		/// </summary>
		private double _itemTotalNonAddon;
		/// <summary>
		/// Set to true to accumulate per the bid comparison report.
		/// Set to false to also calculate each category's percent of the total.
		/// </summary>
		private bool _forBidComp;

		/// <summary>
		/// All category accumulation happens here, so woData and estData must be ready before
		/// construction.
		/// </summary>
		public WorkOrderAccum(WorkOrderData woData, bool forBidComp,
			Ixrerio.Busi.EstimateData.EstData estData)
		{
			_forBidComp = forBidComp;
			_woData = woData;
			this.AccumulateCatSummary(estData);
		}

        override public string ToString()
        {
            WorkOrderCategoryInfo cat;
            string result = string.Empty;

            // foreach cat
            for (cat = (WorkOrderCategoryInfo)GetNextCategory("");
                cat != null;
                cat = (WorkOrderCategoryInfo)GetNextCategory(cat.Cat))
            {
                result += cat.ToString() + "\n";
            }
            result += Ixrerio.Data.Res.RS.WO_BUSI_WOA_TOTALS(_itemTotalAddon, _itemTotalNonAddon);

            result += Ixrerio.Data.Res.RS.WO_BUSI_WOA_GROUPING + "\n__________________\n";
            // _grouping <GroupingInfo>
            GroupingInfo grp;

            // foreach grp
            for (grp = GetNextGroup(-1); grp != null; grp = GetNextGroup(grp.GrpID))
            {
                result += grp.ToString() + "\n";
            }

            return result;
        }

        /// <summary>
        /// Total of the extended prices of the items that take addons.
        /// </summary>
        public double ItemTotalAddon
		{
			get { return _itemTotalAddon; }
		}
		public double ItemTotalNonAddon
		{
			get { return _itemTotalNonAddon; }
		}
		/// <summary>
		/// ItemTotal = ItemTotalAddon + ItemTotalNonAddon.
		/// </summary>
		public double ItemTotal
		{
			get { return _itemTotalAddon + _itemTotalNonAddon; }
		}
		/// <remarks>
		/// Different to ItemTotalAddon if _woData.WorkOrderInfo.SetupInfo.LaborMinimums > 0
		/// </remarks>
		public double AddonBase
		{
			get
			{
				// Labor minimums are added to the addon base; for example, 1000 of addon items
				// plus 200 of minimums gives a base of 1200.
				return ItemTotalAddon + _woData.WorkOrderInfo.SetupInfo.LaborMinimums;
			}
		}

		/// <summary>
		/// The number of category specific addons plus one for the nonspecific addon,
		/// or 0 if no category uses its own addon.
		/// </summary>
		public int CatSpecificAddonCount
		{
			get
			{
				// Addons are worked out lazily on first use and kept; later changes to the
				// categories are not reflected.
				AccumulateCatAddons();
				if (_catSpecificAddons.Count > 0)
				{
					// The extra one is the shared row for the default rate categories and the
					// labor minimums.
					return _catSpecificAddons.Count + 1;
				}
				return 0;
			}
		}
		public double Addon1Total
		{
			get
			{
				double addonTotal = 0.0;
				// With per category overrides, Addon1Total is the sum of the per category addon
				// amounts, whichever rate kind applied, and Addon2Total is then 0.
				if (_woData.IsAvailable(AvailableEnum.MarginAndMarkup))
				{
					AccumulateCatAddons();
					int count = _catSpecificAddons.Count;
					for (int i = 0; i < count; i++)
					{
						WorkOrderCategoryInfo catInfo = _catSpecificAddons[i];
						addonTotal += catInfo.AddonAmount;
					}
					addonTotal += _nonSpecificAddOn.AddonAmount;
				}
				else
				{
					addonTotal = CalculateAddon(AddonBase, _woData.WorkOrderInfo.SetupInfo.Addon1, false);
				}
				return Core.Sys.SysMath.Round(addonTotal, 2);
			}
		}
		public double Addon2Total
		{
			get
			{
				if (_woData.IsAvailable(AvailableEnum.MarginAndMarkup))
				{
					return 0.0;
				}
				SetupInfoDoc setupInfo = _woData.WorkOrderInfo.SetupInfo;
				// With CumulativeOP, addon 2 is charged on the base plus addon 1; for example, a
				// base of 1000 at 10% and 10% gives 100, then 110.
				double addonTotal = setupInfo.CumulativeOP
					? CalculateAddon(AddonBase + Addon1Total, setupInfo.Addon2, false)
					: CalculateAddon(AddonBase, setupInfo.Addon2, false);
				return Core.Sys.SysMath.Round(addonTotal, 2);
			}
		}
		/// <summary>
		/// ItemTotalNonAddon + AddonBase + Addon1Total + Addon2Total + Taxes.
		/// </summary>
		public double Total
		{
			get
			{
				// Taxes come as a stored amount from the setup, not as a rate applied here.
				return ItemTotalNonAddon + AddonBase + Addon1Total + Addon2Total + _woData.WorkOrderInfo.SetupInfo.Taxes;
			}
		}
		private void AccumulateCatSummary([Core.Sys.NotNullAttribute]Ixrerio.Busi.EstimateData.EstData estData)
		{
			AccumulateCatSummary((CategoryList)this, out _itemTotalAddon, out _itemTotalNonAddon, _forBidComp,
				_woData, estData);
		}
		// for invoice and bid comparison EDPL with _woData == null and all items in estimate
		public static void AccumulateCatSummary(CategoryList catList,
			out double addonTotal, out double nonAddonTotal, bool forBidComp,
			[Core.Sys.NotNullAttribute]Ixrerio.Busi.EstimateData.EstData estData)
		{
			AccumulateCatSummary(catList, out addonTotal, out nonAddonTotal, forBidComp, null, estData);
		}

		// accumulate a summary for the work order section
		private static void AccumulateCatSummary(CategoryList catList,
			out double addonTotal, out double nonAddonTotal, bool forBidComp,
			WorkOrderData woData,
			[Core.Sys.NotNullAttribute]Ixrerio.Busi.EstimateData.EstData estData)
		{
			SumItemsDoc sumItems;

			// A null woData means the estimate itself: all of its summary items, with no work
			// order filters.
			if (woData == null)
			{
				// estimate in edpl not accounting for contract
				sumItems = estData.SumItems;
			}
			else
			{
				// Before filters are applied, a work order adds no categories and both totals are
				// 0.
				if (!woData.WorkOrderInfo.EstAttributes.FiltersApplied)
				{
					nonAddonTotal = 0;
					addonTotal = 0;
					return;
				}
				// work order
				sumItems = woData.WorkOrderDoc.SumItems;
			}

			addonTotal = 0;
			nonAddonTotal = 0;

			SumItemDoc sumItem;
			SumActivitiesDoc sumActs;
			SumActivityDoc sumAct;

			string itemCat;
			string actCat;
			WorkOrderCatDoc catDoc;
			WorkOrderCategoryInfo catInfo;
			string catDesc;
			CategoryDoc catData;

			double unitPrice;
			double qty = 0.0;
			double extPrice = 0.0;
			string priceNote;
			double hours;
			int unitPriceDecPlaces = 0;

			// foreach est summary item
			if (sumItems.GetFirst(out sumItem))
			{
				do
				{
					// foreach sum item activity
					sumActs = sumItem.SumActivities;
					if (sumActs.GetFirst(out sumAct))
					{
						do
						{
							itemCat = sumItem.Cat;

							// Activity "-" always goes to the DMO category, whatever the item's
							// own category is.
							actCat = sumAct.Act == "-" ? "DMO" : itemCat;

							catDoc = null;
							if (woData != null)
							{
								woData.WorkOrderInfo.EstAttributes.Categories
									.Get(actCat, out catDoc);
								// A zero percent category is left out of the work order unless it
								// is marked blank.
								if (catDoc.Percent == 0 && !catDoc.Blank)
								{
									// category not included in this work order
									// so skip
									continue;
								}
							}
							catInfo =
								(WorkOrderCategoryInfo)catList.GetCategory(actCat);
							if (catInfo == null)
							{
								if (catDoc != null)
								{
									// sdesc, lumpsum amt and notes are not part of the filter status
									// but are order independent attributes 
									catInfo = new WorkOrderCategoryInfo(actCat,
										catDoc.Desc,
										0.0,
										0.0,
										catDoc.Note);
									// A lump sum category's total is its fixed amount, counted
									// once as non addon, and its item prices are not added to it.
									catInfo.IsLumpSum = catDoc.IsLumpSum;
									if (catInfo.IsLumpSum)
									{
										catInfo.Total = catDoc.Total;
										nonAddonTotal += catDoc.Total;
									}
                                }
								else
								{
									catDesc = string.Empty;
									if (estData != null && estData.Categories.Get(actCat, out catData))
									{
									    catDesc = catData.Desc;
									}
									catInfo = new WorkOrderCategoryInfo(actCat, catDesc, 0.0, 0.0, "");
								}
								catList.AddCategory(catInfo);
							}
							if (woData == null)
							{
								// estimate page view
								estData.GetExtendedSummaryInfo(sumItem.ID,
									sumAct.Act,
									null, out unitPriceDecPlaces, out qty, out extPrice);
								hours = 0;
								priceNote = sumItem.PriceNote;
								if (!string.IsNullOrEmpty(priceNote))
								{
									unitPrice = 0;
								}
								else
								{
									unitPrice = estData.SUM_GetActUnitPrice(sumAct, true);
								}
							}
							else
							{
								// work order
								woData.GetSummaryItemInfo(sumItem,
									sumAct.Act, out hours, out qty, out unitPrice,
									out priceNote, out extPrice);
							}

							ItemInfo itemI = new ItemInfo(Core.Data.Estimation.ItemType.Item,
								catInfo.Cat,
								sumItem.Cat,
								sumItem.Sel,
								sumAct.Act,
								sumItem.Desc,
								qty,
								hours,
								string.Empty,
								sumItem.Unit,
								unitPrice,
								priceNote,
								extPrice,
								catInfo.IsLumpSum);

							catInfo.AddItem(itemI);
							if (!catInfo.IsLumpSum)
							{
									catInfo.Total += extPrice;
								if (catDoc != null)
								{
									// work order
									WorkOrderSumItemDoc woSumItem;
									// For work orders, whether an item takes addons comes from the
									// work order's copy of the summary item, not from the estimate
									// item.
									catDoc.Get(sumItem.ID, out woSumItem);
									if (woSumItem.OPable)
									{
										addonTotal += extPrice;
										catInfo.AddonBase += extPrice;
									}
									else
									{
										nonAddonTotal += extPrice;
									}
								}
								else
								{
									// estimate
									if (sumItem.OPable)
									{
										addonTotal += extPrice;
										catInfo.AddonBase += extPrice;
									}
									else
									{
										nonAddonTotal += extPrice;
									}
								}
							}
						} while (sumActs.GetNext(ref sumAct));
					}
				} while (sumItems.GetNext(ref sumItem));
			}

			// calculate each category's percent of the total
			if (forBidComp == false)
			{
				int catCount = catList.Count;
				double[] ratios = new double[catCount];
				// per est price basis
				double addonItemAmt;
				// Each category's share is figured against all item totals; if those are 0, every
				// share stays 0.
				addonItemAmt = nonAddonTotal + addonTotal;
				if (addonItemAmt != 0)
				{
					for (int j = 0; j < catCount; j++)
					{
						WorkOrderCategoryInfo cat = (WorkOrderCategoryInfo)catList[j];
						ratios[j] = (cat.Total / addonItemAmt) * 100.0;
					}
					// Shares are rounded to 2 places and adjusted so they add up to exactly 100.
					Core.Sys.SysMath.ProportionallyAdjustTotal(ratios, 100.0, 2, false);
				}
				for (int j = 0; j < catCount; j++)
				{
					WorkOrderCategoryInfo cat = (WorkOrderCategoryInfo)catList[j];
					cat.Percent = ratios[j];
				}
			}
		}
		private void AccumulateCatAddons()
		{
			// A list that is already built means the addons were already worked out, so this runs
			// only once.
			if (_catSpecificAddons == null)
			{
				_catSpecificAddons = new System.Collections.Generic.List<WorkOrderCategoryInfo>();
			}
			else
			{
				// already accumulated
				return;
			}

			int count = _categories.Count;
			double nonSpecificAddonBaseAmt = 0.0;

			// work order doc
			SetupInfoDoc setupInfo = _woData.WorkOrderInfo.SetupInfo;

			for (int i = 0; i < count; i++)
			{
				WorkOrderCategoryInfo catInfo = (WorkOrderCategoryInfo)_categories[i];
				double catBaseAmt = catInfo.AddonBase;
				if (catBaseAmt > 0)
				{
					CategoryAddonDoc catAddons;
					if (!setupInfo.CategoryAddons.Get(catInfo.Cat, out catAddons))
					{
						catAddons = null;
					}

					double catAddon;
					// With margin pricing, Addon1 is the rate that applies; otherwise Addon2 is.
					if (setupInfo.IsMargin)
					{
						if (catAddons == null || catAddons.UseDefault1)
						{
							// category uses the default addon
							catAddon = setupInfo.Addon1;
							catInfo.UseCatSpecificAddon = false;
							nonSpecificAddonBaseAmt += catBaseAmt;
						}
						else
						{
							// category uses its own addon
							catAddon = catAddons.Addon1;
							catInfo.UseCatSpecificAddon = true;
							_catSpecificAddons.Add(catInfo);
						}
					}
					else // setupInfo.IsMargin == false
					{
						if (catAddons == null || catAddons.UseDefault2)
						{
							// category uses the default addon
							catAddon = setupInfo.Addon2;
							catInfo.UseCatSpecificAddon = false;
							nonSpecificAddonBaseAmt += catBaseAmt;
						}
						else
						{
							// category uses its own addon
							catAddon = catAddons.Addon2;
							catInfo.UseCatSpecificAddon = true;
							_catSpecificAddons.Add(catInfo);
						}
					}

					catInfo.AddonRate = catAddon;
					// The arguments go as (base, rate), the reverse of the CalculateAddon
					// parameter order (rate, baseAmt).
					catInfo.AddonAmount = CalculateAddon(catAddon, catBaseAmt, setupInfo.IsMargin);
				}
			}
			// Include the laborminimums in the nonspecific columm.
			double laborMinimums = setupInfo.LaborMinimums;
			if (laborMinimums > 0)
			{
				nonSpecificAddonBaseAmt += laborMinimums;
			}
			// The shared row always exists, even with a zero base, so GetCatAddon(0) never returns
			// null.
			_nonSpecificAddOn = new WorkOrderCategoryInfo("", "", nonSpecificAddonBaseAmt, 0, "");
			if (nonSpecificAddonBaseAmt > 0)
			{
				if (setupInfo.IsMargin)
				{
					_nonSpecificAddOn.AddonRate = setupInfo.Addon1;
					_nonSpecificAddOn.AddonAmount =
						CalculateAddon(_nonSpecificAddOn.AddonRate, nonSpecificAddonBaseAmt, true);
				}
				else
				{
					_nonSpecificAddOn.AddonRate = setupInfo.Addon2;
					_nonSpecificAddOn.AddonAmount =
						CalculateAddon(_nonSpecificAddOn.AddonRate, nonSpecificAddonBaseAmt, false);
				}
			}
		}
		private void AccumGroupSummary()
		{
			if (_grouping == null)
			{
				_grouping = new System.Collections.Generic.List<GroupingInfo>();
			}
			else
			{
				_grouping.Clear();
			}
			EstAttributesDoc estAttributes = _woData.WorkOrderInfo.EstAttributes;
			if (!estAttributes.FiltersApplied)
			{
				return;
			}
			Ixrerio.Busi.EstimateData.GroupMarks marks = null;
			if (!estAttributes.AllGrouping)
			{
				marks = new Ixrerio.Busi.EstimateData.GroupMarks(estAttributes.MarkedGrouping);
			}
			Ixrerio.Data.ProjDoc.GroupingDoc rootGrp = _woData.RootGroup;
			AccumGroupSummary(_grouping, rootGrp, marks);

		}
		private bool AccumGroupSummary(System.Collections.Generic.List<GroupingInfo> groupList,
			GroupingDoc grp, Ixrerio.Busi.EstimateData.GroupMarks groupMarks)
		{
			GroupingDoc subGrp;

			bool include = false;
			// The index is taken before the subgroups are visited, so a parent is inserted ahead
			// of its subgroups, giving a pre order list.
			int grpIdx = groupList.Count;

			if (grp.GetFirst(out subGrp))
			{
				do
				{
					if (AccumGroupSummary(groupList, subGrp, groupMarks))
					{
						include = true;
					}
				} while (grp.GetNext(ref subGrp));
			}

			GroupingInfo grpInfo;

			// A group is kept if it is marked, if any subgroup is kept, or when all groups are
			// wanted.
			if (include || groupMarks == null || groupMarks.IsMarked(grp.ID))
			{
				grpInfo = new GroupingInfo(grp.ID);

				RoomNoteDoc noteDoc = default(RoomNoteDoc);
				if (_woData.WorkOrderInfo.RoomNotes.Get(grp.ID, out noteDoc))
				{
					grpInfo.Note = noteDoc.Note;
				}
				LoadGroupItems(grp, grpInfo);
				groupList.Insert(grpIdx, grpInfo);
				return true;
			}
			return false;
		}
		private void LoadGroupItems(GroupingDoc grp, GroupingInfo groupInfo)
		{
			ItemDoc itemDoc;
			TransferItemDoc tItem;
			string actCatKey;
			double unitPrice;
			double extPrice;

			double grpTotal = 0;
			double grpHoursTotal = 0;

			Ixrerio.Busi.EstimateData.EstData estData;

			ItemNoteDoc noteDoc = default(ItemNoteDoc);
			if (grp.Items.GetFirst(out itemDoc))
			{
				do
				{
					estData = _woData.WorkOrderEDPL.ED;
					if (itemDoc.Type == Ixrerio.Data.ProjDoc.ItemType.Note)
					{
						// its a general note
						if (itemDoc.GetNote(out noteDoc))
						{
							ItemInfo item = new ItemInfo(
								Core.Data.Estimation.ItemType.Note,
								string.Empty,
								string.Empty,
								string.Empty,
								string.Empty,
								string.Empty,
								0,
								0,
								string.Empty,
								string.Empty,
								0,
								noteDoc.Text,
								0,
								false);
							item.Note = estData.ExpandNote(noteDoc.Text, itemDoc.ID);
							groupInfo.AddItem(item);
						}
					}
					else
					{
						tItem = TransferItemDoc.Create();
						tItem.GetFromLinObj(estData, itemDoc);
						// cat is in itemDoc not in each actDoc
						WorkOrderCatDoc catDoc;

						foreach (TransferItemActivityDoc tItemAct in tItem.ItemActivities)
						{
							// The same DMO rule as in the category summary, so room items land in
							// the same categories.
							actCatKey = tItemAct.Act == "-" ? "DMO" : tItem.Cat;

							_woData.WorkOrderInfo.EstAttributes.Categories
								.Get(actCatKey, out catDoc);
							if (catDoc.Percent != 0 || catDoc.Blank)
							{
								string itemPriceNote;
								if (!catDoc.IsLumpSum)
								{
									int unitPriceDecPlaces = estData.QuickLookup.UnitPriceDecPlaces;
									// all markups are on the item not activity level
									unitPrice = tItem.GetUnitPrice(tItemAct.Act, unitPriceDecPlaces);
									extPrice = tItem.GetExtendedPrice(tItemAct.Act, tItem.Qty, unitPriceDecPlaces);
									WorkOrderSumItemDoc woSumItem;
									ItemSummaryRefDoc sumRef;
									itemDoc.GetSummaryRef(out sumRef);
									catDoc.Get(sumRef.SumRef, out woSumItem);
									itemPriceNote = string.IsNullOrEmpty(woSumItem.PriceNote)
										? string.Empty
										: woSumItem.PriceNote;
								}
								else
								{
									// Lump sum categories show items without prices, since the
									// category carries one fixed amount.
									unitPrice = 0;
									extPrice = 0;
									itemPriceNote = string.Empty;
								}

								ItemInfo item = new ItemInfo(Core.Data.Estimation.ItemType.Item,
									catDoc.Code, // real cat, maybe diff to beginning cat indicator
									// e.g. catBegin = PBD/PBG, catDoc.Real = DMO if PBD and addon else catBegin
									tItem.Cat, tItem.Sel, tItemAct.Act, tItem.Desc,
									tItem.Qty,
									WorkOrderData.GetLaborHours(tItemAct, tItem.Qty, tItem.CreditItem),
									tItem.Calc,
									tItem.Unit,
									unitPrice,
									itemPriceNote,
									extPrice,
									catDoc.IsLumpSum);
								groupInfo.AddItem(item);

								grpHoursTotal += item.Hours;
								grpTotal += extPrice;
							}
						}
					}
				} while (grp.Items.GetNext(ref itemDoc));
			}

			groupInfo.ItemTotal = grpTotal;
			groupInfo.ItemHoursTotal = grpHoursTotal;
		}
		public GroupingInfo GetNextGroup(int prevGrpID)
		{
			// Groups are built on first use; after that the list is reused as it stands.
			if (_grouping == null)
			{
				AccumGroupSummary();
			}

			int count = _grouping.Count;

			if (prevGrpID < 0)
			{
				return count > 0 ? _grouping[0] : null;
			}

			int prevIdx = GetGrpIdx(prevGrpID);

			return prevIdx + 1 < count && prevIdx >= 0 ? _grouping[prevIdx + 1] : null;
		}
		private int GetGrpIdx(int grpID)
		{
			GroupingInfo grp;

            int count = _grouping.Count;
            for (int i = 0; i < count; i++)
			{
                grp = _grouping[i];
				if (grp.GrpID == grpID)
				{
					return i;
				}
			}
			return -1;
		}
		public GroupingInfo GetGroup(int grpID)
		{
			if (_grouping == null)
			{
				AccumGroupSummary();
			}
			int idx = GetGrpIdx(grpID);
			return idx < _grouping.Count && idx >= 0 ? _grouping[idx] : null;
		}
		public WorkOrderCategoryInfo GetCatAddon(int catAddonIdx)
		{
			// NOte this can get called before accumulation occurrs
			AccumulateCatAddons();
			// Index 0 is the shared default rate row; indexes 1 to the count are the category
			// specific rows in category order.
			if (catAddonIdx == 0)
			{
				return _nonSpecificAddOn;
			}
			if (catAddonIdx <= _catSpecificAddons.Count)
			{
				return _catSpecificAddons[catAddonIdx - 1];
			}
			return null;
		}
        /// <summary>
        /// Calculates the addon amount for a base amount.
        /// </summary>
        /// <param name="rate">addon rate in percent</param>
        /// <param name="baseAmt">amount the addon applies to</param>
        /// <param name="isMargin">true to treat the rate as a margin on the selling price</param>
        /// <returns>If (isMargin) the margin amount, else the markup amount.</returns>
        public static double CalculateAddon(double rate, double baseAmt, bool isMargin)
        {
            if (isMargin)
            {
                // A margin is charged on the selling price; for example, a base of 900 at 10%
                // gives 900/0.9 - 900 = 100. A rate of 100 divides by zero.
                return (baseAmt / (1.0 - (rate * 0.01))) - baseAmt;
            }
            return baseAmt * (rate * 0.01);
        }
    }
}
