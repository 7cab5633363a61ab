/*
 * Builds the priced summary of a work order: per-category totals, category shares, addon amounts
 * and per-group item listings. The constructor runs the category pass at once, filling the
 * inherited category list and the addon and non-addon item totals. The per-category addon split
 * and the grouping list are computed lazily on first request and cached. The static category pass
 * also serves callers without a work order, reading the estimate's own summary instead. Total
 * combines item totals, labor minimums, both addons and taxes from the work order setup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Calculations;
using Jalterel.Core.Collections;
using Jalterel.Core.Project.Busi;
using Jalterel.Core.Project.Busi.Transfer;
using Jalterel.Core.Project.Extensions;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.WorkOrder;
using RS = Jalterel.Core.ResourceStrings.Data.RS;

namespace Jalterel.Core.Project.Accumulation.WorkOrder
{
	public class WorkOrderAccum : CategoryList
	{
		private WorkOrderCore _woCore;
		/// <summary>
		/// Null until the first group request triggers the grouping pass.
		/// </summary>
		private List<GroupingInfo> _grouping;
		/// <summary>
		/// Null until AccumulateCatAddons runs; after that it holds only the categories that use
		/// their own addon rate.
		/// </summary>
		private List<WorkOrderCategoryInfo> _catSpecificAddons;
		private WorkOrderCategoryInfo _nonSpecificAddOn;
		/// <summary>
		/// Sum of extended prices of addon-eligible (OPable) items, set once by the constructor.
		/// </summary>
		private double _itemTotalAddon;
		/// <summary>
		/// Sum of the other items' extended prices plus the fixed totals of lump-sum categories.
		/// </summary>
		private double _itemTotalNonAddon;

		private bool _forBidComp;

		//==========================================
		public WorkOrderAccum(WorkOrderCore woCore, bool forBidComp, EstDataBase estData)
		{
			_forBidComp = forBidComp;
			_woCore = woCore;
			AccumulateCatSummary(estData);
		}

		//==========================================
		public override string ToString()
		{
			// Categories are walked by passing the previous code, starting from an empty one.
			// Groups are walked by passing the previous group ID, starting from -1.
			string str = "";
			for (WorkOrderCategoryInfo catInfo = (WorkOrderCategoryInfo)GetNextCategory("");
				catInfo != null;
				catInfo = (WorkOrderCategoryInfo)GetNextCategory(catInfo.Cat))
			{
				str += catInfo.ToString() + "\n";
			}

			str += RS.WO_BUSI_WOA_TOTALS(_itemTotalAddon, _itemTotalNonAddon);

			str += RS.WO_BUSI_WOA_GROUPING + "\n__________________\n";
			for (GroupingInfo grp = GetNextGroup(-1);
				grp != null;
				grp = GetNextGroup(grp.GrpID))
			{
				str += grp.ToString() + "\n";
			}

			return str;
		}

		//================================================
		public double ItemTotalAddon { get { return _itemTotalAddon; } }
		//================================================
		public double ItemTotalNonAddon { get { return _itemTotalNonAddon; } }

		//================================================
		public double ItemTotal { get { return _itemTotalAddon + _itemTotalNonAddon; } }
		//================================================
		public double AddonBase { get { return ItemTotalAddon + _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.LaborMinimums; } }
		//================================================
		public int CatSpecificAddonCount
		{
			get 
			{
				AccumulateCatAddons();
				//If the count is 0 then, we won't actually show any cat specifics, so return 0
				if( _catSpecificAddons.Count > 0 )
				{
					// The extra one accounts for the pooled default entry that GetCatAddon returns
					// at index 0. With two category-specific addons the count is 3, covering
					// indices 0 to 2.
					return _catSpecificAddons.Count + 1;
				}

				return 0;
			}
		}

		//==========================================
		public double Addon1Total
		{
			get 
			{
				double total = 0.0;
				// With margin and markup available, the whole addon comes from the per-category
				// pass: each specific category's amount plus the pooled default amount. Otherwise
				// Addon1 is applied as a plain percentage of AddonBase, which includes labor
				// minimums.
				if ( _woCore.ConnectedED.GetGeneralDataProvider().IsAvailable( AvailableEnum.MarginAndMarkup ) )
				{
					AccumulateCatAddons();
					int ct = _catSpecificAddons.Count;
					for (int ix = 0; ix < ct; ix++)
					{
						WorkOrderCategoryInfo catAddon = _catSpecificAddons[ix];
						total += catAddon.AddonAmount;
					}
					total += _nonSpecificAddOn.AddonAmount;
				}
				else
				{
				total  = CalculateAddon( AddonBase, _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon1, false);
				}

				return SysMath.Round(total, 2);
			}
		}

		//==========================================
		public double Addon2Total
		{
			get
			{
				// Under margin and markup, the per-category addons are all counted in Addon1Total,
				// so nothing is added here.
				if ( _woCore.ConnectedED.GetGeneralDataProvider().IsAvailable( AvailableEnum.MarginAndMarkup ) )
				{
					return 0.0;
				}

				double total;
				// Cumulative mode applies Addon2 on top of Addon1. With AddonBase 1000, Addon1 10
				// and Addon2 5, Addon1Total is 100 and Addon2 is 5% of 1100, which is 55; without
				// cumulative mode it is 50.
				if (_woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.CumulativeOP)
				{
					total = CalculateAddon(AddonBase + Addon1Total, _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2, false);
				}
				else
				{
					total = CalculateAddon(AddonBase, _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Addon2, false);
				}

				return SysMath.Round(total, 2);
			}
		}
		
		//==========================================
		public double Total
		{
			// AddonBase already holds the addon-eligible items plus labor minimums, so adding
			// ItemTotalNonAddon counts every item total once.
			get { return ItemTotalNonAddon + AddonBase + Addon1Total + Addon2Total + _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo.Taxes; }
		}

		//==========================================
		private void AccumulateCatSummary(EstDataBase estData)
		{
			AccumulateCatSummary(this, out _itemTotalAddon, out _itemTotalNonAddon, _forBidComp, _woCore, estData);
		}

		//==========================================
		public static void AccumulateCatSummary( CategoryList catList,
			out double addonTotal, out double nonAddonTotal, bool forBidComp, EstDataBase estData)
		{
			// Passing no work order core makes the pass read the estimate's summary items and keep
			// every category.
			AccumulateCatSummary( catList, out addonTotal, out nonAddonTotal, forBidComp, null, estData);
		}

		//==========================================
		private static void AccumulateCatSummary( CategoryList catList, 
			out double addonTotal, out double nonAddonTotal, 
			bool forBidComp, WorkOrderCore woCore, EstDataBase estData)
		{
			ISumItemsDoc sumItemsDoc;
			
			// Without a work order, the estimate's summary is the source. With one, nothing is
			// accumulated unless its filters have been applied, and both totals stay 0.
			if (woCore == null)
			{
				sumItemsDoc = estData.Estimate.EmbeddedPL.SumItems;
			}
			else
			{
				if (!woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes.FiltersApplied)
				{
					nonAddonTotal = 0.0;
					addonTotal = 0.0;
					return;
				}
				
				sumItemsDoc = woCore.WorkOrderDoc.EmbeddedPL.SumItems;
			}
			
			addonTotal = 0.0;
			nonAddonTotal = 0.0;

			foreach ( ISumItemDoc sumItem in sumItemsDoc.Items )
			{
				foreach ( ISumActivityDoc act in sumItem.SumActivities.Items )
				{
					string trueCat = sumItem.Cat;

					//Change the category to the one for removal, if the activity is remove
					string catCode = (act.Act == "-") ?
						estData.Estimate.EmbeddedPL.CategoryForRemove : trueCat;

					IWorkOrderCatDoc workOrderCatDoc = null;
					if (woCore != null)
					{
						// Grab the work order stuff
						workOrderCatDoc = woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes.Categories.Items.FirstOrDefault(x => x.Code == catCode);

						// If we don't have anything or we do have something and our percent of adjust is 0 and we aren't blank, skip
						if (workOrderCatDoc == null || (workOrderCatDoc.Percent == 0 && !workOrderCatDoc.Blank))
						{
							continue;
						}
					}

					// The first activity seen for a category creates its entry; later activities
					// reuse it through GetCategory.
					WorkOrderCategoryInfo catInfo = (WorkOrderCategoryInfo)catList.GetCategory(catCode);
					if (catInfo == null)
					{
						if (workOrderCatDoc != null)
						{
							catInfo = new WorkOrderCategoryInfo(catCode, workOrderCatDoc.Desc, 0.0f, 0.0f, workOrderCatDoc.Note);
							catInfo.IsLumpSum = workOrderCatDoc.IsLumpSum;
							// A lump-sum category takes its fixed total from the work order once,
							// when the entry is created, and that total goes to the non-addon
							// total. Its items add no prices afterwards.
							if (catInfo.IsLumpSum)
							{
								catInfo.Total = workOrderCatDoc.Total;
								nonAddonTotal += workOrderCatDoc.Total;
							}
						}
						else
						{
							// Without a work order category, the description comes from the
							// estimate's category list when the code is found there.
							string desc = "";
							if (estData != null)
							{
								ICategoryDoc dummyCatDoc;
								if (estData.Estimate.EmbeddedPL.Categories.Get(catCode, out dummyCatDoc))
								{
									desc = dummyCatDoc.Desc;
								}
							}
							catInfo = new WorkOrderCategoryInfo(catCode, desc, 0.0f, 0.0f, "");
						}

						catList.AddCategory(catInfo);
					}

					double labHours;
					double qty;
					double extPrice;
					string priceNote;
					double unitPrice;
					// Estimate-only items carry no labor hours, and their unit price is 0 when a
					// price note exists. Work order items get their figures from
					// WorkOrderCore.GetSummaryItemInfo.
					if (woCore == null)
					{

						int qtyDecPlaces;
						estData.GetExtendedSummaryInfo(sumItem.ID, act.Act, null, out qtyDecPlaces, out qty, out extPrice);

						labHours = 0.0f;
						priceNote = sumItem.PriceNote;
						if (!string.IsNullOrEmpty(priceNote))
						{
							unitPrice = 0;
						}
						else
						{
							unitPrice = estData.SUM_GetActUnitPrice(act, true, sumItem);
						}
					}
					else
					{
						woCore.GetSummaryItemInfo(sumItem, act.Act, out labHours, out qty, out unitPrice, out priceNote, out extPrice);
					}

					var itemInfo = new ItemInfo(TransferItemType.Item, catInfo.Cat, sumItem.Cat, sumItem.Sel, act.Act, sumItem.Desc, qty, labHours, "", sumItem.Unit, unitPrice, priceNote, extPrice, catInfo.IsLumpSum);
					catInfo.AddItem(itemInfo);

					if (!catInfo.IsLumpSum)
					{
						catInfo.Total += extPrice;
						// A work order override of the summary item decides whether the price is
						// addon-eligible; without one, the summary item's own OPable flag decides.
						// Eligible prices also build the category's AddonBase, which
						// AccumulateCatAddons uses later.
						var sumItemMod = workOrderCatDoc?.Items.FirstOrDefault(x => x.SumRefID == sumItem.ID);
						if (sumItemMod != null ? sumItemMod.OPable : sumItem.OPable)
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
			}

			// if we are in bid comparison mode, the cat percent will be the original
			if ( !forBidComp )
			{
				// Adjust category percent to add up correctly.
				int ct = catList.Count;
				// Each share is the category total divided by the grand total, times 100. With
				// category totals 300 and 100 the shares are 75 and 25. The shares are then
				// adjusted against a target of 100 with 2 decimal places.
				double[] catPercents = new double[ct];
				double totAll = (nonAddonTotal + addonTotal);
				// If both totals are zero every share stays 0.
				if (totAll != 0)
				{
					for (int ix = 0; ix < ct; ix++)
					{							
						WorkOrderCategoryInfo catInfo = (WorkOrderCategoryInfo)catList[ ix ];
						catPercents[ix] = catInfo.Total / totAll * 100.0;
					}

					SysMath.ProportionallyAdjustTotal( catPercents, 100.00, 2, false );
				}
				// Every category's Percent is written, and each one is 0 when the grand total is
				// 0.
				for (int ix = 0; ix < ct; ix++)
				{
					((WorkOrderCategoryInfo)catList[ ix ]).Percent = catPercents[ ix ];
				}

			}
				
		}

		//==========================================
		private void AccumulateCatAddons()
		{
			// The work runs once per instance; a non-null list means it is done, and later calls
			// return at once.
			if (_catSpecificAddons == null)
			{
				_catSpecificAddons = new List<WorkOrderCategoryInfo>();
			}
			else
			{
				// already done
				return;
			}

			int ct = _categories.Count;
			double defaultTotal = 0.0;
			ISetupInfoDoc setupDoc = _woCore.WorkOrderDoc.WorkOrderInfo.SetupInfo;
			for( int ix = 0; ix < ct; ix++ )
			{
				WorkOrderCategoryInfo catInfo = (WorkOrderCategoryInfo)_categories[ ix ];
				double addonBase = catInfo.AddonBase;
				// Only categories with addon-eligible prices get a rate. Others keep AddonAmount 0
				// and stay out of both the specific list and the pool.
				if (addonBase > 0)
				{
					// find per category addon
					ICategoryAddonDoc defaultCatAddonDoc = setupDoc.CategoryAddons.Items
						.FirstOrDefault(x => x.CatCode == catInfo.Cat);

					double percent;
						
					// Margin setups use the Addon1 rates and markup setups use the Addon2 rates. A
					// category with no entry of its own, or one set to use the default, joins the
					// pooled base. The rest keep their own rate and are listed as
					// category-specific.
					if ( setupDoc.IsMargin )
					{
						if (defaultCatAddonDoc == null || defaultCatAddonDoc.UseDefault1)
						{
							percent = setupDoc.Addon1;
							catInfo.UseCatSpecificAddon = false;
							defaultTotal += addonBase;
						}
						else
						{
							percent = defaultCatAddonDoc.Addon1;
							catInfo.UseCatSpecificAddon = true;
							_catSpecificAddons.Add(catInfo);
						}
					}
					else
					{
						if (defaultCatAddonDoc == null || defaultCatAddonDoc.UseDefault2)
						{
							percent = setupDoc.Addon2;
							catInfo.UseCatSpecificAddon = false;
							defaultTotal += addonBase;
						}
						else
						{
							percent = defaultCatAddonDoc.Addon2;
							catInfo.UseCatSpecificAddon = true;
							_catSpecificAddons.Add(catInfo);
						}
					}

					catInfo.AddonRate = percent;
					catInfo.AddonAmount = CalculateAddon(percent, addonBase, setupDoc.IsMargin);
				}
			}

			// Labor minimums are charged at the default rate, so they join the pool.
			double labMin = setupDoc.LaborMinimums;
			if (labMin > 0)
			{
				defaultTotal += labMin;
			}

			// The pooled entry is created even when its base is 0, so GetCatAddon index 0 and
			// Addon1Total find it after this pass. Its AddonBase holds the pooled amount.
			_nonSpecificAddOn = new WorkOrderCategoryInfo("", "", defaultTotal, 0, "");
			if (defaultTotal > 0)
			{
				if(setupDoc.IsMargin)
				{
					_nonSpecificAddOn.AddonRate = setupDoc.Addon1;
					_nonSpecificAddOn.AddonAmount = CalculateAddon(_nonSpecificAddOn.AddonRate, defaultTotal, true);
				}
				else
				{
					_nonSpecificAddOn.AddonRate = setupDoc.Addon2;
					_nonSpecificAddOn.AddonAmount = CalculateAddon(_nonSpecificAddOn.AddonRate, defaultTotal, false);
				}
			}
		}

		/// <summary>
		/// Parse the estimate tree to accumulate grouping information
		/// </summary>
		private void AccumGroupSummary()
		{
			if (_grouping == null)
			{
				// Haven't started yet.
				_grouping = new List<GroupingInfo>();
			}
			else
			{
				// Start over
				_grouping.Clear();
			}
				
			GroupMarks groupMarks = null;
			IEstAttributesDoc estAttrib = _woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes;
			// Without applied filters, the list stays empty.
			if (!estAttrib.FiltersApplied)
			{
				return;
			}

			// A null marks object means every group is included.
			if ( !estAttrib.AllGrouping )
			{
				groupMarks = new GroupMarks( estAttrib.MarkedGrouping );
			}

			IGroupingDoc grp = _woCore.WorkOrderDoc.RootGroup;
			AccumGroupSummary(_grouping, grp, groupMarks);		
		}


		//============================================================
		// Accumulate grouping that is marked
		private bool AccumGroupSummary(List<GroupingInfo> groupList, 
			IGroupingDoc grp,
			GroupMarks groupMarks)
		{
			bool addedOne = false;
			// Captured before the children run, so this group is inserted ahead of everything its
			// subtree added, and the list ends up parent-first. With root R and marked child A, A
			// goes in at 0, then R goes in at 0, giving R, A.
			int addInsertPoint = groupList.Count;
			foreach (IGroupingDoc subGroup in grp.GroupingItems)
			{
				if (AccumGroupSummary(groupList, subGroup, groupMarks))
				{
					addedOne = true;
				}
			}
			// A group is kept when it is marked, when no marks limit the selection, or when any
			// descendant was kept, so ancestors of marked groups appear too.
			if ((addedOne || (groupMarks == null) || groupMarks.IsMarked(grp.ID)))
			{
				GroupingInfo groupInfo = new GroupingInfo(grp.ID);
				// A room note whose group ID matches is attached as the group's note.
				IRoomNoteDoc roomNoteDoc = _woCore.WorkOrderDoc.WorkOrderInfo.RoomNotes.Items
				  .FirstOrDefault(x => x.GroupID == grp.ID);

				if (roomNoteDoc != null)
				{
					groupInfo.Note = roomNoteDoc.Note;
				}

				LoadGroupItems(grp, groupInfo);
				groupList.Insert(addInsertPoint, groupInfo);
				addedOne = true;
			}			

			return addedOne;
		}

		//===============================
		private void LoadGroupItems( IGroupingDoc grp, GroupingInfo groupInfo )
		{
			double grpTot = 0;
			double grpHrs = 0;

			// Note items become note entries with the expanded text. Other items are loaded into a
			// transfer container and yield one entry per activity whose work order category exists
			// and has a nonzero percent or is blank.
			foreach (IItemDoc itemDoc in grp.Items.Items)
			{
				EstDataBase ed = _woCore.WorkOrderED;
				if( itemDoc.Type == ItemDocType.Note)
				{
					IItemNoteDoc noteDoc;
					if( itemDoc.GetNote( out noteDoc ) )
					{
						ItemInfo wo = new ItemInfo( TransferItemType.Note, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, 0, string.Empty, string.Empty, 0, noteDoc.Text, 0, false);
						// Get the full note, don't want a preview.
						wo.Note = ed.ExpandNote( noteDoc.Text, itemDoc.ID );
						groupInfo.AddItem(wo);
					}
				}
				else
				{
					ITransferContainerWithItem trItem = ed.CreateNewTransferContainerWithItem();
					trItem.Item.GetFromLinObj( trItem.Container, ed.GetGeneralDataProvider().GetTranslator(), ed.Estimate, itemDoc, grp, null, ItemFlags.LinFill );

					foreach ( ITransferItemActivityDoc trActDoc in trItem.Item.ItemActivities.Items )
					{
						string trueCat = trItem.Item.Cat;
						// Change the category id to match the removal cat id
						string catCode = (trActDoc.Act == "-") ? 
							ed.Estimate.EmbeddedPL.CategoryForRemove : trueCat;
						IWorkOrderCatDoc workOrderCatDoc = 
							_woCore.WorkOrderDoc.WorkOrderInfo.EstAttributes.Categories.Items.FirstOrDefault(x => x.Code == catCode);

						if (workOrderCatDoc != null)
						{
							if (workOrderCatDoc.Percent != 0 || workOrderCatDoc.Blank)
							{
								double unitPrice;
								double extPrice;



								string priceNote = "";
								// Lump-sum categories list their items with zero prices, matching
								// the category pass, where the lump-sum total comes from the work
								// order category.
								if (!workOrderCatDoc.IsLumpSum)
								{
									int unittPriceDecPlaces = ed.GetUnitPriceDecPlaces();
									unitPrice = trItem.Item.GetUnitPrice(trActDoc.Act, unittPriceDecPlaces);
									extPrice = trItem.Item.GetExtendedPrice(trActDoc.Act, trItem.Item.Qty, unittPriceDecPlaces);
									IItemSummaryRefDoc sumRefDoc;
									itemDoc.GetSummaryRef(out sumRefDoc);
									// The price note comes from the work order's record of the
									// matching summary item, if it has one with a note.
									var sumItemDoc = workOrderCatDoc.Items.FirstOrDefault(x => x.SumRefID == sumRefDoc.SumRef);
									if (sumItemDoc != null && !string.IsNullOrEmpty(sumItemDoc.PriceNote))
									{
										priceNote = sumItemDoc.PriceNote;
									}
								}
								else
								{
									unitPrice = 0;
									extPrice = 0;
									priceNote = "";
								}

								var woItemInfo = new ItemInfo(
									TransferItemType.Item,
									workOrderCatDoc.Code,
									trItem.Item.Cat,
									trItem.Item.Sel,
									trActDoc.Act,
									trItem.Item.Desc,
									trItem.Item.Qty,
									WorkOrderCore.GetLaborHours(trItem, trActDoc, trItem.Item.Qty, trItem.Item.CreditItem),
									trItem.Item.Calc,
									trItem.Item.Unit,
									unitPrice,
									priceNote,
									extPrice,
									workOrderCatDoc.IsLumpSum);

								groupInfo.AddItem(woItemInfo);

								// Group hours and total are sums over the entries; lump-sum
								// entries add 0 to the total.
								grpHrs += woItemInfo.Hours;
								grpTot += extPrice;
							}
						}
					}
				}
			}

			groupInfo.ItemTotal = grpTot;
			groupInfo.ItemHoursTotal = grpHrs;
		}
		//==================================================
		public GroupingInfo GetNextGroup(int prevGrpID)
		{
			// No grouping? do the accumulation
			if (_grouping == null)
			{
				AccumGroupSummary();
			}

			int ct = _grouping.Count;

			// -1 implies that we are asking for the first group
			if (prevGrpID < 0)
			{
				// if there are any groups, return the first
				if (ct > 0)
				{
					return _grouping[0];
				}

				// no groups
				return null;
			}

			// Find the one we've just passed and return the next one
			int prevGrpIdx = GetGrpIdx(prevGrpID);
			// An ID that is not in the list gives -1 and returns null, and so does the last group.
			if (prevGrpIdx + 1 < ct && prevGrpIdx >= 0)
			{
				return _grouping[prevGrpIdx + 1];
			}


			return null;
		}

		//==================================================
		private int GetGrpIdx(int grpID)
		{			
			int ct = _grouping.Count;
			for (int ix = 0; ix < ct; ix++)
			{
				if (_grouping[ix].GrpID == grpID)
				{
					return ix;
				}
			}
			return -1;
		}

		//==================================================
		public GroupingInfo GetGroup( int grpID )
		{
			if (_grouping == null)
			{
				// Groups are also built on first request here.
				AccumGroupSummary();
			}
			int idx = GetGrpIdx( grpID );
			if (idx < _grouping.Count && idx >= 0)
			{
				return _grouping[idx];
			}
			return null;
		}

		//==================================================
		public WorkOrderCategoryInfo GetCatAddon( int catAddonIdx )
		{
			// Index 0 is the pooled default addon. Indices 1 to the count map to the
			// category-specific list in order, and anything above the count returns null.
			AccumulateCatAddons();

			if (catAddonIdx == 0)
			{
				return _nonSpecificAddOn;
			}

			if (catAddonIdx <= _catSpecificAddons.Count)
			{
				return _catSpecificAddons[ catAddonIdx - 1 ];
			}

			return null;
		}

		//=================================================
		public static double CalculateAddon(double rate, double baseAmt, bool isMargin)
		{
			if( isMargin )
			{
				// Margin grosses the base up so the addon is rate percent of the resulting price:
				// a base of 1000 at 20 gives 1000 / 0.8 - 1000 = 250, a fifth of 1250. Markup is
				// rate percent of the base: 200.
				return (baseAmt / (1.0 - (rate * 0.01))) - baseAmt;
			}
			else
			{
				return baseAmt * (rate * 0.01);
			}
		}
	}
}
