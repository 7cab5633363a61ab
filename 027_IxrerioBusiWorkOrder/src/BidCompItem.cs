using System;
using Core.Sys;
using Core.Data.Estimation;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.WorkOrderDoc;
using Core.Interface.ITables;

namespace Ixrerio.Busi.WorkOrder
{
	/// <summary>
	/// One row of the bid comparison grid: an estimate item plus one amounts slot per compared work
	/// order, matched by sel, act and desc.
	/// </summary>
	public class BidCompItem : ItemListItem
	{
		private int _id;

		private string _cat;
		/// <remarks>
		/// Same as this._cat, except that code,desc in the wo sum cat was determined at 
		/// run time rather that using the cat,desc originally selected from the 
		/// est. item.
		/// this == "DMO" and this._realCat == "PTN" means the estimate item category
		/// was PTN and it was set to display in PBD in this work order if taxes,
		/// margin,...applied to the work order.
		/// </remarks>
		private string _realCat;
		private string _sel;
		private string _act;
		private string _desc;

		private ItemAmts _estAmt;
		private ItemAmts[] _compAmts;
		private int _compCount;

		public BidCompItem(int compCount, string cat, string realCat, string sel,
			string act, string desc)
		{
			_cat = cat;
			_realCat = realCat;
			_sel = sel;
			_act = act;
			_desc = desc;
			_compCount = compCount;
			// One slot per work order; slots stay null until a matching item is set, and null
			// slots print as blank columns.
			_compAmts = new ItemAmts[_compCount];
		}

		public int ID
		{
			get { return _id; }
			set { _id = value; }
		}
		public string Cat
		{
			get { return _cat; }
			set { _cat = value; }
		}
		public string RealCat
		{
			get { return _realCat; }
			set { _realCat = value; }
		}
		public string Sel
		{
			get { return _sel; }
			set { _sel = value; }
		}
		public string Act
		{
			get { return _act; }
			set { _act = value; }
		}
        public string Desc
		{
			get { return _desc; }
			set { _desc = value; }
		}
		public ItemAmts EstimateAmts
		{
			get { return _estAmt; }
			set { _estAmt = value; }
		}

        override public string ToString()
		{
            string result;

			// A row created from a work order item has no estimate amounts, so blank estimate
			// columns keep the grid aligned.
			if (EstimateAmts != null)
			{
                // The description is cut to MAX_DESC_LENGTH so every row keeps the same column
                // widths as the category header rules.
                result = string.Format(
                    "\n" + "{0,-7} '{1}' {2," + Data.Limits.MAX_DESC_LENGTH.ToString() + "} {3,9} {4,-2} * {5,9} = {6,10}",
                    Sel, Act,
                    Desc.Length > Data.Limits.MAX_DESC_LENGTH ? Desc.Substring(0, Data.Limits.MAX_DESC_LENGTH) : Desc,
                    EstimateAmts.Qty,
                    EstimateAmts.Unit,
                    EstimateAmts.UnitPrice,
                    EstimateAmts.IsLumpSum ? Ixrerio.Data.Res.RS.WO_BUSI_LUMP_SUM : EstimateAmts.ExtPrice.ToString());
			}
			else
			{
                result = string.Format(
                    "\n" + "{0,-7} '{1}' {2," + Data.Limits.MAX_DESC_LENGTH.ToString() + "} {3,9} {4,-2} * {5,9} = {6,10}",
                    " ", " ", " ", " ", " ", " ", " ");
			}

			ItemAmts compAmts;
			int compID;

			// Each work order adds a fixed 37 character column block (9+1+2+3+9+3+10), the same
			// width BidCompCategory uses for its rules and totals.
			for (compID = 0; compID < _compCount; compID++)
			{
				compAmts = _compAmts[compID];
				if (compAmts != null)
				{
					result += string.Format("{0,9} {1,-2} * {2,9} = {3,10}",
						compAmts.Qty,
						compAmts.Unit,
						compAmts.UnitPrice,
						compAmts.IsLumpSum ? Ixrerio.Data.Res.RS.WO_BUSI_LUMP_SUM : compAmts.ExtPrice.ToString());
				}
				else
				{
					// Add blank columns to line up the grid columns
                    result += new string(' ', 9 + 1 + 2 + 3 + 9 + 3 + 10);
				}
            }
			return result;
		}

		public int GetNextCompID(int prevCompID)
		{
			// Iterator over slot indexes: a negative prevCompID starts at 0, and -1 means no more
			// slots, including when there are no work orders at all.
			return prevCompID < 0 && _compCount > 0 ? 0 :
				prevCompID + 1 < _compCount ? prevCompID + 1 : -1;
		}
		public ItemAmts GetNextCompAmts(int prevCompID)
		{
			int nextCompCatID = GetNextCompID(prevCompID);
			return nextCompCatID >= 0 ? _compAmts[nextCompCatID] : null;
		}
		/// <summary>
		/// Get the amounts for each compansation point.
		/// </summary>
		/// <param name="compID">compID in 0 .. (WO count-1) returns the amounts for the WO in compDatas.
		///</param>
		/// <returns>the amounts; null if compID is out of range.</returns>
		public ItemAmts GetCompAmts(int compID)
		{
			if (compID >= 0 && compID < _compCount)
			{
				return _compAmts[compID];
			}
			return null;
		}
		/// <summary>
		/// Set the amounts for each compansation point.
		/// </summary>
		/// <param name="compID">compID &lt; 0 sets the amounts for the Estimate.
		///  compID in 0 .. (WO count - 1) sets the amounts for the WO in compDatas.
		/// </param>
		/// <param name="compAmts"></param>
		public void SetCompAmts(int compID, ItemAmts compAmts)
		{
			// Any negative compID stands for the estimate, which is how AddItem passes -1 for
			// estimate items.
			if (compID < 0)
			{
				_estAmt = compAmts;
			}
			else
			{
				// wo
				if (compID < _compCount)
				{
					_compAmts[compID] = compAmts;
				}
			}
		}
    } // class BidCompItem

    /// <summary>
    /// Assigns each added item a running ID that is never reused; the ID is not the list position
    /// once InsertItem has been used.
    /// </summary>
    public class ItemList
	{
		private System.Collections.Generic.List<ItemListItem> _items;
		private int _nextID;

		public ItemList()
		{
			_items = new System.Collections.Generic.List<ItemListItem>();
		}
		public void AddItem(ItemListItem item)
		{
			item.ID = _nextID++;
			_items.Add(item);
		}
		public void InsertItem(int index, ItemListItem item)
		{
			item.ID = _nextID++;
			_items.Insert(index, item);
		}
		public ItemListItem GetItem(int itemID)
		{
			// Looks up by position, not by ID, and a negative itemID is not checked here.
			if (itemID < _items.Count)
			{
				return _items[itemID];
			}
			return null;
		}
		public int Count
		{
			get { return _items.Count; }
		}
		public ItemListItem this[int n]
		{
			get { return _items[n]; }
		}
    }
}
