using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Core.Interface.ITables;

namespace Ixrerio.Busi.WorkOrder
{
	/// <summary>
	/// Builds one merged category list in which each category holds the estimate total and every
	/// work order's total side by side.
	/// </summary>
	public class BidComparisonAccum : CategoryList
	{
		private Ixrerio.Busi.EstimateData.EstData _estData;
		private WorkOrderData[] _compDatas;
		private int _compCount;
		// accums for each compansation point (CP)
		private WorkOrderAccum[] _compAccums;

		/// <summary>
		/// Construct a comparison of the estimate and the given work orders
		/// which are all estimate iems that link to the work orders.
		/// AccumulateComparison() accumulates all the items divided by category and activity.
		/// All the estimate items accumulated on the origional estimate will have
		/// the same category and activity code, so they will all accumulate together
		/// in one accumulation record.</summary>
		public BidComparisonAccum(Ixrerio.Busi.EstimateData.EstData estData, 
			WorkOrderData[] compDatas)
		{
			_estData = estData;
			_compDatas = compDatas;
			// compDatas must not be null; its length fixes the number of columns in every category
			// and row built later.
			_compCount = compDatas.Length;
			_compAccums = new WorkOrderAccum[_compCount];
		}

        override public string ToString()
        {
            string result = Ixrerio.Data.Res.RS.WO_BUSI_BID_COMP_ACCUM_BID_COMP_DUMP + "\n___________________\n";

            int count = Count;

            for (int i = 0; i < count; i++)
            {
                result += this[i].ToString() + "\n";
            }

            return result;
        }

		public WorkOrderData GetWorkOrderData(int idx)
		{
			return idx >= 0 && idx < _compCount ? _compDatas[idx] : null;
		}
		public WorkOrderAccum GetWorkOrderAccum(int idx)
		{
			return idx >= 0 && idx < _compCount ? _compAccums[idx] : null;
		}

		public int WorkOrderCount
		{
			get { return _compCount; }
		}
		public void AccumulateComparison()
		{
			// always accum estimte first so estimates will be first in sort
			AccumulateEstimate();
			AccumulateComps();
		}
		private void AccumulateEstimate()
		{
			CategoryList catInfoList = new CategoryList();
			double addonTotal;
			double nonAddonTotal;

			WorkOrderAccum.AccumulateCatSummary(
				catInfoList,
				out addonTotal,
				out nonAddonTotal,
				true,
				_estData);

			// -1 marks the estimate in AddCat and in SetCompAmts.
			AddComp(catInfoList, -1);
        }
		private void AccumulateComps()
		{
		    for (int i = 0; i < _compCount; i++)
			{
				_compAccums[i] = new WorkOrderAccum(_compDatas[i], true, _estData);
				AddComp(_compAccums[i], i);
			}
		}
		private void AddComp(CategoryList catInfoList, int compID)
		{
			int count = catInfoList.Count;
			for (int i = 0; i < count; i++)
			{
				AddCat((WorkOrderCategoryInfo)catInfoList[i], compID);
			}
		}
		private void AddCat(WorkOrderCategoryInfo catInfo, int compID)
		{
			// The cast holds only because every category in this list is created below as a
			// BidCompCategory.
			BidCompCategory compCat = (BidCompCategory)GetCategory(catInfo.Cat);
			if (compCat == null)
			{
				compCat = new BidCompCategory(_compCount, catInfo.Cat, catInfo.Desc);
				AddCategory(compCat);
			}
			else
			{
				// A category first created from a source with no description takes the first
				// non-empty one seen later.
				if (compCat.Desc == null || compCat.Desc.Length == 0)
				{
					compCat.Desc = catInfo.Desc;
				}
			}

			if (compID < 0)
			{
				// estimate
				compCat.EstimateTotal = catInfo.Total;
			}
			else
			{
				// wo
				compCat.SetCompTotal(compID, catInfo.Total);
            }

            // Tracks rows already filled from this category and source, so two identical items do
            // not both land in one row; each gets its own row.
            System.Collections.Generic.Dictionary<int, BidCompItem> addedSiblingItems =
                new System.Collections.Generic.Dictionary<int, BidCompItem>();
			int count = catInfo.Count;
			for (int i = 0; i < count; i++)
			{
				ItemInfo item = (ItemInfo)catInfo[i];
				AddItem(compCat, item, compID, addedSiblingItems);
            }
        }

        private void AddItem(BidCompCategory compCat, ItemInfo item, int compID,
            System.Collections.Generic.Dictionary<int, BidCompItem> addedSiblingItems)
		{
			// items with the same code cat.sel.act = .info
			int count = compCat.Count;
            // The sel order of the rows decides where a new row goes: before the first row whose
            // sel sorts after the item's sel, otherwise at the end.
            int insertBefore = 0;
            BidCompItem bestMatchingItem = null;
            bool wasInserted = false;

            int i;
            for (i = 0; i < count; i++)
            {
                BidCompItem compItem = (BidCompItem)compCat[i];

                insertBefore = i;

                // compItem.Sel == item.Sel presumes category.cat.maingrouping.sel
				if (string.Compare(compItem.Sel, item.Sel) > 0)
				{
                    // insert before sel if item.Act not already loaded
                    wasInserted = true;
                    break;
                }

                // item.ItemNo == item2.ItemNo presumes category.cat.maingrouping.sel.act.itemno
				if (!addedSiblingItems.ContainsKey(compItem.ID) && CompareItems(compItem, item))
				{
                    if (bestMatchingItem != null)
					{
                        // solo use this item for this estItem
                        bestMatchingItem = GetBestMatch(item, bestMatchingItem, compItem);
                    }
                    else
                    {
                        bestMatchingItem = compItem;
                    }
				}
            } // for .. i

            // A matched row gets this source's amounts, replacing any set earlier for the same
            // source.
            if (bestMatchingItem != null)
            {
                // Override the bestMatchingItem's CompAmts.
                if (compID < 0)
                {
                    bestMatchingItem.EstimateAmts = item;
                }
                else
                {
                    // if exists overrite an existing work order amounts
                    bestMatchingItem.SetCompAmts(compID, item);
                }

                addedSiblingItems.Add(bestMatchingItem.ID, bestMatchingItem);
            }
            else
            {
                BidCompItem newItem = new BidCompItem(_compCount,
                    compCat.Cat, item.RealCat, item.Sel, item.Act, item.Desc);
				if (wasInserted)
				{
					compCat.InsertItem(insertBefore, newItem);
				}
				else
				{
					compCat.AddItem(newItem);
				}
                newItem.SetCompAmts(compID, item);

                addedSiblingItems.Add(newItem.ID, newItem);
            }
        }

		/// <summary>
		/// Rows match when sel, act and desc are all equal; the quantity and price do not take
		/// part.
		/// </summary>
		private bool CompareItems(BidCompItem compItem, ItemInfo item)
		{
			// sames as( item.Cat == compItem.Cat) && (item.MainGrp == ...) ... )
			if (compItem.Sel == item.Sel)
			{
				if (compItem.Act == item.Act)
				{
					if (compItem.Desc == item.Desc)
					{
						return true;
					}
				}
			}
			return false;
		}

		private BidCompItem GetBestMatch(ItemInfo item,
			BidCompItem itemMatch1,
			BidCompItem itemMatch2)
		{
			return itemMatch1;
        }
	} // class BidComparisonAccum
}
